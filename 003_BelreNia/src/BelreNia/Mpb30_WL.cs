/*
 * Sets up a wireless LAN variant on top of BaseInfo. After the base constructor it turns Bluetooth
 * and serial off, disables saveDHCPinfo, and enables operation mode, SSID, band, security, cipher,
 * network key, authentication, DHCP and addressing items with their option lists and defaults. The
 * WEP items get option lists but, like the user, password and anonymous ID items, stay disabled
 * with empty defaults. USB keeps the base setup.
 */
using BelreNia.Properties;

namespace BelreNia
{
    public class Mpb30_WL : BaseInfo
    {
        public Mpb30_WL()
        {
            defDeviceName = "MPB3XPW";

            hasOtherConnection = true;
            availableConnections = new System.Collections.Generic.List<int>
            (new int[] { 2, 1 });

            // Init
            btInfo.IFSupported = false;

            // ---- LAN ----
            lanInfo.IFSupported = true;

            // saveDHCPinfo is switched off here, while the DHCP item further down is enabled with
            // its own static/dynamic list.
            lanInfo.saveDHCPinfo.itemEnabled = false;
            lanInfo.OperationMode.itemEnabled = true;
            // The default "1" names key 1 in the list below, so operation mode starts as SIMPLEAP
            // rather than CLIENT.
            lanInfo.OperationMode.defaultVal = "1";
            lanInfo.OperationMode.items = new System.Collections.Generic.Dictionary<int, string>();
            lanInfo.OperationMode.items.Add(0, Resources.CLIENT);
            lanInfo.OperationMode.items.Add(1, Resources.SIMPLEAP);

            lanInfo.SSID.itemEnabled = true;
            lanInfo.SSID.defaultVal = "XXXXXX";               // SPQ300
            lanInfo.GHzChannel.itemEnabled = true;       // SPQ300, WIFI/GHz Channel
            lanInfo.GHzChannel.defaultVal = "1";

            // Keys start at 1, not 0, so the default "1" picks GHZ_24, and key 0 does not exist in
            // this list.
            lanInfo.GHzChannel.items = new System.Collections.Generic.Dictionary<int, string>();
            lanInfo.GHzChannel.items.Add(1, Resources.GHZ_24);
            lanInfo.GHzChannel.items.Add(2, Resources.GHZ_50);

            lanInfo.SecurityProtocols.itemEnabled = true;      // SPQ300
            // The default "1" selects WEP out of keys 0 to 5.
            lanInfo.SecurityProtocols.defaultVal = "1";
            lanInfo.SecurityProtocols.items = new System.Collections.Generic.Dictionary<int, string>();
            lanInfo.SecurityProtocols.items.Add(0, Resources.NONENASHI);
            lanInfo.SecurityProtocols.items.Add(1, Resources.WEP);
            lanInfo.SecurityProtocols.items.Add(2, Resources.WPAPSK);
            lanInfo.SecurityProtocols.items.Add(3, Resources.WPA2PSK);
            lanInfo.SecurityProtocols.items.Add(4, Resources.WPAENTERPRISE);
            lanInfo.SecurityProtocols.items.Add(5, Resources.WPA2ENTERPRISE);

            lanInfo.Cliphertype.itemEnabled = true;      // SPQ300
            lanInfo.Cliphertype.defaultVal = "1";
            // Like the band list, the cipher keys start at 1, so the default "1" is TKIP.
            lanInfo.Cliphertype.items = new System.Collections.Generic.Dictionary<int, string>();
            lanInfo.Cliphertype.items.Add(1, Resources.TKIP);
            lanInfo.Cliphertype.items.Add(2, Resources.CCMP);

            lanInfo.NetworkKey.itemEnabled = true;      // SPQ300
            lanInfo.NetworkKey.defaultVal = "";

            lanInfo.Authentication.itemEnabled = true;      // SPQ300
            // The default "1" selects PEAP, as in the other wireless LAN profiles.
            lanInfo.Authentication.defaultVal = "1";
            lanInfo.Authentication.items = new System.Collections.Generic.Dictionary<int, string>();
            lanInfo.Authentication.items.Add(0, Resources.EAPTTLS);
            lanInfo.Authentication.items.Add(1, Resources.PEAP);

            // User, Password and AnonymousID repeat the base values exactly, so they stay disabled
            // with empty defaults.
            lanInfo.User.itemEnabled = false;            // SPQ300
            lanInfo.User.defaultVal = "";

            lanInfo.Password.itemEnabled = false;     // SPQ300
            lanInfo.Password.defaultVal = "";

            lanInfo.AnonymousID.itemEnabled = false;     // SPQ300
            lanInfo.AnonymousID.defaultVal = "";

            lanInfo.typeWEP.itemEnabled = false;         // SPQ300, WEP Key Length
            lanInfo.typeWEP.defaultVal = "";
            // The list is filled even though the item starts disabled, so the dictionary exists
            // while the item is off.
            lanInfo.typeWEP.items = new System.Collections.Generic.Dictionary<int, string>();
            lanInfo.typeWEP.items.Add(0, Resources.WEP64);
            lanInfo.typeWEP.items.Add(1, Resources.WEP128);

            lanInfo.typeEncord.itemEnabled = false;      // SPQ300, WEP Key Input Method
            lanInfo.typeEncord.defaultVal = "";
            lanInfo.typeEncord.items = new System.Collections.Generic.Dictionary<int, string>();
            lanInfo.typeEncord.items.Add(0, Resources.ASCII);
            lanInfo.typeEncord.items.Add(1, Resources.HEX);

            lanInfo.WEPKeyIndex.itemEnabled = false;     // SPQ300, WEP Send Key
            lanInfo.WEPKeyIndex.defaultVal = "";
            // Keys 0 to 3 show as "1" to "4": each key is one less than its label, so key 2
            // displays "3".
            lanInfo.WEPKeyIndex.items = new System.Collections.Generic.Dictionary<int, string>();
            lanInfo.WEPKeyIndex.items.Add(0, "1");
            lanInfo.WEPKeyIndex.items.Add(1, "2");
            lanInfo.WEPKeyIndex.items.Add(2, "3");
            lanInfo.WEPKeyIndex.items.Add(3, "4");

            lanInfo.WEPKey.itemEnabled = false;          // SPQ300, WEP Key
            lanInfo.WEPKey.defaultVal = "";

            lanInfo.DHCP.itemEnabled = true;            // SPQ300
            // The default "1" is DYNAMICIP; the address, mask and gateway items below are still
            // enabled with their own defaults.
            lanInfo.DHCP.defaultVal = "1";
            lanInfo.DHCP.items = new System.Collections.Generic.Dictionary<int, string>();
            lanInfo.DHCP.items.Add(0, Resources.STATICIP);
            lanInfo.DHCP.items.Add(1, Resources.DYNAMICIP);

            lanInfo.USBipAddress.itemEnabled = true;    // SPQ300
            lanInfo.USBipAddress.defaultVal = "192.168.173.3";

            lanInfo.SubnetMask.itemEnabled = true;      // SPQ300
            lanInfo.SubnetMask.defaultVal = "255.255.0.0";

            lanInfo.DefaultGateway.itemEnabled = true;  // SPQ300  
            lanInfo.DefaultGateway.defaultVal = "";



            // ---- Serial ----
            serialInfo.IFSupported = false;
        }
    }
}
