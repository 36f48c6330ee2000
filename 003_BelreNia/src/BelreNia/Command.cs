namespace BelreNia
{
    /// <summary>
    /// Command byte sequences and setting numbers for the printer. Each property returns a new
    /// array, so callers may change or append to the result without affecting later calls.
    /// </summary>
    public static class Command
    {
        /// <summary>
        /// Six bytes: 0x16 0x1B followed by ASCII "IFBT". LAN_INFO and SERIAL_INFO share the same
        /// prefix, and only the last two letters differ.
        /// </summary>
        public static byte[] BLUETOOTH_INFO
        {
            get { return new byte[]{ 0x16, 0x1B, (byte)'I', (byte)'F', (byte)'B', (byte)'T' };}
        }
        public static byte[] LAN_INFO
        {
            get { return new byte[]{ 0x16, 0x1B, (byte)'I', (byte)'F', (byte)'W', (byte)'L' }; }
        }
        public static byte[] HARDWARE_RESET
        {
            get { return new byte[] { 0x12, (byte)'@' }; }
        }
        public static byte[] ISERIAL_NUM
        {
            get { return new byte[] { 0x12, (byte)'u' }; }
        }
        public static byte[] SERIAL_INFO
        {
            get { return new byte[] { 0x16, 0x1B, (byte)'I', (byte)'F', (byte)'S', (byte)'C', }; }
        }
        /// <summary>
        /// Three bytes 0x1D 'I' 0x00. The trailing comma in the initializer adds no element.
        /// </summary>
        public static byte[] GET_PRINTER_ID
        {
            get { return new byte[] { 0x1D, (byte)'I', 0x00,}; }
        }
        /// <summary>
        /// Twenty-one bytes. The block 0xAA 0x55 0x00 0xFF is repeated four times between the '@'
        /// header and the 'P' 0x00 0x01 tail. Its length and order must be sent exactly as listed.
        /// </summary>
        public static byte[] GET_PRINTER_SERIALNUM
        {
            get { return new byte[] { 0x11, (byte)'@', 0xAA, 0x55, 0x00, 0xFF, 0xAA, 0x55, 0x00, 0xFF, 0xAA, 0x55, 0x00, 0xFF, 0xAA, 0x55, 0x00, 0xFF, (byte)'P', 0x00, 0x01, }; }
        }

        /// <summary>
        /// 0x12 'l' 0xFE followed by the ASCII text "SWDIPRESET", thirteen bytes in total.
        /// </summary>
        public static byte[] GET_DEFAULT_SWDIP
        {
            get { return new byte[] { 0x12, (byte)'l', 0xFE, (byte)'S', (byte)'W', (byte)'D', (byte)'I', (byte)'P', (byte)'R', (byte)'E', (byte)'S', (byte)'E', (byte)'T', }; }
        }
        public static byte[] GET_DEFAULT_ISERIALNUM
        {
            get { return new byte[] { 0x12, (byte)'u', 0x04, }; }
        }

        /// <summary>
        /// Same 0x12 'l' head as GET_DEFAULT_SWDIP, but with a 0x00 argument byte instead of 0xFE
        /// plus text.
        /// </summary>
        public static byte[] GET_FUNCTION_SETTINGS
        {
            get { return new byte[] { 0x12, (byte)'l',  0x00, }; } 
        }
        /// <summary>
        /// Only the two-byte head is given here. Setting data must be appended by the caller.
        /// </summary>
        public static byte[] CHANGE_FUNCTION_SETTINGS
        {
            get { return new byte[] { 0x12, (byte)'w' }; }
        }
        public static byte[] LEGACY_BLUETOOTH_INFO
        {
            get { return new byte[] { 0x12, (byte)'i', }; }
        }

        /// <summary>
        /// Allowed range 0 to 3 as noted. The other three common parameters are fixed at 0.
        /// </summary>
        public const int COMMON_PARAM_1                                  = 2;           // 0 - 3, “2" is standard.
        public const int COMMON_PARAM_2                                  = 0;
        public const int COMMON_PARAM_3                                  = 0;
        public const int COMMON_PARAM_4                                  = 0;

		/// <summary>
		/// Operation selectors. PARAM_DEFAULT is 0xFF (255), which sits outside the 0 and 1 get and
		/// set values.
		/// </summary>
		public const int PARAM_GET                                       = 0;
		public const int PARAM_SET                                       = 1;
		public const int PARAM_DEFAULT                                   = 0xFF;

		/// <summary>
		/// Setting numbers are unique only within one interface group. 32 to 37 and 128 also appear
		/// in the wireless LAN group with other meanings, so a number must always be paired with
		/// the command of its interface.
		/// </summary>
		public const int FW_SETTING_NUM_BT_IOSAUTO                       = 32;          // Auto Connect function setting
		public const int FW_SETTING_NUM_BT_PROFILE                       = 36;
		public const int FW_SETTING_NUM_BT_INQUIRYRESPONSE               = 34;          // Device discoverable setting, cod setting (Class)
		public const int FW_SETTING_NUM_BT_SECURITYMODE                  = 33;          // PIN Code setting
		public const int FW_SETTING_NUM_BT_DEVICENAME                    = 35;
		public const int FW_SETTING_NUM_BT_PINCODE                       = 128;
		public const int FW_SETTING_NUM_BT_ASSOCIATION                   = 37;          // PIN Code type

		public const int FW_SETTING_NUM_WL_USEIPADDRESS                  = 16;          // IP Address setting
		public const int FW_SETTING_NUM_WL_USESUBNETMASK                 = 17;          // Subnet mask setting
		public const int FW_SETTING_NUM_WL_USEDEFAULTGATEWAY             = 18;          // Default gateway setting
		public const int FW_SETTING_NUM_WL_GHZCHANNEL                    = 32;          // Channel selection
		public const int FW_SETTING_NUM_WL_MODE                          = 34;          // Mode
		public const int FW_SETTING_NUM_WL_SSID                          = 35;          // SSID
		public const int FW_SETTING_NUM_WL_SECURITY                      = 36;          // Authentication
		public const int FW_SETTING_NUM_WL_WEPKEYINDEX                   = 37;          // Authentication (Encryption level)
		public const int FW_SETTING_NUM_WL_SETTINGIPADDRESS              = 64;          // IP address
		public const int FW_SETTING_NUM_WL_SETTINGSUBNETMASK             = 65;          // Subnet mask
		public const int FW_SETTING_NUM_WL_SETTINGDEFAULTGATEWAY         = 66;          // Default gateway
		public const int FW_SETTING_NUM_WL_DHCP                          = 67;          // Acquire IP address using DHCP
		public const int FW_SETTING_NUM_WL_WEPKEY                        = 128;
		public const int FW_SETTING_NUM_WL_NetworkKey                    = 129;
		public const int FW_SETTING_NUM_WL_USERNAME                      = 130;
		public const int FW_SETTING_NUM_WL_PASSWORD                      = 131;
		public const int FW_SETTING_NUM_WL_DHCPTIMEOUT                   = 68;
		public const int FW_SETTING_NUM_WL_SAVEDHCP                      = 69;
		public const int FW_SETTING_NUM_WL_RECEIVETIMEOUT                = 70;

		/// <summary>
		/// Serial setting numbers 0 to 5 and 8 to 9 are used here. Numbers 6 and 7 are not defined
		/// in this group.
		/// </summary>
		public const int FW_SETTING_NUM_SC_BAUDRATE                      = 8;           // Baud rate
		public const int FW_SETTING_NUM_SC_PARITY                        = 9;           // Parity, data bit number
		public const int FW_SETTING_NUM_SC_BUSYCONDITIONS                = 0;           // BUSY signal conditions
		public const int FW_SETTING_NUM_SC_FLOWCONTROL                   = 1;           // Flow control
		public const int FW_SETTING_NUM_SC_PRINTERBUSY                   = 2;           // Printer side BUSY state
		public const int FW_SETTING_NUM_SC_HOSTBUSY                      = 3;           // Host side BUSY state
		public const int FW_SETTING_NUM_SC_BREAK                         = 4;           // Break recognition setting
		public const int FW_SETTING_NUM_SC_BUSYTHRESHOLD                 = 5;           // Evaluation number of buffer for BUSY

		public const int FW_SETTING_NUM_ID_INDEX                         = 2;           // Assigned index designation

		public const int PARAM_ISERIAL_SET_PRNSERIAL                     = 0;           // Prn serial individual access - Setting of printer serial number
		public const int PARAM_ISERIAL_SET_INPUTDATA                     = 1;           // i-Serial access data - Setting of i-Serial input information
		public const int PARAM_ISERIAL_GET                               = 2;           // Acquisition of i-Serial individual access to use

		/// <summary>
		/// Legacy Bluetooth numbers 51 to 56 equal the SLP ones in Command_SLP. Numbers 167 and 168
		/// are defined only for legacy.
		/// </summary>
		public const int FW_SETTING_NUM_LEGACY_BT_DEFDEVICENAME          = 51;          // Get initial value of device name
		public const int FW_SETTING_NUM_LEGACY_BT_GETDEVICENAME          = 52;          // Get device name
		public const int FW_SETTING_NUM_LEGACY_BT_SETDEVICENAME          = 53;          // Set device name (acquisition data at device scanning)
		public const int FW_SETTING_NUM_LEGACY_BT_DEFPINCODE             = 55;          // Get initial value of PIN code
		public const int FW_SETTING_NUM_LEGACY_BT_SETPINCODE             = 56;
		public const int FW_SETTING_NUM_LEGACY_BT_FUNCTIONSETTING        = 167;         // BT function flag setting
		public const int FW_SETTING_NUM_LEGACY_SC_FUNCTIONSETTING        = 168;         // Serial function flag setting
    }

    /// <summary>
    /// Commands and setting numbers for the SLP series. Its byte heads differ from those in
    /// Command, so the two classes must not be mixed for one printer.
    /// </summary>
    public static class Command_SLP
    {
        public const int FW_SETTING_NUM_SLP_BT_GETFUNCTIONSETTING      = 3;            // BT function flag acquisition
        public const int FW_SETTING_NUM_SLP_SC_GETFUNCTIONSETTING      = 4;
        public const int FW_SETTING_NUM_SLP_BT_DEFDEVICENAME           = 51;           // Get initial value of device name
        public const int FW_SETTING_NUM_SLP_BT_GETDEVICENAME           = 52;           // Get device name
        public const int FW_SETTING_NUM_SLP_BT_SETDEVICENAME           = 53;           // Set device name (acquisition data at device scanning)
        public const int FW_SETTING_NUM_SLP_BT_DEFPINCODE              = 55;           // Get initial value of PIN code
        public const int FW_SETTING_NUM_SLP_BT_SETPINCODE              = 56;


        public static byte[] GET_FW_VERSION
        {
            get { return new byte[] { 0x02 }; }
        }
        public static byte[] GET_FUNCTION_SETTINGS
        {
            get{ return new byte[]{ 0x1D, 0x20 }; }
        }
        public static byte[] CHANGE_BLUETOOTH_FUNCTION_SETTINGS
        {
            get { return new byte[] { 0x1C, 0x83 }; }
        }
        public static byte[] CHANGE_SERIAL_FUNCTION_SETTINGS
        {
            get { return new byte[] { 0x1C, 0x84 }; }
        }
        public static byte[] SLP_BLUETOOTH_INFO
        {
            get { return new byte[] { 0x08 }; }
        }
    }
}
