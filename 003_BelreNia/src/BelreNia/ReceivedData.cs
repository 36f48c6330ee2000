/*
 * Holds the settings read back from a printer, mostly as strings with one field per option, plus
 * the connection type and a USB radio button position as ints. The constructor calls InitSettings,
 * which can also be called later to reset the same object between reads. Empty string and null
 * mean different things here: most fields reset to "", while the Wi-Fi and USB network fields
 * reset to null.
 */
using System;

namespace BelreNia
{
    public class ReceivedData
    {
        public int connectType;
        public String printerID;
        public String typeID;
        public String FWVersion;
        public String deviceName;
        public String profileMode;
        public String pinCode;
        public String inquiryReponse;
        public String securityMode;
        public String iOSAutoConnect;
        public String associationModel;
        public String saveDHCPInfo;
        public String DHCPTimeout;
        public String receiveTimeout;
        public String ipAddress;
        public String OperationMode;
        public String SSID;
        public String GHzChannel;
        public String SecurityProtocols;
        public String WEPKeyIndex;
        public String DHCP;
        public String USBipAddress;
        public String SubnetMask;
        public String DefaultGateway;
        public String currentiSerialNumber;
        public String printerSerialNumber;
        public String inputiSerialNumber;
        /// <summary>
        /// Kept as an int position rather than text, and reset to 0.
        /// </summary>
        public int usb_radioButtonPos;
        public String baudrate;
        public String parity;
        public String busyConditions;
        public String flowControl;
        public String printerBusy;
        public String hostBusy;
        public String Break;
        public String busyThreshold;

        /// <summary>
        /// Routing construction through InitSettings means a new instance and a reset one hold the
        /// same values.
        /// </summary>
        public ReceivedData()
        {
            InitSettings();
        }

        /// <summary>
        /// Overwrites every field at once; there is no partial reset, so reusing one object
        /// discards all values from the earlier read.
        /// </summary>
        public void InitSettings()
        {
            // The Wi-Fi and USB network fields go back to null, which the form reads as "not
            // received" and answers with the model's defaults.
            connectType = (int)MainForm.ConnectType.NotSet;
            // Every string field outside the Wi-Fi and USB network group starts as an empty string
            // rather than null.
            printerID = "";
            typeID = "";
            FWVersion = "";
            deviceName = "";
            profileMode = "";
            securityMode = "";
            pinCode = "";
            inquiryReponse = "";
            iOSAutoConnect = "";
            associationModel = "";
            DHCPTimeout = "";
            saveDHCPInfo = "";
            receiveTimeout = "";
            ipAddress = "";
            OperationMode = null;
            SSID = null;
            GHzChannel = null;
            SecurityProtocols = null;
            WEPKeyIndex = null;
            DHCP = null;
            USBipAddress = null;
            SubnetMask = null;
            DefaultGateway = null;
            currentiSerialNumber = "";
            printerSerialNumber = "";
            inputiSerialNumber = "";
            usb_radioButtonPos = 0;
            baudrate = "";
            parity = "";
            busyConditions = "";
            flowControl = "";
            printerBusy = "";
            hostBusy = "";
            Break = "";
            busyThreshold = "";
        }

    }
}
