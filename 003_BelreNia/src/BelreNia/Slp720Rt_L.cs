/*
 * Describes the LAN-only Slp720Rt variant that reports other connections and lists two connection
 * entries.
 */
using System.Collections.Generic;

namespace BelreNia
{
    public class Slp720Rt_L : BaseInfo
    {
        public Slp720Rt_L()
        {
            defDeviceName = "Slp720Rt";
            hasOtherConnection = true;
            availableConnections = new List<int> { 2, 1 };

            // Bluetooth
            btInfo.IFSupported = false;

            // LAN
            lanInfo.IFSupported = true;

            // LAN UI Setting
            lanInfo.receiveTimeout.itemEnabled = false;
            // Four LAN fields are disabled here (receiveTimeout, DHCPTimeout, saveDHCPinfo and
            // ipAddress), compared with saveDHCPinfo alone in Slp720Rt.
            lanInfo.DHCPTimeout.itemEnabled = false;
            lanInfo.saveDHCPinfo.itemEnabled = false;
            lanInfo.ipAddress.itemEnabled = false;

            // Serial
            serialInfo.IFSupported = false;
        }
    }
}
