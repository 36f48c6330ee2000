/*
 * Describes the Bluetooth-only Slp720Rt profile, sharing its device name with Slp720Rt and
 * Slp720Rt_L. The constructor overwrites inherited settings: Bluetooth is on, LAN and serial are
 * off, and the inquiry and iOS auto-connection choices default to key 1, ALWAYS and ENABLE.
 */
using System.Collections.Generic;
using BelreNia.Properties;

namespace BelreNia
{
    public class Slp720Rt_BT : BaseInfo
    {
        public Slp720Rt_BT()
        {
            defDeviceName = "Slp720Rt";
            hasOtherConnection = true;
            availableConnections = new List<int> { 2, 0 };

            btInfo.IFSupported = true;
            // Copies defDeviceName, so this must stay after that assignment.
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
            // Unlike the Mpb21L and Mpb30L Bluetooth profiles, this one also disables
            // associationModel, leaving its items as BaseInfo set them.
            btInfo.associationModel.itemEnabled = false;
            // LAN
            lanInfo.IFSupported = false;
            // Serial
            serialInfo.IFSupported = false;
        }
    }
}
