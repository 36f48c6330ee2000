/*
 * Hosts the main settings window for a printer's communication interfaces, with Bluetooth,
 * LAN/WLAN, USB and serial tabs. The constructor names the tabs from LabelCatalog.CategoryNames
 * and records each tab's catalog key in tabIndexes. It then starts the port scan, and it ends the
 * process with a message if SPSWL_API.dll fails to load or throws. On load, the printer named by
 * the first command-line argument, or the only listed printer, is selected and its settings are
 * read through ReadSettings. ApplyFieldLimits sizes text inputs from DeviceInfo before rebinding
 * the combo boxes, and ExchangeRegistryValue swaps a value kept under the current user's registry
 * key.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using Sps.Net.Port.Win32Sdk;
using DeviceApi;

namespace BelreNia
{
    public partial class MainForm : Form
    {
        #region Member Variable
        private string deviceName = "";
        private string PrinterId = "";
        private string PrinterTypeId = "";
        private string CurrentVersion = "";
        private LabelCatalog.EntrySlot PrinterModel;
        private string PreviousPrinterId = "";
        private string PreviousPrinterTypeId = "";
        private string PreviousVersion = "";
        /// <summary>
        /// 99 is used as the starting value for PreviousPortType before any printer has been read.
        /// </summary>
        private int PreviousPortType = 99;
        private LabelCatalog.EntrySlot PreviousPrinterModel;
        private uint PrinterHandle;
        private bool settingsModified;
        private bool AutoDetect;
        private readonly string baseTitle = "";
        private string messagePrefix = "";
        private readonly ToolTip helpToolTip = new ToolTip();
        /// <summary>
        /// Catalog key of each tab, in tab order, filled by the constructor by matching tab text
        /// against LabelCatalog.CategoryNames. When every name occurs once, tabIndexes[i] is the
        /// key for tab page i.
        /// </summary>
        private readonly List<int> tabIndexes = new List<int>();
        private byte[] ResponseBuffer;
        private uint ResponseLength;
        private string LastResponse;
        private int PrinterSelection;
        private byte legacyBtFlags;
        private byte legacySerialFlags;
        private byte slpBtFlags;
        private byte slpSerialFlags;
        private long LastScanTicks;
        /// <summary>Interface code of the selected port: 0 Bluetooth, 1 LAN/WLAN, 2 USB, 3 serial.</summary>
        private int PortType;
        private bool KPthavoE5i;

        /// <summary>
        /// Holds only the tab character, for use as a split delimiter.
        /// </summary>
        private readonly char[] separators = { '\t' };
        private Action<PortInfo> PortFoundHandler;

        private readonly Dictionary<string, int> ItemCodes = new Dictionary<string, int>();

        private Label BluetoothNotSupportLabel;
        private Label LanNotSupportLabel;
        private Label UsbNotSupportLabel;
        private Label SerialNotSupportLabel;
        private ReceivedData receivedData;
        /// <summary>
        /// Same pair type as the ItemSelector entries: a port name as the key with an integer
        /// value.
        /// </summary>
        private KeyValuePair<string, int> SelectedPort;
        private BaseInfo DeviceInfo;
        private FileStruct FileCommandData;
        private LegacyFileStruct LegacyCommandData;

        /// <summary>
        /// Starts true, so the form counts as scanning from the moment it is built.
        /// </summary>
        private bool IsScanning = true;

        private long _scanInterval = 4000L;

        private readonly List<byte> OutgoingBuffer = new List<byte>();
        private readonly CommandId[] CommandChannels = new CommandId[64];
        private int CommandCount;
        #endregion

        #region Controls
        private IContainer components;
        private Button searchButton;
        private Button ScanButton;
        private Button applyButton;
        private Button saveButton;
        private Button cancelButton;
        private ComboBox ItemSelector;
        private ComboBox SaveDhcpComboBox;
        private Label nameLabel;
        private Label dhcpTimeoutLabel;
        private Label dhcpTimeoutNoteLabel;
        private Label receiveTimeoutLabel;
        private Label receiveTimeoutNoteLabel;
        private Label saveDhcpLabel;
        private RadioButton inputSerialRadio;
        private TabControl InterfaceTabControl;
        private TabPage BluetoothTab;
        private TabPage LanTab;
        private TabPage UsbTab;
        private TextBox inputSerialTextBox;
        private TextBox dhcpTimeTextBox;
        private TextBox receiveTimeoutTextBox;
        private ToolStripMenuItem fileMenuItem;
        private ToolStripMenuItem exitMenuItem;
        private ToolStripMenuItem helpMenuItem;
        private ToolStripMenuItem aboutMenuItem;
        private ToolStripMenuItem toolsMenuItem;
        private Label versionLabel;
        private Label titleLabel;
        private Button resetButton;
        private GroupBox iSerialGroup;
        private RadioButton currentSerialRadio;
        private GroupBox securityGroup;
        private Label printerSerialNumberLabel;
        private Label currentSerialLabel;
        private RadioButton clearSerialRadio;
        private TabPage SerialTab;
        private Label baudRateLabel;
        private Label busyConditionsLabel;
        private ComboBox BreakComboBox;
        private ComboBox HostBusyComboBox;
        private ComboBox PrinterBusyComboBox;
        private ComboBox FlowControlComboBox;
        private ComboBox BusyConditionsComboBox;
        private Label parityLabel;
        private Label breakLabel;
        private Label printerBusyLabel;
        private Label flowControlLabel;
        private ComboBox securityModeCombo;
        private Label securityModeLabel;
        private ComboBox profileModeCombo;
        private Label pinLabel;
        private TextBox deviceNameBox;
        private Label pinCodeNoteLabel;
        private ComboBox iosAutoConnectCombo;
        private Button deviceScanButton;
        private Label deviceNameNoteLabel;
        private ComboBox inquiryResponseCombo;
        private Label iosAutoConnectLabel;
        private Label inquiryResponseLabel;
        private Label profileModeLabel;
        private Panel btPanel;
        private Panel usbPanel;
        private Panel serialPanel;
        private Button ConnectButton;
        private ComboBox BusyThresholdComboBox;
        private Label busyThresholdLabel;
        private ComboBox associationModelCombo;
        private Label associationModelLabel;
        private Label dipBaudrateLabel;
        private Label dipParityLabel;
        private Panel logPanel;
        private Label operationModeLabel;
        private Label securityProtocolLabel;
        private Label ssidLabel;
        private ComboBox SecurityProtocolComboBox;
        private ComboBox OperationModeComboBox;
        private Label anonymousIdLabel;
        private Label netmaskLabel;
        private Label passwordLabel;
        private Label userLabel;
        private Label authenticationLabel;
        private Label wepTypeLabel;
        private Label wepKeyIndexLabel;
        private Label encryptionTypeLabel;
        private Label wepKeyLabel;
        private ComboBox WepKeyIndexComboBox;
        private ComboBox AuthenticationComboBox;
        private ComboBox EncryptionTypeComboBox;
        private TextBox anonymousIdTextBox;
        private TextBox passwordTextBox;
        private TextBox userTextBox;
        private TextBox wepKeyTextBox;
        private Button okButton;
        private Button closeButton;
        private Label ghzChannelLabel;
        private ComboBox GhzChannelComboBox;
        private ComboBox DhcpModeComboBox;
        private Label dhcpModeLabel;
        private TextBox OctetBox12;
        private Label defaultGatewayDotLabel1;
        private TextBox OctetBox11;
        private Label defaultGatewayDotLabel2;
        private TextBox OctetBox10;
        private Label defaultGatewayDotLabel3;
        private TextBox OctetBox9;
        private Label defaultGatewayLabel;
        private TextBox OctetBox8;
        private Label subnetMaskDotLabel1;
        private TextBox OctetBox7;
        private Label subnetMaskDotLabel2;
        private TextBox OctetBox6;
        private Label subnetMaskDotLabel3;
        private TextBox OctetBox5;
        private Label subnetMaskLabel;
        private TextBox OctetBox4;
        private TextBox OctetBox3;
        private Label ipAddressDotLabel2;
        private TextBox OctetBox2;
        private Label ipAddressDotLabel1;
        private TextBox OctetBox1;
        private Label ipAddressLabel;
        private TextBox NetworkKeyTextBox;
        private Label ipAddressDotLabel3;
        private GroupBox optionsGroup;
        private TextBox passkeyTextBox;
        private Label settingLabel;
        private Panel lanPanel;
        private ComboBox cipherTypeComboBox;
        private Label cipherTypeLabel;
        private Label networkKeyLabel;
        private TextBox ssidTextBox;
        private ComboBox wepTypeComboBox;
        private RadioButton printerSerialRadio;
        private Panel inputSerialPanel;
        private ComboBox BaudRateComboBox;
        private ComboBox ParityComboBox;
        private Label hostBusyLabel;
        #endregion

        #region Native
        /// <summary>
        /// Win32 registry calls declared for direct use; RegOpenKeyEx fills phkResult with an open
        /// key handle, which is released with RegCloseKey.
        /// </summary>
        [DllImport("advapi32.dll", EntryPoint = "RegOpenKeyEx")]
        internal static extern int RegOpenKeyEx(UIntPtr hKey, string subKey, uint options, RegistryOptions samDesired, out UIntPtr phkResult);

        [DllImport("advapi32.dll", EntryPoint = "RegCloseKey", SetLastError = true)]
        public static extern int RegCloseKey(UIntPtr hKey);

        /// <summary>
        /// In the Win32 API, valueNameLength and dataLength go in as buffer sizes and come back as
        /// the lengths written, and index walks the values from 0 until none are left.
        /// </summary>
        [DllImport("advapi32.dll", EntryPoint = "RegEnumValue", SetLastError = true)]
        private static extern uint RegEnumValue(UIntPtr hKey, uint index, StringBuilder valueName, ref uint valueNameLength, UIntPtr reserved, UIntPtr type, StringBuilder data, ref uint dataLength);

        /// <summary>
        /// Imports from the printer library SPSWL_API.dll; the constructor catches the
        /// DllNotFoundException, EntryPointNotFoundException and BadImageFormatException these can
        /// raise around StartPortScan.
        /// </summary>
        [DllImport("SPSWL_API.dll", EntryPoint = "OpenMonPrinterW", CharSet = CharSet.Unicode)]
        public static extern int OpenMonPrinterW(int i_type, string pszName);

        [DllImport("SPSWL_API.dll", EntryPoint = "CloseMonPrinter")]
        public static extern int CloseMonPrinter(int dwSessionId);

        /// <summary>
        /// cbData is passed by reference beside the pData buffer, so the callee can change the
        /// length the caller passed in.
        /// </summary>
        [DllImport("SPSWL_API.dll", EntryPoint = "DirectIOEx")]
        public static extern int DirectIOEx(int dwSessionId, uint cbCmd, IntPtr pCmd, ref uint cbData, IntPtr pData, uint dwTimeout, bool bReadFlag, byte bIncASBData);

        [DllImport("SPSWL_API.dll", EntryPoint = "GetStatus")]
        public static extern int GetStatus(int dwSessionId, ref uint pdwStatus);

        [DllImport("SPSWL_API.dll", EntryPoint = "ControlFeature")]
        public static extern int ControlFeature(int dwSessionId, int feature, int arg1, int arg2);

        [DllImport("SPSWL_API.dll", EntryPoint = "Reset")]
        public static extern int Reset(int dwSessionId);

        /// <summary>
        /// Bound by export ordinal rather than by name, as the '#' entry points of this import and
        /// the next two show.
        /// </summary>
        [DllImport("SPSWL_API.dll", EntryPoint = "#31", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int DirectInput(int nHandle, ref uint pcbReadlen, IntPtr pReadData, byte byFilter);

        [DllImport("SPSWL_API.dll", EntryPoint = "#50", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern IntPtr GetPortNameListEx();

        [DllImport("SPSWL_API.dll", EntryPoint = "#51", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern IntPtr FreeArray(IntPtr ptr);

        /// <summary>
        /// Win32 fills lpCC with the port's default settings; lpdwSize gives the COMMCONFIG size
        /// and is updated to the size the call needs.
        /// </summary>
        [DllImport("KERNEL32.DLL", EntryPoint = "GetDefaultCommConfigW", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern bool GetDefaultCommConfig(string lpszName, [In, Out] ref COMMCONFIG lpCC, ref uint lpdwSize);
        #endregion

        #region Construct
        /// <summary>
        /// Any exception not handled by the inner catches shows a generic error naming SPSWA_Com
        /// and ends the process.
        /// </summary>
        public MainForm()
        {
            try
            {
                InitializeComponent();

                // Each tab is renamed by selecting it in turn, because only SelectedTab is
                // written; HandleFormLoad later moves the selection back to the first tab.
                int itemNum = 0;
                foreach (KeyValuePair<int, string> keyvalue in LabelCatalog.CategoryNames)
                {
                    InterfaceTabControl.SelectedIndex = itemNum;
                    InterfaceTabControl.SelectedTab.Text = keyvalue.Value;

                    //リストの範囲を超えているかどうか。
                    if (itemNum == InterfaceTabControl.TabPages.Count - 1)
                    {
                        // Stops once the last tab is named, so catalog entries beyond the tab
                        // count are not used; with four tabs and six names, only the first four
                        // names are applied.
                        break;
                    }
                    itemNum++;
                }

                //list→indexへの変換
                for (int index = 0; index < InterfaceTabControl.TabCount; index++)
                {
                    InterfaceTabControl.SelectedIndex = index;
                    foreach (KeyValuePair<int, string> keyvalue in LabelCatalog.CategoryNames)
                    {
                        if (keyvalue.Value == InterfaceTabControl.SelectedTab.Text)
                        {
                            tabIndexes.Add(keyvalue.Key);
                        }
                    }
                }

                // baseTitle is readonly, so the constructor is the only place it can be assigned.
                baseTitle = GetProductVersionString();
                SetTitleSuffix("");
                AddNotSupportLabels();

                // The refresh icon is scaled to 8 pixels less than the button in each direction,
                // so a 32 by 28 button gets a 24 by 20 image.
                if ((ConnectButton.Size.Width - 8) > 0 || (ConnectButton.Size.Height - 8) > 0)
                {
                    var bitmap = new Bitmap(BelreNia.Properties.Resources.refresh.ToBitmap(), ConnectButton.Size.Width - 8, ConnectButton.Size.Height - 8);
                    ConnectButton.Image = bitmap;
                }

                try
                {
                    // When the scan does not start, the constructor returns here, which skips the
                    // tooltip delays and the EnableControls(false) call below.
                    if (!StartPortScan())
                    {
                        return;
                    }
                }
                catch (DllNotFoundException)
                {
                    // All three load failures give the same not-installed message naming
                    // SPSWL_API.dll, after which the process ends with exit code 0.
                    var errmsg = string.Format(messagePrefix + Properties.Resources.ERR_MSG_NOT_INSTALLED + "SPSWL_API.dll");
                    ShowMessage(errmsg, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    Environment.Exit(0);
                }
                catch (EntryPointNotFoundException)
                {
                    var errmsg = string.Format(messagePrefix + Properties.Resources.ERR_MSG_NOT_INSTALLED + "SPSWL_API.dll");
                    ShowMessage(errmsg, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    Environment.Exit(0);
                }
                catch (BadImageFormatException)
                {
                    var errmsg = string.Format(messagePrefix + Properties.Resources.ERR_MSG_NOT_INSTALLED + "SPSWL_API.dll");
                    ShowMessage(errmsg, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    Environment.Exit(0);
                }
                catch (Exception)
                {
                    // Other failures get the unknown-error text without messagePrefix and an
                    // icon-less message box before exiting.
                    var errmsg = string.Format(Properties.Resources.ERR_MSG_UNKNOWN + "SPSWL_API.dll");
                    ShowMessage(errmsg, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                    Environment.Exit(0);
                }



                //ツールチップを表示するまでの時間　ミリ秒
                helpToolTip.InitialDelay = 500;
                helpToolTip.ReshowDelay = 500;
                //ツールチップが最後に指定された文字列で表示されたまま残る時間　ミリ秒
                helpToolTip.AutoPopDelay = 10000;
                //非アクティブのウィンドウにツールチップを表示するかどうか
                helpToolTip.ShowAlways = false;

                // Input controls start disabled once construction succeeds.
                EnableControls(false);
            }
            catch (Exception)
            {
                System.Windows.Forms.MessageBox.Show(string.Format(Properties.Resources.ERR_MSG_UNKNOWN + "SPSWA_Com"),
                        "", MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                Environment.Exit(0);
            }
        }
        #endregion

        #region 初期化
        /// <summary>
        /// Load handler that puts the first tab in front, hides the two DIP labels, and chooses
        /// which printer's settings to read before the user acts.
        /// </summary>
        private void HandleFormLoad(object sender, EventArgs e)
        {
            try
            {
                InterfaceTabControl.SelectedIndex = 0;
                dipBaudrateLabel.Visible = false;
                dipBaudrateLabel.Text = "";
                dipParityLabel.Visible = false;
                dipParityLabel.Text = "";
                // GetCommandLineArgs puts the program path at index 0, so args[1] is the first
                // user argument.
                var args = Environment.GetCommandLineArgs();
                if(args.Length > 1) //引数があるときセレクトボックスのデフォルトの接続先を設定する
                {
                    // Each entry is selected in turn so its pair can be read from SelectedItem,
                    // and its key with TrimPortSuffix applied must equal the argument exactly.
                    for (int i = 0; i < ItemSelector.Items.Count; i++ )
                    {
                        ItemSelector.SelectedIndex = i;
                        var item = (KeyValuePair<string, int>)ItemSelector.SelectedItem;

                        if(TrimPortSuffix(item.Key) == args[1])
                        {
                            // Selects the first entry whose text exactly matches the key, then
                            // locks the selector to that printer.
                            ItemSelector.SelectedIndex = ItemSelector.FindStringExact(item.Key);
                            ItemSelector.Enabled = false; //ユーザーの任意によるアクティブ表示湖の変更を許容しない
                            // Settings are read once for the matched printer, and the return then
                            // skips the single-item check below.
                            ReadSettings();
                            // settingsModified is cleared only after settings have been read for an
                            // automatically chosen printer.
                            settingsModified = false;
                            return;
                        }
                    }
                }

                // Without a match, settings are read automatically only when exactly one printer
                // is listed. If the loop above ran without a match, the last entry it visited
                // stays selected.
                if (ItemSelector.Items.Count == 1)
                {
                    ReadSettings();
                    settingsModified = false;
                }

                // Gives the printer selector keyboard focus when the window first appears.
                this.ActiveControl = ItemSelector;
            }
            catch (Exception)
            {
                // Any failure during load ends the process after the same generic message used by
                // the constructor.
                System.Windows.Forms.MessageBox.Show(string.Format(Properties.Resources.ERR_MSG_UNKNOWN + "SPSWA_Com"),
        "", MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                Environment.Exit(0);
            }
        }
        #endregion

        /// <summary>
        /// Caps each text box at the character limit in DeviceInfo, then updates control states for
        /// mode and rebinds the Bluetooth, LAN and serial combo boxes. DeviceInfo must already be
        /// set, and the method always returns true.
        /// </summary>
        private bool ApplyFieldLimits(InterfaceMode mode)
        {
            deviceNameBox.MaxLength = DeviceInfo.BTDeviceNameChrMax;
            passkeyTextBox.MaxLength = DeviceInfo.pinCodeChrMax;
            dhcpTimeTextBox.MaxLength = DeviceInfo.DHCPTimeChrMax;
            receiveTimeoutTextBox.MaxLength = DeviceInfo.receiveTimeoutChrMax;
            inputSerialTextBox.MaxLength = DeviceInfo.iSerialNumChrMax;
            ssidTextBox.MaxLength = DeviceInfo.SSIDChrMax;
            NetworkKeyTextBox.MaxLength = DeviceInfo.NetworkKeyChrMax;

            UpdateControlStates(mode);
            BindBluetoothLists();
            BindLanComboBoxes();
            BindSerialComboBoxes();

            return true;
        }

        #region _2_GetDir
        /// <summary>
        /// Returns the value stored under _currentPath in the current user's SUB_KEY. When filePath
        /// is not null, the old value is read first and then replaced with filePath, so the caller
        /// gets the previous value back; a null filePath only reads.
        /// </summary>
        private string ExchangeRegistryValue(string filePath)
        {
            try
            {
                string rValue = null;

                //キーが存在しない場合は作成する
                var subKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(SUB_KEY);
                if (filePath == null)
                {
                    // RegistryKey.GetValue returns null when the value does not exist yet, so a
                    // first call returns null.
                    rValue = (string)subKey.GetValue(_currentPath);
                }
                else
                {
                    rValue = (string)subKey.GetValue(_currentPath);
                    subKey.SetValue(_currentPath, filePath);
                }
                // The key is closed before returning on both the read-only and the write path.
                subKey.Close();
                return rValue;
            }
            catch (NullReferenceException)
            {
                // A NullReferenceException inside the block makes the method return null instead
                // of propagating.
                return null;
            }
        }
        #endregion
    }
}
