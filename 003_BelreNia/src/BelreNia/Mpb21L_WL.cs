/*
 * Describes the wireless LAN counterpart of Mpb21L_BT under the same device name. Bluetooth and
 * serial are off and LAN is on. Each LAN field gets an itemEnabled flag, a string default and, for
 * choice fields, a map from int keys to Resources labels. Every default given to a field with a
 * map is the text of one of that map's keys, so "1" always picks key 1, whatever the map's first
 * key is.
 */
using System.Collections.Generic;
using BelreNia.Properties;

namespace BelreNia
{
    public class Mpb21L_WL : BaseInfo
    {
        public Mpb21L_WL()
        {
            defDeviceName = "Mpb21L-0017";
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
            // Default "1" traces to key 1, Resources.SIMPLEAP, so OperationMode starts in that
            // mode rather than CLIENT.
            lanInfo.OperationMode.defaultVal = "1";
            lanInfo.OperationMode.items = new Dictionary<int, string>
            {
                { 0 , Resources.CLIENT },
                { 1 , Resources.SIMPLEAP },
            };
            lanInfo.SSID.itemEnabled = true;
            // Repeats the device-name literal instead of reading defDeviceName. Renaming the
            // device takes both edits if SSID and name are to stay equal.
            lanInfo.SSID.defaultVal = "Mpb21L-0017";
            lanInfo.GHzChannel.itemEnabled = true;
            lanInfo.GHzChannel.defaultVal = "1";
            // Keys start at 1 here, not 0, so the default "1" picks GHZ_24. A default of "0" would
            // match no entry.
            lanInfo.GHzChannel.items = new Dictionary<int, string>
            {
                { 1 , Resources.GHZ_24 },
                { 2 , Resources.GHZ_50 },
            };
            lanInfo.SecurityProtocols.itemEnabled = true;
            lanInfo.SecurityProtocols.defaultVal = "1";
            // Keys 0 to 5 run from NONENASHI to WPA2ENTERPRISE. The default "1" traces to key 1,
            // Resources.WEP.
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
            // Like GHzChannel, Cliphertype keys start at 1, so the default "1" selects TKIP and
            // "2" selects CCMP.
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
            // User, Password and AnonymousID start disabled with empty defaults, while
            // Authentication above them is enabled with default key 1, PEAP.
            lanInfo.User.itemEnabled = false;
            lanInfo.User.defaultVal = "";
            lanInfo.Password.itemEnabled = false;
            lanInfo.Password.defaultVal = "";
            lanInfo.AnonymousID.itemEnabled = false;
            lanInfo.AnonymousID.defaultVal = "";
            // The WEP-specific fields (typeWEP, typeEncord, WEPKeyIndex and WEPKey) all start with
            // itemEnabled false, though the choice fields still get defaults and maps.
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
            // Keys run 0 to 3 but their labels read "1" to "4". The default "1" therefore selects
            // key 1, whose label is "2".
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
            // Default "1" picks DYNAMICIP. The address, mask and gateway fields below stay enabled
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
