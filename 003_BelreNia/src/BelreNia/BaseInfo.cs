/*
 * Describes, for each printer model, which Bluetooth, LAN, USB and serial settings are switched
 * on, what each starts as, and the length and value limits that go with them. The base constructor
 * sets an enabled flag on each item and, for most, an empty default. A derived class's constructor
 * body runs after it and overwrites only what differs: it turns whole interfaces off, sets
 * defaults and fills the option dictionaries. Limits and the default device name have protected
 * setters, so only derived classes change them. AddMatchingEntries fills matchingEntries from the
 * catalog entries of one slot.
 */
namespace BelreNia
{
    public abstract class BaseInfo
    {
        string _defDeviceName = string.Empty;
        /// <summary>
        /// Starts empty. Derived constructors assign it before copying it into
        /// btInfo.deviceName.defaultVal, because that copy takes the string as it stands at that
        /// moment.
        /// </summary>
        public string defDeviceName
        {
            protected set { _defDeviceName = value; }
            get { return _defDeviceName; }
        }

        bool _LegacyCommandPrinter = false;
        public bool LegacyCommandPrinter
        {
            protected set { _LegacyCommandPrinter = value; }
            get { return _LegacyCommandPrinter; }
        }

        bool _SLPCommandPrinter = false;
        public bool SLPCommandPrinter
        {
            protected set { _SLPCommandPrinter = value; }
            get { return _SLPCommandPrinter; }
        }

        /// <summary>
        /// Kept as a plain public field, so unlike the protected-set limits any code can reassign
        /// it. It lists every printable ASCII character except the space.
        /// </summary>
        public string OKchar_BTName_PIN = "!\"#$%&'()*+,-./0123456789:;<=>?@ABCDEFGHIJKLMNOPQRSTUVWXYZ[\\]^_`abcdefghijklmnopqrstuvwxyz{|}~`";
        /// <summary>
        /// A narrower set than the one above: besides the space it leaves out &lt; = &gt; [ \ ] ^ _
        /// ` { | } ~.
        /// </summary>
        public string OKchar_ISERIAL = "!\"#$%&'()*+,-./0123456789:;@?abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ";

        /// <summary>
        /// Length bounds for the Bluetooth device name and PIN default to 2–30 and 4–16 characters;
        /// a derived class may change them.
        /// </summary>
        int _BTDeviceNameChrMax = 30;
        public int BTDeviceNameChrMax { protected set { _BTDeviceNameChrMax = value; } get { return _BTDeviceNameChrMax; } }
        int _BTDeviceNameChrMin = 2;
        public int BTDeviceNameChrMin { protected set { _BTDeviceNameChrMin = value; } get { return _BTDeviceNameChrMin; } }

        int _pinCodeChrMax = 16;
        public int pinCodeChrMax { protected set { _pinCodeChrMax = value; } get { return _pinCodeChrMax; } }
        int _pinCodeChrMin = 4;
        public int pinCodeChrMin { protected set { _pinCodeChrMin = value; } get { return _pinCodeChrMin; } }

        /// <summary>
        /// Character-count limits for the two timeout fields; three characters is just enough to
        /// hold the largest allowed value, 300, set below.
        /// </summary>
        int _DHCPTimeChrMax = 3;
        public int DHCPTimeChrMax { protected set { _DHCPTimeChrMax = value; } get { return _DHCPTimeChrMax; } }
        int _receiveTimeoutChrMax = 3;
        public int receiveTimeoutChrMax { protected set { _receiveTimeoutChrMax = value; } get { return _receiveTimeoutChrMax; } }

        int _iSerialNumChrMax = 10;
        public int iSerialNumChrMax { protected set { _iSerialNumChrMax = value; } get { return _iSerialNumChrMax; } }

        int _SSIDChrMax = 32;
        public int SSIDChrMax { protected set { _SSIDChrMax = value; } get { return _SSIDChrMax; } }
        int _NetworkKeyChrMax = 64;
        public int NetworkKeyChrMax { protected set { _NetworkKeyChrMax = value; } get { return _NetworkKeyChrMax; } }

