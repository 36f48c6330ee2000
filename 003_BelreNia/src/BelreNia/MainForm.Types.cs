namespace BelreNia
{
    public partial class MainForm
    {
        /// <summary>The registry key (under HKEY_CURRENT_USER) and value that remember the last port.</summary>
        private const string SUB_KEY = @"Software\BelreNia";
        private const string _currentPath = "CurrentPath";

        /// <summary>The network key that a WPA passphrase check lets pass: an empty key.</summary>
        private const string DEF_NETWORKKEY = "";

        /// <summary>
        /// What ApplyInterfaceMode loads into the form. A settings file (Config) and a printer read
        /// (Print) both take the MENU_DLL / MENU_DRIVER branch.
        /// </summary>
        internal enum InterfaceMode
        {
            Disconnected,
            MENU_BT,
            MENU_DLL,
            Config = MENU_DLL,
            MENU_DRIVER,
            Print = MENU_DRIVER,
            MENU_LAN,
        }

        /// <summary>The access mask (samDesired) that RegOpenKeyEx takes.</summary>
        internal enum RegistryOptions
        {
        }

        /// <summary>Interface codes of a port: 0 Bluetooth, 1 LAN/WLAN, 2 USB, 3 serial.</summary>
        internal enum ConnectType
        {
            NotSet = -1,
            Bluetooth = 0,
            Serial = 3,
        }

        /// <summary>
        /// What a queued command's reply frame is parsed as (ParseReceivedBuffer). The name a read
        /// is queued under and the name its reply is parsed under are one value.
        /// </summary>
        internal enum CommandId
        {
            CheckPrinterId,
            GET_PRINTER_ID = CheckPrinterId,
            Response,
            CheckBootMode = Response,
            PrinterId,
            GetMainInfo = PrinterId,
            PrinterModelId = PrinterId,
            TypeId,
            GetMainState = TypeId,
            PrinterDeviceId = TypeId,
            FirmwareVersion,
            GetSubInfo = FirmwareVersion,
            PrinterSerialNumber = FirmwareVersion,

            BtDeviceName,
            GetBtDeviceName = BtDeviceName,
            BtSecurityMode,
            GetBtSecurityMode = BtSecurityMode,
            BtInquiryResponse,
            GetBtInquiryResponse = BtInquiryResponse,
            BtAssociationModel,
            GetBtAssociationModel = BtAssociationModel,
            BtIosAutoConnect,
            GetBtIosAutoConnect = BtIosAutoConnect,
            BtProfileMode,
            GetBtProfileMode = BtProfileMode,
            BtApplicationData,
            GetLegacyFunctionSettings = BtApplicationData,
            BtSettingFlags,
            GetSlpBtSettings = BtSettingFlags,
            BtDefaultDeviceName,
            GET_BT_DEVICE_NAME = BtDefaultDeviceName,
            BtDefaultSecurityMode,
            GET_BT_SECURITY_MODE = BtDefaultSecurityMode,
            BtDefaultInquiryResponse,
            GET_BT_INQUIRY_RESPONSE = BtDefaultInquiryResponse,
            BtDefaultAssociationModel,
            GET_BT_ASSOCIATION_MODEL = BtDefaultAssociationModel,
            BtDefaultIosAutoConnection,
            GET_BT_IOS_AUTO_CONNECTION = BtDefaultIosAutoConnection,
            BtDefaultProfileMode,
            GET_BT_PROFILE = BtDefaultProfileMode,
            BtDefaultPinCode,
            GET_BT_PIN_CODE = BtDefaultPinCode,

            LanDhcpTimeout,
            WLANDHCPTimeout = LanDhcpTimeout,
            LanReceiveTimeout,
            WLANReceiveTimeout = LanReceiveTimeout,
            LanSaveDhcpInfo,
            WLANSaveDHCPInfo = LanSaveDhcpInfo,
            WlanOperationMode,
            WLANWriteOperationMode = WlanOperationMode,
            WlanSsid,
            WLANWriteSSID = WlanSsid,
            WlanSecurityProtocols,
            WLANWriteSecurityProtocols = WlanSecurityProtocols,
            WlanWepKeyIndex,
            WLANWEPKeyIndex = WlanWepKeyIndex,
            WlanChannel,
            WLANWriteGHzChannel = WlanChannel,
            WlanDhcp,
            WLANWriteDHCP = WlanDhcp,
            WlanIpAddress,
            WLANUsbIpAddress = WlanIpAddress,
            WlanSubnetMask,
            WLANSubnetMask = WlanSubnetMask,
            WlanDefaultGateway,
            WLANDefaultGateway = WlanDefaultGateway,
            LanDefaultDhcpTimeout,
            GET_LAN_DHCP_TIMEOUT = LanDefaultDhcpTimeout,
            LanDefaultReceiveTimeout,
            GET_LAN_RECEIVE_TIMEOUT = LanDefaultReceiveTimeout,
            LanDefaultSaveDhcpInfo,
            GET_LAN_SAVE_DHCP_INFO = LanDefaultSaveDhcpInfo,
            WlanDefaultOperationMode,
            GET_WLAN_OPERATION_MODE = WlanDefaultOperationMode,
            WlanDefaultSsid,
            GET_WLAN_SSID = WlanDefaultSsid,
            WlanDefaultChannel,
            GET_WLAN_CHANNEL = WlanDefaultChannel,
            WlanDefaultSecurityProtocols,
            GET_WLAN_SECURITY_PROTOCOLS = WlanDefaultSecurityProtocols,
            WlanDefaultDhcp,
            GET_WLAN_DHCP = WlanDefaultDhcp,
            WlanDefaultIpAddress,
            GET_WLAN_IP_ADDRESS = WlanDefaultIpAddress,
            WlanDefaultSubnetMask,
            GET_WLAN_SUBNET_MASK = WlanDefaultSubnetMask,
            WlanDefaultDefaultGateway,
            GET_WLAN_DEFAULT_GATEWAY = WlanDefaultDefaultGateway,
            WlanDefaultWepKeyIndex,
            GET_WLAN_WEP_KEY_INDEX = WlanDefaultWepKeyIndex,
            WlanDefaultWepKey,
            GET_WLAN_WEP_KEY = WlanDefaultWepKey,
            WlanDefaultUser,
            GET_WLAN_USER = WlanDefaultUser,
            WlanDefaultPassword,
            GET_WLAN_PASSWORD = WlanDefaultPassword,

            UsbPrinterSerialNumber,
            USBGetPrinterSerialNum = UsbPrinterSerialNumber,
            UsbCurrentSerialNumber,
            USBiSerialItem = UsbCurrentSerialNumber,
            UsbDefaultSettingInput,
            GET_DEFAULT_ISERIALNUM = UsbDefaultSettingInput,

            SerialBaudrate,
            GET_HWDIP_BAUDRATE = SerialBaudrate,
            SerialParity,
            GET_HWDIP_PARITY = SerialParity,
            SerialBusyConditions,
            SerialFlowControl,
            SerialPrinterBusy,
            SerialHostBusy,
            SerialBreak,
            SerialBusyThreshold,
            SerialApplicationData,
            SerialSettingFlags,
            SerialDefaultSettings,
            GET_DEFAULT_SWDIP = SerialDefaultSettings,
        }
    }
}
