/*
 * Describes a W217 profile with Bluetooth, LAN, USB and serial switched on and four connection
 * entries, built the same way as FullInterfaceDeviceInfo. It differs in four points:
 * associationModel is disabled and gets no map, the hardware-DIP baud rate and parity are
 * disabled, busy-threshold key 1 has another label, and LegacyCommandPrinter is set. Like its
 * counterpart, it is internal to the assembly.
 */
using System.Collections.Generic;
using BelreNia.Properties;

namespace LegacyDeviceProfiles
{
    internal class LegacyFullInterfaceDeviceInfo : BelreNia.BaseInfo
    {
        public LegacyFullInterfaceDeviceInfo()
        {
            defDeviceName = "W217";
            hasOtherConnection = false;
            availableConnections = new List<int> { 2, 3, 1, 0 };

            btInfo.IFSupported = true;
            // Disabled, and no associationModel map is assigned below, so its items stay as
            // BaseInfo set them.
            btInfo.associationModel.itemEnabled = false;
            // Copies defDeviceName, so it must follow that assignment.
            btInfo.deviceName.defaultVal = defDeviceName;
            // Default "1" selects key 1, PINCODE.
            btInfo.securityMode.defaultVal = "1";
            btInfo.securityMode.items = new Dictionary<int, string>
            {
                { 0 , Resources.SSP },
                { 1 , Resources.PINCODE },
            };
            btInfo.profileMode.defaultVal = "1";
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
            lanInfo.IFSupported = true;
            //LAN UI Setting
            lanInfo.receiveTimeout.itemEnabled = false;
            lanInfo.DHCPTimeout.itemEnabled = false;
            lanInfo.saveDHCPinfo.itemEnabled = false;
            lanInfo.ipAddress.itemEnabled = false;
            usbInfo.IFSupported = true;
            serialInfo.IFSupported = true;
            serialInfo.busyThreshold.itemEnabled = true;
            serialInfo.baudRate.itemEnabled = false;
            serialInfo.parity.itemEnabled = false;
            // With the Hwdip pair also disabled, all four rate and parity fields here are off, yet
            // every one of them still receives a map below.
            serialInfo.HwdipBaudrate.itemEnabled = false;
            serialInfo.HwdipParity.itemEnabled = false;
            serialInfo.baudRate.items = new Dictionary<int, string>
            {
                { 0, Resources.BAUDRATE_HWDIP }
            };
            serialInfo.parity.items = new Dictionary<int, string>
            {
                { 0, Resources.BAUDRATE_HWDIP }
            };
            // These serial choice maps get no defaultVal here, so their defaults come from
            // BaseInfo.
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
            // Uses the same non-contiguous hex keys as FullInterfaceDeviceInfo: 0x81, 0x83, 0x84
            // and 0x85.
            serialInfo.HwdipBaudrate.items = new Dictionary<int, string>
            {
                { 0x81, Resources.BAUDRATE_115200 },
                { 0x83, Resources.BAUDRATE_38400 },
                { 0x84, Resources.BAUDRATE_19200 },
                { 0x85, Resources.BAUDRATE_9600 },
            };
            serialInfo.HwdipParity.items = new Dictionary<int, string>
            {
                { 0x80, Resources.PARITY_NONE },
                { 0x81, Resources.PARITY_ODD },
                { 0x82, Resources.PARITY_NONE2 },
                { 0x83, Resources.PARITY_EVEN },
            };
            // Key 1 carries BUSYTHRESHOLD_16128_8192, where FullInterfaceDeviceInfo has
            // BUSYTHRESHOLD_3840_3712.
            serialInfo.busyThreshold.items = new Dictionary<int, string>
            {
                { 0, Resources.BUSYTHRESHOLD_30_19 },
                { 1, Resources.BUSYTHRESHOLD_16128_8192 },
            };
            // This constructor is the only one among these profiles that sets
            // LegacyCommandPrinter. It runs last, after all the interface settings.
            this.LegacyCommandPrinter = true;
        }
    }
}
