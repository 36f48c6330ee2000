/*
 * Sets up the Bluetooth-only profile for Mpb30L-0100 by overwriting inherited BaseInfo settings.
 * It turns Bluetooth on, LAN and serial off, and gives the Bluetooth options their defaults and
 * label maps.
 */
using System.Collections.Generic;
using BelreNia.Properties;

namespace BelreNia
{
    public class Mpb30L_BT : BaseInfo
    {
        public Mpb30L_BT()
        {
            defDeviceName = "Mpb30L-0100";
            hasOtherConnection = true;
            availableConnections = new List<int>{ 2, 0 };

            btInfo.IFSupported = true;
            // Reads defDeviceName, so it must come after that assignment. Otherwise the name
            // default would keep the earlier value.
            btInfo.deviceName.defaultVal = defDeviceName;

            btInfo.securityMode.itemEnabled = false;

            btInfo.profileMode.itemEnabled = false;

            // COMMAND UI
            btInfo.inquiryResponse.defaultVal = "1";
            btInfo.inquiryResponse.items = new Dictionary<int, string>
            {
                { 0 , Resources.PAIRING },
                { 1 , Resources.ALWAYS },
            };
            btInfo.iOSAutoConnection.defaultVal = "1";
            btInfo.iOSAutoConnection.items = new Dictionary<int, string>
            {
                { 0 , Resources.DISABLE },
                { 1 , Resources.ENABLE },
            };
            // LAN
            lanInfo.IFSupported = false;
            // Serial
            serialInfo.IFSupported = false;

        }
    }
}
