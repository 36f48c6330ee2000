/*
 * Same Bluetooth-only setup as Mpa40_BT under a different default device name, except that profile
 * mode is also disabled and gets no option list, so btInfo.profileMode.items stays null.
 */
using BelreNia.Properties;

namespace BelreNia
{
    public class Mpb30_BT : BaseInfo
    {
        public Mpb30_BT()
        {
            defDeviceName = "MPB3XPW";

            hasOtherConnection = true;
            availableConnections = new System.Collections.Generic.List<int>
            (new int[] { 2, 0 });

            // ---- Bluetooth ----
            btInfo.IFSupported = true;
            // Copies defDeviceName, so it must follow that assignment; a later change to
            // defDeviceName would not reach this default.
            btInfo.deviceName.defaultVal = defDeviceName;

            btInfo.securityMode.itemEnabled = false;
            btInfo.profileMode.itemEnabled = false;

            btInfo.inquiryResponse.defaultVal = "1";
            btInfo.inquiryResponse.items = new System.Collections.Generic.Dictionary<int, string>();
            btInfo.inquiryResponse.items.Add(0, Resources.PAIRING);
            btInfo.inquiryResponse.items.Add(1, Resources.ALWAYS);

            btInfo.iOSAutoConnection.defaultVal = "1";
            btInfo.iOSAutoConnection.items = new System.Collections.Generic.Dictionary<int, string>();
            btInfo.iOSAutoConnection.items.Add(0, Resources.DISABLE);
            btInfo.iOSAutoConnection.items.Add(1, Resources.ENABLE);

            // ---- LAN ----
            lanInfo.IFSupported = false;

            // ---- Serial ----
            serialInfo.IFSupported = false;
        }
    }
}
