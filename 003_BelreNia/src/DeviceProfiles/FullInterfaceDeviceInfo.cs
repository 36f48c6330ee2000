/*
 * Describes a T200 profile with Bluetooth, LAN, USB and serial interfaces all switched on and four
 * connection entries. The constructor overwrites BaseInfo defaults: Bluetooth options get defaults
 * and label maps, four LAN fields are disabled, and serial gets maps for busy conditions, flow
 * control, busy lines, break, busy threshold and the hardware-DIP baud rate and parity. Being
 * internal, the class is usable only inside its assembly. LegacyFullInterfaceDeviceInfo is built
 * the same way but differs in a few flags and labels.
 */
using System.Collections.Generic;
using BelreNia.Properties;

namespace DeviceProfiles
{
    internal class FullInterfaceDeviceInfo : BelreNia.BaseInfo
    {
        public FullInterfaceDeviceInfo()
        {
            defDeviceName = "T200";
            hasOtherConnection = false;
            availableConnections = new List<int>{ 2, 3, 1, 0 };

            btInfo.IFSupported = true;
            // associationModel is enabled here, and its two choices, JUSTWORKS and
            // NUMERICCOMPARISON, are assigned further down.
            btInfo.associationModel.itemEnabled = true;
            btInfo.deviceName.defaultVal = defDeviceName;
            // Default "1" selects key 1, PINCODE, over SSP.
            btInfo.securityMode.defaultVal = "1";
            btInfo.securityMode.items = new Dictionary<int, string>
            {
                { 0 , Resources.SSP },
                { 1 , Resources.PINCODE },
            };
            btInfo.profileMode.defaultVal = "1";
            // profileMode receives a default of "1" but no map here, and is disabled.
            btInfo.profileMode.itemEnabled = false;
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
            btInfo.associationModel.items = new Dictionary<int, string>
            {
                { 0, Resources.ASSOCIATION_JUSTWORKS },
                { 1, Resources.ASSOCIATION_NUMERICCOMPARISON },
            };
            lanInfo.IFSupported = true;
            //LAN UI Setting
            lanInfo.receiveTimeout.itemEnabled = false;
            lanInfo.DHCPTimeout.itemEnabled = false;
            lanInfo.saveDHCPinfo.itemEnabled = false;
            lanInfo.ipAddress.itemEnabled = false;
            usbInfo.IFSupported = true;
            serialInfo.IFSupported = true;
            serialInfo.busyThreshold.itemEnabled = true;
            // baudRate and parity are disabled and each offer the single entry BAUDRATE_HWDIP at
            // key 0. The Hwdip pair is the one with itemEnabled true.
            serialInfo.baudRate.itemEnabled = false;
            serialInfo.parity.itemEnabled = false;
            serialInfo.HwdipBaudrate.itemEnabled = true;
            serialInfo.HwdipParity.itemEnabled = true;
            serialInfo.baudRate.items = new Dictionary<int, string>
            {
                { 0, Resources.BAUDRATE_HWDIP }
            };
            serialInfo.parity.items = new Dictionary<int, string>
            {
                { 0, Resources.BAUDRATE_HWDIP }
            };
            // Unlike the Bluetooth choices, these serial maps get no defaultVal in this
            // constructor, so their defaults stay as BaseInfo set them.
            serialInfo.busyConditions.items = new Dictionary<int, string>
            {
                { 0, Resources.BUSYCONDITION_BUSY_OR_ERR },
                { 1, Resources.BUSYCONDITION_BUSY },
            };
            serialInfo.flowControl.items = new Dictionary<int, string>
            {
                { 0, Resources.FLOWCONTROL_XONXOFF },
                { 1, Resources.FLOWCONTROL_HARDWARE },
            };
            serialInfo.printerBusy.items = new Dictionary<int, string>
            {
                { 0, Resources.PRINTERBUSY_DTR },
                { 1, Resources.PRINTERBUSY_RTS },
            };
            serialInfo.hostBusy.items = new Dictionary<int, string>
            {
                { 0, Resources.HOSTBUSY_CTS_DSR },
                { 1, Resources.HOSTBUSY_IGNORE },
            };
            serialInfo.Break.items = new Dictionary<int, string>
            {
                { 0, Resources.BREAK_RxD_DSR },
                { 1, Resources.BREAK_RxD },
            };
            // Keys are hex codes, not 0-based positions: 0x81, 0x83, 0x84 and 0x85, with no 0x82.
            // Code that turns a selection into a value must look up the key rather than count
            // positions.
            serialInfo.HwdipBaudrate.items = new Dictionary<int, string>
            {
                { 0x81, Resources.BAUDRATE_115200 },
                { 0x83, Resources.BAUDRATE_38400 },
                { 0x84, Resources.BAUDRATE_19200 },
                { 0x85, Resources.BAUDRATE_9600 },
            };
            // Parity keys run 0x80 to 0x83 without gaps. 0x81 also appears in the baud-rate map,
            // but the two dictionaries are separate, so the shared key does not collide.
            serialInfo.HwdipParity.items = new Dictionary<int, string>
            {
                { 0x80, Resources.PARITY_NONE },
                { 0x81, Resources.PARITY_ODD },
                { 0x82, Resources.PARITY_NONE2 },
                { 0x83, Resources.PARITY_EVEN },
            };
            // Key 1 is BUSYTHRESHOLD_3840_3712 here, whereas the legacy profile puts
            // BUSYTHRESHOLD_16128_8192 under the same key.
            serialInfo.busyThreshold.items = new Dictionary<int, string>
            {
                { 0, Resources.BUSYTHRESHOLD_30_19 },
                { 1, Resources.BUSYTHRESHOLD_3840_3712 },
            };
        }
    }
}
