/*
 * Sets up a LAN-only variant: Bluetooth and serial are turned off and USB keeps the base setup.
 * Only saveDHCPinfo gets options, defaulting to key 1 (ENABLE); the other LAN items keep their
 * base flags.
 */
using BelreNia.Properties;

namespace BelreNia
{
    public class Mpa40_WL : BaseInfo
    {
        public Mpa40_WL()
        {
            defDeviceName = "MPA40PG BT Serial";

            hasOtherConnection = true;
            availableConnections = new System.Collections.Generic.List<int>
            (new int[] { 2, 1 });

            // ---- Bluetooth ----
            btInfo.IFSupported = false;

            // ---- LAN ----
            lanInfo.IFSupported = true;

            lanInfo.saveDHCPinfo.defaultVal = "1";
            lanInfo.saveDHCPinfo.items = new System.Collections.Generic.Dictionary<int, string>();
            lanInfo.saveDHCPinfo.items.Add(0, Resources.DISABLE);
            lanInfo.saveDHCPinfo.items.Add(1, Resources.ENABLE);


            // ---- Serial ----
            serialInfo.IFSupported = false;
        }
    }
}