        /// <summary>
        /// Value ranges, separate from the character counts above: DHCP timeout 1–300, receive
        /// timeout 60–300. For example, 45 fits the three-character limit yet is below
        /// ReceiveTimeoutValMin, so length alone does not keep a value in range.
        /// </summary>
        int _DHCPTimeValMax = 300;
        public int DHCPTimeValMax { protected set { _DHCPTimeValMax = value; } get { return _DHCPTimeValMax; } }
        int _DHCPTimeValMin = 1;
        public int DHCPTimeValMin { protected set { _DHCPTimeValMin = value; } get { return _DHCPTimeValMin; } }
        int _ReceiveTimeoutValMax = 300;
        public int ReceiveTimeoutValMax { protected set { _ReceiveTimeoutValMax = value; } get { return _ReceiveTimeoutValMax; } }
        int _ReceiveTimeoutValMin = 60;
        public int ReceiveTimeoutValMin { protected set { _ReceiveTimeoutValMin = value; } get { return _ReceiveTimeoutValMin; } }

        /// <summary>
        /// Created empty in the constructor and grown only by AddMatchingEntries.
        /// </summary>
        internal System.Collections.Generic.List<DeviceApi.LabelCatalog.LabelEntry> matchingEntries;

        /// <summary>
        /// hasOtherConnection is set true by the base constructor and again by each derived class
        /// shown. availableConnections stays null unless a derived constructor assigns it; each of
        /// the four shown does.
        /// </summary>
        public bool hasOtherConnection;
        public System.Collections.Generic.List<int> availableConnections;

        /// <summary>
        /// Its four values follow the same order as the four setting items in USBInfo: current,
        /// printer serial, input and clear.
        /// </summary>
        public enum iSerialSettingType
        {
            CURRENT = 0,
            PRN_SERIAL = 1,
            INPUT = 2,
            CLEAR = 3,
        }
        /// <summary>
        /// A default that leaves a choice unset, as the base constructor's empty defaults do.
        /// </summary>
        public const string SELECT_VALUE = "";
        public enum SecurityMode
        {
            SSP = 0,
            PinCode = 1,
        }
        /// <summary>
        /// Values 0 and 1 match the dictionary keys that derived classes use for inquiryResponse
        /// (PAIRING, ALWAYS) and, for IOSAutoCon, iOSAutoConnection (DISABLE, ENABLE). A default of
        /// "1" therefore lines up with Always or Enable.
        /// </summary>
        public enum PAIRMode
        {
            Connected = 0,
            Always = 1,
        }
        public enum IOSAutoCon
        {
            Disable = 0,
            Enable = 1,
        }
        /// <summary>
        /// Building blocks for every setting: itemEnabled switches the item on or off and
        /// defaultVal holds its starting value; infoInt is used only by usbInfo.iSerialNumber.
        /// </summary>
        public struct infoStr
        {
            public bool itemEnabled;
            public string defaultVal;
        }
        public struct infoInt
        {
            public bool itemEnabled;
            public int defaultVal;
        }
        /// <summary>
        /// Where it is set, defaultVal holds the decimal text of one of the items keys; for
        /// example, "1" with items {0: PAIRING, 1: ALWAYS} picks ALWAYS. items stays null until a
        /// derived constructor assigns a dictionary, so a list that a derived class leaves alone,
        /// such as securityMode, has none.
        /// </summary>
        public struct infoList
        {
            public bool itemEnabled;
            public string defaultVal;
            public System.Collections.Generic.Dictionary<int, string> items;
        }

        /// <summary>
        /// These structs sit in public fields, so nested assignments like
        /// btInfo.deviceName.itemEnabled = true change the object itself. Copying btInfo into a
        /// local gives an independent copy whose changes do not reach the object.
        /// </summary>
        public struct BTInfo
        {
            /* Can be customized. */
            public bool IFSupported;
            public infoStr deviceName;
            public infoList securityMode;
            public infoStr pinCode;
            public infoList inquiryResponse;
            public infoList iOSAutoConnection;
            public infoList profileMode;    // SPQ300
            public infoList associationModel; // SPQ300
        }
        public struct LANInfo
        {
            /* Customizable */
            public bool IFSupported;
            public infoList saveDHCPinfo;
            public infoStr DHCPTimeout;
            public infoStr receiveTimeout;
            public infoStr ipAddress;
            public infoList OperationMode;
            public infoStr SSID;
            public infoList GHzChannel;
            public infoList SecurityProtocols;
            public infoList Cliphertype;
            public infoStr NetworkKey;
            public infoList Authentication;
            public infoStr User;
            public infoStr Password;
            public infoStr AnonymousID;
            public infoList typeWEP;
            public infoList typeEncord;
            public infoList WEPKeyIndex;
            public infoStr WEPKey;
            public infoList DHCP;
            public infoStr USBipAddress;
            public infoStr SubnetMask;
            public infoStr DefaultGateway;
            public bool settingButtonEnabled;
        }
        public struct USBInfo
        {
            public bool IFSupported;
            public infoInt iSerialNumber;
            public infoStr settingCurrent;
            public infoStr settingUsePrinterSerialNum;
            public infoStr settingInput;
            public infoStr settingClear;
        }
        /// <summary>
        /// databit and stopbit are plain strings rather than info items, so unlike the other
        /// members they carry no enabled flag.
        /// </summary>
        public struct SerialInfo
        {
            /* Customizable */
            public bool IFSupported;
            public infoList baudRate;
            public infoList parity;
            public infoList busyConditions;
            public infoList flowControl;
            public infoList printerBusy;
            public infoList hostBusy;
            public infoList Break;
            public infoList busyThreshold;
            public string databit; //bit8-only support
            public string stopbit; //bit1-only support
            public infoList HwdipBaudrate;
            public infoList HwdipParity;
        }
        // Init is customized in final class.
        public BTInfo btInfo;
        public LANInfo lanInfo;
        public USBInfo usbInfo;
        public SerialInfo serialInfo;

