/*
 * Describes a LAN-only Slp720Rt profile that sets hasOtherConnection to false and lists three
 * connection entries. Slp720Rt_BT and Slp720Rt_L each set it to true with two. Among the LAN
 * fields, only saveDHCPinfo is disabled here.
 */
using System.Collections.Generic;

namespace BelreNia
{
    public class Slp720Rt : BaseInfo
    {
        public Slp720Rt()
        {
            defDeviceName = "Slp720Rt";
            hasOtherConnection = false;
            availableConnections = new List<int> { 2, 1, 0 };

            // Bluetooth
            btInfo.IFSupported = false;

            // LAN
            lanInfo.IFSupported = true;

            // LAN UI Setting
            lanInfo.saveDHCPinfo.itemEnabled = false;

            // Serial
            serialInfo.IFSupported = false;

        }
    }
}
