/*
 * Sets the defaults for one printer profile by overwriting, in its constructor, the values that
 * the BaseInfo constructor has already set. These cover the device name, the extra connection
 * choices, which interfaces are supported and the choice tables for the serial settings. In each
 * table the key is the raw setting value and the value is the localized label shown for it.
 * HwdipBaudrate uses keys 128 higher than baudRate for the same rate, so 1 maps to 129 and 5 maps
 * to 133. It has no entry for the hardware-DIP choice, key 0.
 */
using System.Collections.Generic;

namespace PosCommSettings
{
    #region StandardLP
    internal class DefaultPrinterInfo : BelreNia.BaseInfo
    {
        public DefaultPrinterInfo()
            : base()
        {
            // The local computer's name becomes the default device name.
            defDeviceName = System.Environment.MachineName;

            //	B’Share option
            //	[WiFiAccess Point,StandAlone Wireless LAN]
            hasOtherConnection = false;

            // Two EntrySlot values are stored as plain ints. hasOtherConnection is false just
            // above.
            availableConnections = new List<int> { (int)DeviceApi.LabelCatalog.EntrySlot.WiFiAccessPoint, (int)DeviceApi.LabelCatalog.EntrySlot.StandAloneWirelessLan };

            //	Default  connection [Network Configuration Utility]
            AddMatchingEntries(DeviceApi.LabelCatalog.EntrySlot.Usb);

            //	Available interfaces [Network Configuration Utility]
            btInfo.IFSupported = false;
            // Bluetooth and LAN are marked unsupported. USB settings stay, with the
            // printer-serial-number item disabled, and the serial tables are filled below.
            lanInfo.IFSupported = false;

            //	USB device:[Network Configuration Utility]
            usbInfo.settingUsePrinterSerialNum.itemEnabled = false;

            //	For B-FW/SPS1.2: I / F SW initial value: [Network Configuration Utility]
            serialInfo.baudRate.items = new Dictionary<int, string> {
                        {0,  BelreNia.Properties.Resources.BAUDRATE_HWDIP},
                        {1,  BelreNia.Properties.Resources.BAUDRATE_115200},
                        {3,  BelreNia.Properties.Resources.BAUDRATE_38400},
                        {4,  BelreNia.Properties.Resources.BAUDRATE_19200},
                        {5,  BelreNia.Properties.Resources.BAUDRATE_9600},
                    };

            // Keys 0 and 2 both mean no parity but use two separate labels. Key 1 is odd parity
            // and key 3 is even.
            serialInfo.parity.items = new Dictionary<int, string> {
                        {0,  BelreNia.Properties.Resources.PARITY_NONE},
                        {1,  BelreNia.Properties.Resources.PARITY_ODD},
                        {2,  BelreNia.Properties.Resources.PARITY_NONE2},
                        {3,  BelreNia.Properties.Resources.PARITY_EVEN},
                    };

            // This and the following tables each offer exactly two choices, keyed 0 and 1.
            serialInfo.busyConditions.items = new Dictionary<int, string> {
                        {0,  BelreNia.Properties.Resources.BUSYCONDITION_BUSY_OR_ERR},
                        {1,  BelreNia.Properties.Resources.BUSYCONDITION_BUSY},
                    };

            serialInfo.flowControl.items = new Dictionary<int, string> {
                        {0,  BelreNia.Properties.Resources.FLOWCONTROL_XONXOFF},
                        {1,  BelreNia.Properties.Resources.FLOWCONTROL_HARDWARE},
                    };

            serialInfo.printerBusy.items = new Dictionary<int, string> {
                        {0,  BelreNia.Properties.Resources.PRINTERBUSY_DTR},
                        {1,  BelreNia.Properties.Resources.PRINTERBUSY_RTS},
                    };

            serialInfo.hostBusy.items = new Dictionary<int, string> {
                        {0,  BelreNia.Properties.Resources.HOSTBUSY_CTS_DSR},
                        {1,  BelreNia.Properties.Resources.HOSTBUSY_IGNORE},
                    };

            serialInfo.Break.items = new Dictionary<int, string> {
                        {0,  BelreNia.Properties.Resources.BREAK_RxD_DSR},
                        {1,  BelreNia.Properties.Resources.BREAK_RxD},
                    };

            //	For B-FW/SPS1.5: I / F SW initial value: [Network Configuration Utility]
            serialInfo.HwdipBaudrate.items = new Dictionary<int, string> {
                        {129,  BelreNia.Properties.Resources.BAUDRATE_115200},
                        {131,  BelreNia.Properties.Resources.BAUDRATE_38400},
                        {132,  BelreNia.Properties.Resources.BAUDRATE_19200},
                        {133,  BelreNia.Properties.Resources.BAUDRATE_9600},
                    };
        }
    }
    #endregion StandardLP
}
