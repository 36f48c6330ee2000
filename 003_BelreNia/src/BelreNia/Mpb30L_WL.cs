/*
 * Sets up the wireless LAN profile for Mpb30L-0100, mirroring Mpb21L_WL apart from the name.
 * Bluetooth and serial are off and LAN is on. Each LAN field receives an enabled flag, a string
 * default and, where it is a choice, int keys mapped to Resources labels. Each default that has a
 * map equals one of that map's keys written as text, so "1" means key 1.
 */
using System.Collections.Generic;
using BelreNia.Properties;
namespace BelreNia
{
    public class Mpb30L_WL : BaseInfo
    {
        public Mpb30L_WL()
        {
            defDeviceName = "Mpb30L-0100";
            hasOtherConnection = true;
            availableConnections = new List<int> { 2, 1 };

            // Bluetooth
            btInfo.IFSupported = false;

            // LAN
            lanInfo.IFSupported = true;

            // LAN UI Setting
            lanInfo.saveDHCPinfo.itemEnabled = false;

            //AP 
            lanInfo.OperationMode.itemEnabled = true;
            // "1" matches key 1, Resources.SIMPLEAP, so OperationMode defaults to that mode
            // instead of CLIENT.
            lanInfo.OperationMode.defaultVal = "1";
            lanInfo.OperationMode.items = new Dictionary<int, string>
            {
                { 0 , Resources.CLIENT },
                { 1 , Resources.SIMPLEAP },
            };
            lanInfo.SSID.itemEnabled = true;
            // Holds its own copy of the name instead of using defDeviceName. A change to one does
            // not reach the other.
            lanInfo.SSID.defaultVal = "Mpb30L-0100";
            lanInfo.GHzChannel.itemEnabled = true;
            lanInfo.GHzChannel.defaultVal = "1";
            // Key numbering starts at 1 for this map. The default "1" is GHZ_24, and "0" would not
            // match any entry.
            lanInfo.GHzChannel.items = new Dictionary<int, string>
            {
                { 1 , Resources.GHZ_24 },
                { 2 , Resources.GHZ_50 },
            };
            lanInfo.SecurityProtocols.itemEnabled = true;
            lanInfo.SecurityProtocols.defaultVal = "1";
            // Maps keys 0 to 5 to protocol labels. The default "1" resolves to Resources.WEP.
            lanInfo.SecurityProtocols.items = new Dictionary<int, string>
            {
                { 0 , Resources.NONENASHI },
                { 1 , Resources.WEP },
                { 2 , Resources.WPAPSK },
                { 3 , Resources.WPA2PSK },
                { 4 , Resources.WPAENTERPRISE },
                { 5 , Resources.WPA2ENTERPRISE },
            };
            lanInfo.Cliphertype.itemEnabled = true;
            lanInfo.Cliphertype.defaultVal = "1";
            // Also 1-based: "1" is TKIP and "2" is CCMP.
            lanInfo.Cliphertype.items = new Dictionary<int, string>
            {
                { 1 , Resources.TKIP },
                { 2 , Resources.CCMP },
            };
            lanInfo.NetworkKey.itemEnabled = true;
            lanInfo.NetworkKey.defaultVal = "";
            lanInfo.Authentication.itemEnabled = true;
            lanInfo.Authentication.defaultVal = "1";
            lanInfo.Authentication.items = new Dictionary<int, string>
            {
                { 0 , Resources.EAPTTLS },
                { 1 , Resources.PEAP },
            };
            // The credential fields User, Password and AnonymousID start disabled and empty, even
            // though Authentication is enabled and defaults to key 1, PEAP.
            lanInfo.User.itemEnabled = false;
            lanInfo.User.defaultVal = "";
            lanInfo.Password.itemEnabled = false;
            lanInfo.Password.defaultVal = "";
            lanInfo.AnonymousID.itemEnabled = false;
            lanInfo.AnonymousID.defaultVal = "";
            // typeWEP, typeEncord, WEPKeyIndex and WEPKey all start disabled, though the choice
            // fields among them still carry defaults and label maps.
            lanInfo.typeWEP.itemEnabled = false;
            lanInfo.typeWEP.defaultVal = "1";
            lanInfo.typeWEP.items = new Dictionary<int, string>
            {
                { 0 , Resources.WEP64 },
                { 1 , Resources.WEP128 },
            };
            lanInfo.typeEncord.itemEnabled = false;
            lanInfo.typeEncord.defaultVal = "1";
            lanInfo.typeEncord.items = new Dictionary<int, string>
            {
                { 0 , Resources.ASCII },
                { 1 , Resources.HEX },
            };
            lanInfo.WEPKeyIndex.itemEnabled = false;
            lanInfo.WEPKeyIndex.defaultVal = "1";
            // Keys are 0 to 3 while the labels are "1" to "4". The default "1" is key 1, which
            // displays as "2".
            lanInfo.WEPKeyIndex.items = new Dictionary<int, string>
            {
                { 0 , "1" },
                { 1 , "2" },
                { 2 , "3" },
                { 3 , "4" },
            };
            lanInfo.WEPKey.itemEnabled = false;
            lanInfo.WEPKey.defaultVal = "";
            lanInfo.DHCP.itemEnabled = true;
            // "1" selects DYNAMICIP, yet USBipAddress, SubnetMask and DefaultGateway stay enabled
            // with their own defaults.
            lanInfo.DHCP.defaultVal = "1";
            lanInfo.DHCP.items = new Dictionary<int, string>
            {
                { 0 , Resources.STATICIP },
                { 1 , Resources.DYNAMICIP },
            };
            lanInfo.USBipAddress.itemEnabled = true;
            lanInfo.USBipAddress.defaultVal = "192.168.192.168";
            lanInfo.SubnetMask.itemEnabled = true;
            lanInfo.SubnetMask.defaultVal = "255.255.255.0";
            lanInfo.DefaultGateway.itemEnabled = true;
            lanInfo.DefaultGateway.defaultVal = "";



            // Serial
            serialInfo.IFSupported = false;
        }
    }
}
