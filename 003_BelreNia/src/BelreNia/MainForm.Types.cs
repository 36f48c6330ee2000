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
        /// What a queued command's reply frame is parsed as (ParseReceivedBuffer).
        /// </summary>
        internal enum CommandId
        {
            CheckPrinterId,
            Response,
            PrinterId,
            TypeId,
            FirmwareVersion,

            BtDeviceName,
            BtSecurityMode,
            BtInquiryResponse,
            BtAssociationModel,
            BtIosAutoConnect,
            BtProfileMode,
            BtApplicationData,
            BtSettingFlags,
            BtDefaultDeviceName,
            BtDefaultSecurityMode,
            BtDefaultInquiryResponse,
            BtDefaultAssociationModel,
            BtDefaultIosAutoConnection,
            BtDefaultProfileMode,
            BtDefaultPinCode,

            LanDhcpTimeout,
            LanReceiveTimeout,
            LanSaveDhcpInfo,
            WlanOperationMode,
            WlanSsid,
            WlanSecurityProtocols,
            WlanWepKeyIndex,
            WlanChannel,
            WlanDhcp,
            WlanIpAddress,
            WlanSubnetMask,
            WlanDefaultGateway,
            LanDefaultDhcpTimeout,
            LanDefaultReceiveTimeout,
            LanDefaultSaveDhcpInfo,
            WlanDefaultOperationMode,
            WlanDefaultSsid,
            WlanDefaultChannel,
            WlanDefaultSecurityProtocols,
            WlanDefaultDhcp,
            WlanDefaultIpAddress,
            WlanDefaultSubnetMask,
            WlanDefaultDefaultGateway,
            WlanDefaultWepKeyIndex,
            WlanDefaultWepKey,
            WlanDefaultUser,
            WlanDefaultPassword,

            UsbPrinterSerialNumber,
            UsbCurrentSerialNumber,
            UsbDefaultSettingInput,

            SerialBaudrate,
            SerialParity,
            SerialBusyConditions,
            SerialFlowControl,
            SerialPrinterBusy,
            SerialHostBusy,
            SerialBreak,
            SerialBusyThreshold,
            SerialApplicationData,
            SerialSettingFlags,
            SerialDefaultSettings,
        }
    }
}
