/*
 * Describes a Bluetooth-only device by overwriting settings inherited from BaseInfo, whose
 * constructor has already run. Bluetooth is turned on, LAN and serial are turned off, and each
 * Bluetooth option gets a default and an int-keyed map of labels from Resources.
 */
using System.Collections.Generic;
using BelreNia.Properties;

namespace BelreNia
{
    public class Mpb21L_BT : BaseInfo
    {
        public Mpb21L_BT()
        {
            defDeviceName = "Mpb21L-0017";
            hasOtherConnection = true;
            availableConnections = new List<int>{ 2, 0 };

            btInfo.IFSupported = true;
            // Copies defDeviceName, so this line must stay below that assignment. If it moved up,
            // the Bluetooth name default would get whatever value BaseInfo left there.
            btInfo.deviceName.defaultVal = defDeviceName;

            btInfo.securityMode.itemEnabled = false;

            btInfo.profileMode.itemEnabled = false;

            // COMMAND UI
            btInfo.inquiryResponse.defaultVal = "1";
            // The default "1" is the text of key 1, so inquiryResponse starts on Resources.ALWAYS
            // rather than PAIRING.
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
