/*
 * Fills the port and settings controls of the main form, finds printer ports, opens and closes the
 * selected one and reads the printer's identity and boot state. StartPortScan clears the port
 * list, starts PortDiscovery with DeviceFound as its callback, and arms a one-shot timer whose
 * interval grows when scans follow each other quickly. DeviceFound hands each found port to
 * AddPortToList on the UI thread through PortFoundHandler. OpenSelectedPort sets PrinterHandle and
 * PortType from the selected list entry, and ReadPrinterInfo, ApplyControlFeature and ClosePort
 * then act on that open port. ApplyInterfaceMode loads the settings for one interface mode and
 * picks the tab that matches PortType.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Management;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using Sps.Net.Port.Win32Sdk;
using PortInterop;
using Catalog = DeviceApi.LabelCatalog;

namespace BelreNia
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Binds each LAN option group from DeviceInfo.lanInfo to its combo box. A group with
        /// itemEnabled set shows its items with the first one selected, and a disabled group leaves
        /// its box unbound.
        /// </summary>
        private void BindLanComboBoxes()
        {
            // When the LAN interface is not supported, nothing here runs, so the boxes keep
            // whatever binding they already had.
            if (DeviceInfo.lanInfo.IFSupported)
            {
                //DHCP use
                if (DeviceInfo.lanInfo.saveDHCPinfo.itemEnabled)
                {
                    // The BindingSource wraps the group's items, and DisplayMember "Value" shows
                    // each item's Value. Setting SelectedIndex to 0 needs at least one item in the
                    // group.
                    SaveDhcpComboBox.DataSource = new BindingSource(DeviceInfo.lanInfo.saveDHCPinfo.items, null);
                    SaveDhcpComboBox.DisplayMember = "Value";
                    SaveDhcpComboBox.SelectedIndex = 0;
                }
                else
                {
                    // A null DataSource leaves the box empty, so a disabled group shows no
                    // choices.
                    SaveDhcpComboBox.DataSource = null;
                }
                //Operation Mode
                if (DeviceInfo.lanInfo.OperationMode.itemEnabled)
                {
                    OperationModeComboBox.DataSource = new BindingSource(DeviceInfo.lanInfo.OperationMode.items, null);
                    OperationModeComboBox.DisplayMember = "Value";
                    OperationModeComboBox.SelectedIndex = 0;
                }
                else
                {
                    OperationModeComboBox.DataSource = null;
                }
                //Channel
                if (DeviceInfo.lanInfo.GHzChannel.itemEnabled)
                {
                    // Same pattern as above: bind and select the first item when enabled,
                    // otherwise unbind.
                    GhzChannelComboBox.DataSource = new BindingSource(DeviceInfo.lanInfo.GHzChannel.items, null);
                    GhzChannelComboBox.DisplayMember = "Value";
                    GhzChannelComboBox.SelectedIndex = 0;
                }
                else
                {
                    GhzChannelComboBox.DataSource = null;
                }
                //SecurityProtocols
                if (DeviceInfo.lanInfo.SecurityProtocols.itemEnabled)
                {
                    SecurityProtocolComboBox.DataSource = new BindingSource(DeviceInfo.lanInfo.SecurityProtocols.items, null);
                    SecurityProtocolComboBox.DisplayMember = "Value";
                    SecurityProtocolComboBox.SelectedIndex = 0;
                }
                else
                {
                    SecurityProtocolComboBox.DataSource = null;
                }
                //Cipher type
                if (DeviceInfo.lanInfo.Cliphertype.itemEnabled)
                {
                    cipherTypeComboBox.DataSource = new BindingSource(DeviceInfo.lanInfo.Cliphertype.items, null);
                    cipherTypeComboBox.DisplayMember = "Value";
                    cipherTypeComboBox.SelectedIndex = 0;
                }
                else
                {
                    cipherTypeComboBox.DataSource = null;
                }
                //Authentication
                if (DeviceInfo.lanInfo.Authentication.itemEnabled)
                {
                    AuthenticationComboBox.DataSource = new BindingSource(DeviceInfo.lanInfo.Authentication.items, null);
                    AuthenticationComboBox.DisplayMember = "Value";
                    AuthenticationComboBox.SelectedIndex = 0;
                }
                else
                {
                    AuthenticationComboBox.DataSource = null;
                }
                //typeWEP
                if (DeviceInfo.lanInfo.typeWEP.itemEnabled)
                {
                    wepTypeComboBox.DataSource = new BindingSource(DeviceInfo.lanInfo.typeWEP.items, null);
                    wepTypeComboBox.DisplayMember = "Value";
                    wepTypeComboBox.SelectedIndex = 0;
                }
                else
                {
                    wepTypeComboBox.DataSource = null;
                }
                //typeEncord
                if (DeviceInfo.lanInfo.typeEncord.itemEnabled)
                {
                    // The typeEncord group feeds the encryption type box.
                    EncryptionTypeComboBox.DataSource = new BindingSource(DeviceInfo.lanInfo.typeEncord.items, null);
                    EncryptionTypeComboBox.DisplayMember = "Value";
                    EncryptionTypeComboBox.SelectedIndex = 0;
                }
                else
                {
                    EncryptionTypeComboBox.DataSource = null;
                }
                //WEPKeyIndex
                if (DeviceInfo.lanInfo.WEPKeyIndex.itemEnabled)
                {
                    WepKeyIndexComboBox.DataSource = new BindingSource(DeviceInfo.lanInfo.WEPKeyIndex.items, null);
                    WepKeyIndexComboBox.DisplayMember = "Value";
                    WepKeyIndexComboBox.SelectedIndex = 0;
                }
                else
                {
                    WepKeyIndexComboBox.DataSource = null;
                }
                //DHCP
                if (DeviceInfo.lanInfo.DHCP.itemEnabled)
                {
                    DhcpModeComboBox.DataSource = new BindingSource(DeviceInfo.lanInfo.DHCP.items, null);
                    DhcpModeComboBox.DisplayMember = "Value";
                    DhcpModeComboBox.SelectedIndex = 0;
                }
                else
                {
                    DhcpModeComboBox.DataSource = null;
                }
            }
        }

        /// <summary>
        /// Binds the serial option groups from DeviceInfo.serialInfo in the same way as the LAN
        /// groups, with one difference for baud rate and parity.
        /// </summary>
        private void BindSerialComboBoxes()
        {
            //Serial Settings
            if (DeviceInfo.serialInfo.IFSupported)
            {
                // The condition reduces to enabled or non-empty, so the baud rate list is still
                // shown when the group is disabled but has items, for example a disabled group
                // with a single rate.
                if (DeviceInfo.serialInfo.baudRate.itemEnabled || (!DeviceInfo.serialInfo.baudRate.itemEnabled && DeviceInfo.serialInfo.baudRate.items.Count > 0))
                {
                    BaudRateComboBox.DataSource = new BindingSource(DeviceInfo.serialInfo.baudRate.items, null);
                    BaudRateComboBox.DisplayMember = "Value";
                    BaudRateComboBox.SelectedIndex = 0;
                }
                else
                {
                    BaudRateComboBox.DataSource = null;
                }

                // Parity uses the same enabled-or-non-empty rule as baud rate.
                if (DeviceInfo.serialInfo.parity.itemEnabled || (!DeviceInfo.serialInfo.parity.itemEnabled && DeviceInfo.serialInfo.parity.items.Count > 0))
                {
                    ParityComboBox.DataSource = new BindingSource(DeviceInfo.serialInfo.parity.items, null);
                    ParityComboBox.DisplayMember = "Value";
                    ParityComboBox.SelectedIndex = 0;
                }
                else
                {
                    ParityComboBox.DataSource = null;
                }

                // From here on, each group is bound only when itemEnabled is set, whatever its
                // item count.
                if (DeviceInfo.serialInfo.busyConditions.itemEnabled)
                {
                    BusyConditionsComboBox.DataSource = new BindingSource(DeviceInfo.serialInfo.busyConditions.items, null);
                    BusyConditionsComboBox.DisplayMember = "Value";
                    BusyConditionsComboBox.SelectedIndex = 0;
                }
                else
                {
                    BusyConditionsComboBox.DataSource = null;
                }

                if (DeviceInfo.serialInfo.flowControl.itemEnabled)
                {
                    FlowControlComboBox.DataSource = new BindingSource(DeviceInfo.serialInfo.flowControl.items, null);
                    FlowControlComboBox.DisplayMember = "Value";
                    FlowControlComboBox.SelectedIndex = 0;
                }
                else
                {
                    FlowControlComboBox.DataSource = null;
                }

                if (DeviceInfo.serialInfo.printerBusy.itemEnabled)
                {
                    PrinterBusyComboBox.DataSource = new BindingSource(DeviceInfo.serialInfo.printerBusy.items, null);
                    PrinterBusyComboBox.DisplayMember = "Value";
                    PrinterBusyComboBox.SelectedIndex = 0;
                }
                else
                {
                    PrinterBusyComboBox.DataSource = null;
                }

                if (DeviceInfo.serialInfo.hostBusy.itemEnabled)
                {
                    HostBusyComboBox.DataSource = new BindingSource(DeviceInfo.serialInfo.hostBusy.items, null);
                    HostBusyComboBox.DisplayMember = "Value";
                    HostBusyComboBox.SelectedIndex = 0;
                }
                else
                {
                    HostBusyComboBox.DataSource = null;
                }

                if (DeviceInfo.serialInfo.Break.itemEnabled)
                {
                    BreakComboBox.DataSource = new BindingSource(DeviceInfo.serialInfo.Break.items, null);
                    BreakComboBox.DisplayMember = "Value";
                    BreakComboBox.SelectedIndex = 0;
                }
                else
                {
                    BreakComboBox.DataSource = null;
                }

                if (DeviceInfo.serialInfo.busyThreshold.itemEnabled)
                {
                    BusyThresholdComboBox.DataSource = new BindingSource(DeviceInfo.serialInfo.busyThreshold.items, null);
                    BusyThresholdComboBox.DisplayMember = "Value";
                    BusyThresholdComboBox.SelectedIndex = 0;
                }
                else
                {
                    BusyThresholdComboBox.DataSource = null;
                }
            }
        }

        /// <summary>
        /// Starts one port discovery run. While it runs, the selector, Connect and Scan buttons
        /// stay disabled, and the scan context records which port was selected before the run. It
        /// always returns true.
        /// </summary>
        private bool StartPortScan()
        {
            PortScanContext context = new PortScanContext();
            context.Owner = this;
            // IsScanning is reset here, before discovery starts.
            IsScanning = false;
            ItemSelector.Enabled = false;
            ConnectButton.Enabled = false;
            ScanButton.Enabled = false;
            context.portName = "";
            // The name kept is the text before the first '(' of the selected key. For a key
            // "COM3(USB Serial)" that gives "COM3". With no binding, the name stays "".
            if (ItemSelector.DataSource != null)
            {
                KeyValuePair<string, int> selected = (KeyValuePair<string, int>)ItemSelector.SelectedItem;
                string[] parts = selected.Key.Split(new char[] { '(' });
                context.portName = parts[0];
            }
            // AutoDetect is copied into the context as its portFound flag.
            context.portFound = AutoDetect;
            // The old entries are cleared and the selector is unbound, so AddPortToList starts
            // from an empty list. PortFoundHandler must be set before discovery starts, because
            // DeviceFound invokes it.
            ItemCodes.Clear();
            PortFoundHandler = new Action<PortInfo>(AddPortToList);
            ItemSelector.DataSource = null;

            // back off when scans follow each other quickly
            if (DateTime.Now.Ticks / 10000L - LastScanTicks < 15000L && _scanInterval <= 16000L)
            {
                // Ticks / 10000 is milliseconds. Suppose the interval were 4000 and scans came
                // within 15000 ms of each other: it would grow to 8000, then 16000, then 32000. It
                // stops growing after that, because 32000 is above 16000.
                _scanInterval *= 2L;
            }
            // The time is stored after the check, so the next call measures the gap from this
            // scan.
            LastScanTicks = DateTime.Now.Ticks / 10000L;

            // With AutoReset false, the timer fires once per scan. OnScanTimerElapsed on the
            // context handles the end of the wait.
            context.ScanTimer = new System.Timers.Timer(_scanInterval) { AutoReset = false };
            context.ScanTimer.Elapsed += new ElapsedEventHandler(context.OnScanTimerElapsed);
            // Discovery reports each port through DeviceFound, which runs apart from the timer.
            PortDiscovery.StartDiscovery(new Action<PortInfo>(DeviceFound));
            context.ScanTimer.Start();
            return true;
        }

        /// <summary>
        /// Adds one found port under its description and rebinds the selector, keeping the current
        /// choice when it can be found again.
        /// </summary>
        private void AddPortToList(PortInfo portInfo)
        {
            // The description is the key shown in the list, and the port type is the value that
            // OpenSelectedPort later reads as PortType.
            ItemCodes.Add(portInfo.Description, portInfo.Type);
            string selectedName = "";
            if (ItemSelector.DataSource != null)
            {
                // Like StartPortScan, this keeps only the part of the key before '(' as the name
                // to look up again.
                selectedName = ((KeyValuePair<string, int>)ItemSelector.SelectedItem).Key.Split(new char[] { '(' })[0];
            }
            // The selector is not rebound while its list is open. Ports added during that time
            // show up at the next rebind, after the list has closed.
            if (!ItemSelector.DroppedDown)
            {
                ItemSelector.DataSource = new BindingSource(ItemCodes, null);
                // The display member comes from the resource string table instead of a fixed
                // property name.
                ItemSelector.DisplayMember = TextLookup.ResourceStrings.GetString(1010);
                ItemSelector.ValueMember = "Key";
                if (selectedName.Length != 0)
                {
                    // FindString matches by prefix. If no entry matches, it returns -1, and that
                    // clears the selection.
                    ItemSelector.SelectedIndex = ItemSelector.FindString(selectedName);
                }
            }
        }

        /// <summary>
        /// This is the callback StartPortScan gives to PortDiscovery. It passes each port to the UI
        /// thread.
        /// </summary>
        public void DeviceFound(PortInfo portInfo)
        {
            // It polls every 200 ms until InvokeRequired reports true, so it returns only once it
            // is off the form's thread.
            while (!this.InvokeRequired)
            {
                Thread.Sleep(200);
            }
            // Invoke blocks until AddPortToList has run on the UI thread, because PortFoundHandler
            // points to it.
            this.Invoke(PortFoundHandler, new object[] { portInfo });
        }

        /// <summary>
        /// Puts a hidden "interface not supported" label in the middle of each of the Bluetooth,
        /// LAN, USB and serial tabs. Other code shows a label when its interface is not supported.
        /// </summary>
        private void AddNotSupportLabels()
        {
            BluetoothNotSupportLabel = new Label
            {
                Text = Properties.Resources.NOT_SUPPORT_IF,
                AutoSize = true
            };
            var sizeIFPanel = this.BluetoothTab.Size;
            var sizeIFObject = BluetoothNotSupportLabel.PreferredSize;
            // The label is centred using its preferred size. For a 400x300 tab and a 120x20 label,
            // x = (400-120)/2 = 140 and y = (300-20)/2 = 140. The position is worked out once, so
            // it does not follow later tab resizes.
            int x = (sizeIFPanel.Width - sizeIFObject.Width) / 2;
            int y = (sizeIFPanel.Height - sizeIFObject.Height) / 2;
            BluetoothNotSupportLabel.Location = new Point(x, y);
            BluetoothNotSupportLabel.TextAlign = ContentAlignment.TopLeft;
            // Each label starts hidden.
            BluetoothNotSupportLabel.Visible = false;
            this.BluetoothTab.Controls.Add(BluetoothNotSupportLabel);

            LanNotSupportLabel = new Label
            {
                Text = Properties.Resources.NOT_SUPPORT_IF,
                AutoSize = true
            };
            sizeIFPanel = this.LanTab.Size;
            sizeIFObject = LanNotSupportLabel.PreferredSize;
            x = (sizeIFPanel.Width - sizeIFObject.Width) / 2;
            y = (sizeIFPanel.Height - sizeIFObject.Height) / 2;
            LanNotSupportLabel.Location = new Point(x, y);
            LanNotSupportLabel.TextAlign = ContentAlignment.TopLeft;
            LanNotSupportLabel.Visible = false;
            this.LanTab.Controls.Add(LanNotSupportLabel);

            UsbNotSupportLabel = new Label
            {
                Text = Properties.Resources.NOT_SUPPORT_IF,
                AutoSize = true
            };
            sizeIFPanel = this.UsbTab.Size;
            sizeIFObject = UsbNotSupportLabel.PreferredSize;
            x = (sizeIFPanel.Width - sizeIFObject.Width) / 2;
            y = (sizeIFPanel.Height - sizeIFObject.Height) / 2;
            UsbNotSupportLabel.Location = new Point(x, y);
            UsbNotSupportLabel.TextAlign = ContentAlignment.TopLeft;
            UsbNotSupportLabel.Visible = false;
            this.UsbTab.Controls.Add(UsbNotSupportLabel);

            SerialNotSupportLabel = new Label
            {
                Text = Properties.Resources.NOT_SUPPORT_IF,
                AutoSize = true
            };
            sizeIFPanel = this.SerialTab.Size;
            sizeIFObject = SerialNotSupportLabel.PreferredSize;
            x = (sizeIFPanel.Width - sizeIFObject.Width) / 2;
            y = (sizeIFPanel.Height - sizeIFObject.Height) / 2;
            SerialNotSupportLabel.Location = new Point(x, y);
            SerialNotSupportLabel.TextAlign = ContentAlignment.TopLeft;
            SerialNotSupportLabel.Visible = false;
            this.SerialTab.Controls.Add(SerialNotSupportLabel);
        }

        /// <summary>
        /// Sends a control feature request only when PortType is 3. Other port types succeed
        /// without any call.
        /// </summary>
        private bool ApplyControlFeature()
        {
            int ret = -1;
            try
            {
                if (PortType == 3)
                {
                    ret = ApiControlFeature(128, 0, 0);
                    // Return codes 0 and -100 both count as success. Any other code is shown in
                    // brackets after the port-setting error, and the method returns false.
                    if (ret != 0 && ret != -100)
                    {
                        string error = string.Format(Properties.Resources.ERR_MSG_PORT_SET_FAILED + "\r\n[{0}]", ret);
                        ShowMessage(error, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                        return false;
                    }
                }
                return true;
            }
            catch (Exception)
            {
                // Any exception turns into the generic unknown-error message and a false result.
                string error = string.Format(Properties.Resources.ERR_MSG_UNKNOWN + "\r\n");
                ShowMessage(error, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                return false;
            }
        }

        /// <summary>
        /// Opens the port chosen in the selector, using the given open type. On return, PortType
        /// and SelectedPort describe that entry.
        /// </summary>
        private bool OpenSelectedPort(OpenType openType)
        {
            try
            {
                // An open handle is closed first. PrinterHandle is then forced to 0 even if
                // ApiClose failed.
                if (PrinterHandle != 0)
                {
                    ClosePort();
                    PrinterHandle = 0;
                }
                // Casting SelectedItem throws when nothing is selected, and the catch below
                // reports that as an unknown error.
                SelectedPort = (KeyValuePair<string, int>)ItemSelector.SelectedItem;
                int ret;
                // TrimPortSuffix turns the display key into the name passed to ApiOpen. The
                // entry's int value becomes PortType.
                string portName = TrimPortSuffix(SelectedPort.Key);
                PortType = SelectedPort.Value;
                // Any nonzero result is a failure: the code is shown and ClosePort runs.
                ret = ApiOpen((int)openType, portName);
                if (ret != 0)
                {
                    string error = string.Format(Properties.Resources.ERR_MSG_OPENPRINTER + "\r\n[{0}]", ret);
                    ShowMessage(error, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                    ClosePort();
                    return false;
                }
                return true;
            }
            catch
            {
                string error = string.Format(Properties.Resources.ERR_MSG_UNKNOWN + "\r\n");
                ShowMessage(error, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                return false;
            }
        }

        /// <summary>
        /// Closes the open handle and sets PrinterHandle to 0 only when ApiClose returns 0. After a
        /// failed close, the handle stays nonzero.
        /// </summary>
        private void ClosePort()
        {
            try
            {
                if (PrinterHandle != 0)
                {
                    // When no handle is open, no close call is made.
                    if (ApiClose() == 0)
                        PrinterHandle = 0;
                }
            }
            catch
            {
                string error = string.Format(Properties.Resources.ERR_MSG_UNKNOWN + "\r\n");
                ShowMessage(error, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Reads printer ID, type ID and firmware version in one queued batch. It checks the model
        /// and works out boot or normal mode, and stores the three values only when every step
        /// succeeds.
        /// </summary>
        private bool ReadPrinterInfo()
        {
            try
            {
                string error = "";
                string printerId = "";
                string typeId = "";
                string firmwareVersion = "";
                // Command.GET_PRINTER_ID gives a new array on each read, so one copy is kept and
                // byte 2 picks the query (1, 2, then 65).
                byte[] getPrinterId = Command.GET_PRINTER_ID;
                getPrinterId[2] = 1;
                // The queue holds three requests, each tagged with the CommandId under which its
                // reply is filed.
                QueueCommand(getPrinterId, CommandId.PrinterId);

                getPrinterId[2] = 2;
                QueueCommand(getPrinterId, CommandId.TypeId);

                getPrinterId[2] = 65;
                QueueCommand(getPrinterId, CommandId.FirmwareVersion);

                int ret;
                // When reading fails, the code reports a timeout of -110 right away and otherwise
                // tries a reset first.
                if (!ReadResponse(out ret, 0))
                {
                    if (ret == -110)
                    {
                        error = string.Format(TextLookup.ResourceStrings.GetString(1196), Properties.Resources.ERR_MSG_NORESPONSE, Properties.Resources.ERR_MSG_OFFLINE, ret);
                        ShowMessage(error, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                        return false;
                    }

                    // The reset result is checked the same way: -110 means no response, 0 leads to
                    // a wait for idle, and any other code is a send failure.
                    ret = ApiReset();
                    if (ret == -110)
                    {
                        error = string.Format(TextLookup.ResourceStrings.GetString(1196), Properties.Resources.ERR_MSG_NORESPONSE, Properties.Resources.ERR_MSG_OFFLINE, ret);
                        ShowMessage(error, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                        return false;
                    }

                    if (ret == 0)
                    {
                        // After a successful reset and idle wait, control continues to the parse
                        // below, with no new requests queued.
                        if (!WaitForIdleIsIdOk(30000))
                        {
                            error = string.Format("{0}(\r\n{1}\r\n)", Properties.Resources.ERR_MSG_FAILED_SEND, Properties.Resources.ERR_MSG_OFFLINE);
                            ShowMessage(error, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                            return false;
                        }
                    }
                    else
                    {
                        error = string.Format(TextLookup.ResourceStrings.GetString(1196), Properties.Resources.ERR_MSG_FAILED_SEND, Properties.Resources.ERR_MSG_OFFLINE, ret);
                        ShowMessage(error, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                        return false;
                    }
                }

                // ParseReceivedBuffer fills receivedData, and the three IDs are read from there.
                ParseReceivedBuffer();
                printerId = receivedData.printerID;
                typeId = receivedData.typeID;
                firmwareVersion = receivedData.FWVersion;
                // Convert.ToInt32 throws on text that is not a number, which ends up in the
                // unknown-error catch. A failed model match shows both IDs.
                if (!TrySelectModel(Convert.ToInt32(printerId), Convert.ToInt32(typeId)))
                {
                    error = string.Format(TextLookup.ResourceStrings.GetString(1280), Properties.Resources.ERR_MSG_MODELID, printerId, typeId);
                    ShowMessage(error, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                    return false;
                }

                /* check boot program mode */
                if (PrinterModel == Catalog.EntrySlot.Unknown && PortType == 1)
                {
                    // Only an Unknown model is checked for boot mode, and the way it is checked
                    // depends on PortType.
                    List<byte> byteList = new List<byte>();

                    // On PortType 1, a LAN setting command and query 66 are sent together, and the
                    // reply is read in mode 2.
                    byteList.AddRange(BuildLanInfoCommand(Command.PARAM_DEFAULT, Command.FW_SETTING_NUM_WL_RECEIVETIMEOUT, new byte[0]));

                    // The same getPrinterId array is reused, so setting byte 2 to 66 turns it into
                    // the mode query.
                    getPrinterId[2] = 66;
                    byteList.AddRange(getPrinterId);

                    QueueCommand(byteList.ToArray(), CommandId.Response);
                    if (ReadResponse(out ret, 2))
                    {
                        ParseReceivedBuffer();
                        // Only a reply equal to resource string 1360 marks boot mode. Any other
                        // reply, or a failed read, leaves the model Unknown on this port type.
                        if (LastResponse == TextLookup.ResourceStrings.GetString(1360))
                        {
                            PrinterModel = Catalog.EntrySlot.BootMode;
                        }
                    }
                }
                /* check boot program mode */
                else if (PrinterModel == Catalog.EntrySlot.Unknown && PortType == 0)
                {
                    // On PortType 0, an Unknown model is treated as normal mode without asking the
                    // printer.
                    PrinterModel = Catalog.EntrySlot.NormalMode;
                }
                /* check boot program mode */
                else if (PrinterModel == Catalog.EntrySlot.Unknown && PortType == 2)
                {

                    List<byte> byteList = new List<byte>();
                    // On PortType 2, a Bluetooth setting request comes before the mode query.
                    byteList.AddRange(BuildBluetoothInfoCommand(Command.PARAM_GET, Command.FW_SETTING_NUM_BT_IOSAUTO, new byte[0]));

                    getPrinterId[2] = 66;
                    byteList.AddRange(getPrinterId);

                    QueueCommand(byteList.ToArray(), CommandId.Response);
                    if (ReadResponse(out ret, 2))
                    {
                        ParseReceivedBuffer();
                        // Unlike PortType 1, any other reply here sets normal mode. A failed read
                        // still leaves the model Unknown.
                        if (LastResponse == TextLookup.ResourceStrings.GetString(1360))
                        {
                            PrinterModel = Catalog.EntrySlot.BootMode;
                        }
                        else
                            PrinterModel = Catalog.EntrySlot.NormalMode;
                    }
                }

                // The IDs and version are stored only at this point, so an early return keeps the
                // values from before.
                PrinterId = printerId;
                PrinterTypeId = typeId;
                CurrentVersion = firmwareVersion;
                return true;
            }
            catch
            {
                string error = string.Format(Properties.Resources.ERR_MSG_UNKNOWN + "\r\n");
                ShowMessage(error, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                return false;
            }
        }

        /// <summary>
        /// Looks up the Caption of the Plug and Play entity whose DeviceID matches the argument,
        /// through WMI. If nothing matches it returns the ID itself, and on any exception it
        /// returns "".
        /// </summary>
        private string QueryWmiProperty(string device_d)
        {
            const string CAPTION = "Caption";
            string description = "";

            ManagementObjectCollection collection = null;
            ManagementObjectSearcher search = null;

            try
            {
                // The ID is placed into the WQL text as it is, between single quotes.
                search = new ManagementObjectSearcher(string.Format("SELECT * From Win32_PnPEntity WHERE DeviceID='{0}'", device_d));
                collection = search.Get();

                // With no match, the loop below does not run, so the ID is what gets returned.
                if (collection.Count == 0)
                {
                    description = device_d;
                }

                // Only the first match is used. A null Caption throws on ToString, and the catch
                // turns that into "".
                foreach (var obj in collection)
                {
                    description = obj[CAPTION].ToString();
                    break;
                }
            }
            catch
            {
                description = "";
            }
            finally
            {
                // The collection and searcher are disposed whether or not the query threw.
                if (collection != null)
                {
                    collection.Dispose();
                }
                if (search != null)
                {
                    search.Dispose();
                }
            }
            return description;
        }

        /// <summary>
        /// Requests device info, LAN settings, serial number and serial settings in that order. It
        /// stops at the first failure, so later requests are not sent.
        /// </summary>
        private bool RequestAllSettings()
        {
            if (!RequestDeviceInfo()) return false;
            if (!RequestLanSettings()) return false;
            if (!RequestPrinterSerialNumber()) return false;
            if (!RequestSerialSettings()) return false;

            return true;
        }

        /// <summary>
        /// Loads the form for one interface mode, enables the controls and picks the tab for the
        /// current PortType. An unrecognised mode disables the controls instead.
        /// </summary>
        private void ApplyInterfaceMode(InterfaceMode strMenuSubjectsID)
        {
            SetTitleSuffix(DeviceInfo.defDeviceName);

            // Bluetooth mode keeps the secret labels and passkey text. Every other mode clears
            // them and applies that mode's field limits before loading.
            if (strMenuSubjectsID != InterfaceMode.MENU_BT)
            {
                ClearSecretLabels(true);
                passkeyTextBox.Text = "";
                ApplyFieldLimits(strMenuSubjectsID);
            }

            switch (strMenuSubjectsID)
            {
                // The DLL and driver modes load the general settings, the received settings, the
                // serial number and the serial port settings.
                case InterfaceMode.MENU_DLL:
                case InterfaceMode.MENU_DRIVER:
                    LoadSettingsToForm();
                    ApplyReceivedSettings();
                    LoadSerialNumberUi();
                    LoadSerialPortSettings();
                    break;
                // LAN mode fills the Bluetooth, LAN, USB and serial sections together.
                case InterfaceMode.MENU_LAN:
                    LoadBluetoothSettingsToForm();
                    LoadLanSettingsToForm();
                    LoadUsbSettingsToForm();
                    LoadSerialSettingsToForm();
                    break;
                // Bluetooth mode only puts in the default pin code when that item is enabled.
                // Otherwise the passkey keeps its current text.
                case InterfaceMode.MENU_BT:
                    if (DeviceInfo.btInfo.pinCode.itemEnabled)
                    {
                        passkeyTextBox.Text = DeviceInfo.btInfo.pinCode.defaultVal;
                    }
                    break;
                default:
                    // This returns early, so the panels are not updated and the tab does not
                    // change.
                    EnableControls(false);
                    return;
            }

            // The connection panels are refreshed only for the recognised modes above, before the
            // controls are enabled.
            UpdateConnectionPanels();

            EnableControls(true);

            // In modes other than Bluetooth, PortType is looked up in CategoryNames to find a tab
            // title. With no entry, the selected tab stays as it was.
            string menuNum;
            //set Tab.
            if (strMenuSubjectsID != InterfaceMode.MENU_BT && Catalog.CategoryNames.TryGetValue(PortType, out menuNum))
                InterfaceTabControl.SelectedIndex = GetTabIndexByTitle(menuNum);

        }

    }
}