        /// <summary>
        /// Runs before any derived constructor body, so everything set here is a starting point the
        /// derived class may overwrite. No items dictionary is created here.
        /// </summary>
        public BaseInfo()
        {
            // Created here so AddMatchingEntries can append without a null check.
            matchingEntries = new System.Collections.Generic.List<DeviceApi.LabelCatalog.LabelEntry>();
            hasOtherConnection = true;

            // ---- Bluetooth ----
            // It will be input later.
            btInfo.IFSupported = true;
            // Selectable

            // (Bluetooth Device Name)
            btInfo.deviceName.itemEnabled = true;

            // (SSP:Simple Pairing, OOB:Out Of Band, PasskeyEntry, just work)
            btInfo.securityMode.itemEnabled = true;

            // (PIN Code)
            btInfo.pinCode.itemEnabled = true;

            // (Device Detection Response)
            btInfo.inquiryResponse.itemEnabled = true;

            // (IAP2 Auto Connection)
            btInfo.iOSAutoConnection.itemEnabled = true;

            // (Profile Mode)
            btInfo.profileMode.itemEnabled = true;

            // (Association Model)
            btInfo.associationModel.itemEnabled = false;

            // Defaults Values
            btInfo.deviceName.defaultVal = "";
            btInfo.securityMode.defaultVal = "";
            btInfo.pinCode.defaultVal = "";
            btInfo.inquiryResponse.defaultVal = "";
            btInfo.iOSAutoConnection.defaultVal = "";
            btInfo.profileMode.defaultVal = "";
            btInfo.associationModel.defaultVal = "";

            // ---- LAN ----
            // It will be input later.
            lanInfo.IFSupported = true;
            // Selectable

            // (Get IP address Setting)
            lanInfo.saveDHCPinfo.itemEnabled = true;

            // (DHCP Timeout Setting)
            lanInfo.DHCPTimeout.itemEnabled = true;

            // (Wired LAN Receive Timeout)
            lanInfo.receiveTimeout.itemEnabled = true;

            // (IP Address)
            lanInfo.ipAddress.itemEnabled = true;

            // Defaults Values
            lanInfo.saveDHCPinfo.defaultVal = "";
            lanInfo.DHCPTimeout.defaultVal = "";
            lanInfo.receiveTimeout.defaultVal = "";
            lanInfo.ipAddress.defaultVal = "";
            lanInfo.settingButtonEnabled = true;

            // Items below start disabled with empty defaults; a derived class enables the ones it
            // uses, as Mpb30_WL does.
            lanInfo.OperationMode.itemEnabled = false;
            lanInfo.OperationMode.defaultVal = "";
            lanInfo.GHzChannel.itemEnabled = false;       // SPQ300, WIFI/GHz Channel
            lanInfo.GHzChannel.defaultVal = "";
            lanInfo.SSID.itemEnabled = false;             // SPQ300
            lanInfo.SSID.defaultVal = "";
            lanInfo.SecurityProtocols.itemEnabled = false;    // SPQ300, invisible
            lanInfo.SecurityProtocols.defaultVal = "";
            lanInfo.Cliphertype.itemEnabled = false;      // SPQ300
            lanInfo.Cliphertype.defaultVal = "";
            lanInfo.NetworkKey.itemEnabled = false;       // SPQ300
            lanInfo.NetworkKey.defaultVal = "";
            lanInfo.Authentication.itemEnabled = false;       // SPQ300
            lanInfo.Authentication.defaultVal = "";
            lanInfo.User.itemEnabled = false;             // SPQ300
            lanInfo.User.defaultVal = "";
            lanInfo.Password.itemEnabled = false;      // SPQ300
            lanInfo.Password.defaultVal = "";
            lanInfo.AnonymousID.itemEnabled = false;      // SPQ300
            lanInfo.AnonymousID.defaultVal = "";
            lanInfo.typeWEP.itemEnabled = false;          // SPQ300, WEP Key Length
            lanInfo.typeWEP.defaultVal = "";
            lanInfo.typeEncord.itemEnabled = false;       // SPQ300, WEP Key Input Method
            lanInfo.typeEncord.defaultVal = "";
            lanInfo.WEPKeyIndex.itemEnabled = false;      // SPQ300, WEP Send Key
            lanInfo.WEPKeyIndex.defaultVal = "";
            lanInfo.WEPKey.itemEnabled = false;           // SPQ300, WEP Key
            lanInfo.WEPKey.defaultVal = "";
            lanInfo.DHCP.itemEnabled = false;             // SPQ300
            lanInfo.DHCP.defaultVal = "";
            lanInfo.USBipAddress.itemEnabled = false;     // SPQ300
            lanInfo.USBipAddress.defaultVal = "";
            lanInfo.SubnetMask.itemEnabled = false;       // SPQ300
            lanInfo.SubnetMask.defaultVal = "";
            lanInfo.DefaultGateway.itemEnabled = false;   // SPQ300
            lanInfo.DefaultGateway.defaultVal = "";

            // ---- USB ----
            // It will be input later.
            usbInfo.IFSupported = true;
            // Selectable

            // iSerial Num
            usbInfo.iSerialNumber.itemEnabled = true;
            // The only non-string default. All four derived classes leave usbInfo untouched, so
            // each keeps this 3 and every USB item enabled.
            usbInfo.iSerialNumber.defaultVal = 3;


            // Virtual USB Serial
            // Selectable

            // (Currently Settings)
            usbInfo.settingCurrent.itemEnabled = true;
            usbInfo.settingCurrent.defaultVal = "";

            // (Use Printer Serial Number)
            usbInfo.settingUsePrinterSerialNum.itemEnabled = true;
            usbInfo.settingUsePrinterSerialNum.defaultVal = "";

            // (Input Serial Number Manually)
            usbInfo.settingInput.itemEnabled = true;
            usbInfo.settingInput.defaultVal = "";

            // (Clear)
            usbInfo.settingClear.itemEnabled = true;
            usbInfo.settingClear.defaultVal = "";

            // ---- Serial ----
            // It will be input later.
            serialInfo.IFSupported = true;
            // Selectable

            // (BaudRate)
            serialInfo.baudRate.itemEnabled = true;
            // (Parity)
            serialInfo.parity.itemEnabled = true;
            // (Host Busy Conditions)
            serialInfo.busyConditions.itemEnabled = true;

            // (Host Flow Control)
            serialInfo.flowControl.itemEnabled = true;
            // (Printer Busy Release Conditions)
            serialInfo.printerBusy.itemEnabled = true;
            // (Host Busy Release Conditions)
            serialInfo.hostBusy.itemEnabled = true;
            // (DATA_BREAK)
            serialInfo.Break.itemEnabled = true;

            serialInfo.busyThreshold.itemEnabled = false;          // ES(spq300) 

            // Default Values
            serialInfo.baudRate.defaultVal = "";
            serialInfo.parity.defaultVal = "";
            serialInfo.busyConditions.defaultVal = "";
            serialInfo.flowControl.defaultVal = "";
            serialInfo.printerBusy.defaultVal = "";
            serialInfo.hostBusy.defaultVal = "";
            serialInfo.Break.defaultVal = "";
            // None of the derived classes shown sets these, so they stay empty.
            serialInfo.databit = "";
            serialInfo.stopbit = "";
            serialInfo.busyThreshold.defaultVal = "";

            serialInfo.HwdipBaudrate.itemEnabled = true;
            serialInfo.HwdipBaudrate.defaultVal = "";

            serialInfo.HwdipParity.itemEnabled = false;
            serialInfo.HwdipParity.defaultVal = "";
        }

        /// <summary>
        /// Walks DeviceApi.LabelCatalog.Entries in order and appends each entry whose Slot equals
        /// val, keeping catalog order. The list is not cleared first, so a second call with the
        /// same slot appends the same entries again; a slot with no entries adds nothing.
        /// </summary>
        internal void AddMatchingEntries(DeviceApi.LabelCatalog.EntrySlot val)
        {
            foreach (DeviceApi.LabelCatalog.LabelEntry ad in DeviceApi.LabelCatalog.Entries)
            {
                if (ad.Slot == val)
                    matchingEntries.Add(ad);
            }
        }
    }
}
