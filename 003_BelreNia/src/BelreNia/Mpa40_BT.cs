/*
 * Sets up a Bluetooth-only model on top of BaseInfo: the constructor turns LAN and serial off,
 * leaves USB as the base set it, and disables security mode. It gives profile mode, inquiry
 * response and iOS auto connection two-entry option lists, each defaulting to key 1.
 */
using BelreNia.Properties;

namespace BelreNia
{
    public class Mpa40_BT : BaseInfo
    {
        public Mpa40_BT()
        {
            defDeviceName = "MPA40PG BT Serial";

            hasOtherConnection = true;
            availableConnections = new System.Collections.Generic.List<int>
            (new int[] { 2, 0 });

            // ---- Bluetooth ----
            btInfo.IFSupported = true;
            // Must come after defDeviceName is assigned, since it copies the value at this point.
            btInfo.deviceName.defaultVal = defDeviceName;

            btInfo.securityMode.itemEnabled = false;

            btInfo.profileMode.defaultVal = "1";
            btInfo.profileMode.items = new System.Collections.Generic.Dictionary<int, string>();
            btInfo.profileMode.items.Add(0, Resources.SPP);
            btInfo.profileMode.items.Add(1, Resources.IAP2);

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
