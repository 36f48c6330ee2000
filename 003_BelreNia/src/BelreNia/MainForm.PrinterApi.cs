/*
 * Builds printer command byte lists for interface settings, converts integers to and from arrays
 * of 4-bit digits, shows or hides the panel for each interface, checks that required combo boxes
 * have a selection, and wraps native printer calls so that any exception becomes -430. ApiOpen
 * stores a session number in PrinterHandle. ApiClose, ApiGetStatus, WaitForIdle, ApiControlFeature
 * and ApiReset all pass that stored value, so a successful ApiOpen has to come first. DeviceInfo
 * and PortType drive panel visibility, validation and connection names. ReadSettings,
 * ReadSettingsFrom and WriteSettings confirm with the user, run ExecutePrinterCommand, and then
 * refresh receivedData and the modified state. TrySelectModel picks PrinterModel from a catalog
 * key, and CreatePrinterInfo turns a catalog slot into a settings object.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;

namespace BelreNia
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Create Bluetooth new setting command.
        /// </summary>
        /// <param name="btAddress">The blue tooth no.</param>
        /// <returns>List of new setting command.</returns>
        private List<byte> CreateBluetoothNewSettingCommand(int btAddress)
        {
            // The result is the printer-ID query with byte 2 set to 1, which is the value
            // WaitForIdleIsIdOk pairs with CommandId.PrinterId. It is followed by the
            // function-settings query and then a single address byte.
            List<byte> command = new List<byte>();

            // GET_PRINTER_ID needs at least three bytes, because index 2 is written before the
            // bytes are copied into the list.
            byte[] getPrinterId = Command.GET_PRINTER_ID;
            getPrinterId[2] = 1;
            command.AddRange(getPrinterId);
            command.AddRange(Command_SLP.GET_FUNCTION_SETTINGS);
            // Only the low 8 bits of btAddress survive the cast, so 260 is sent as 4 and -1 as
            // 255.
            command.Add((byte)btAddress);

            return command;
        }

        /// <summary>
        /// Create Bluetooth setting command.
        /// </summary>
        /// <param name="setting">The blue setting.</param>
        /// <returns>List of setting command.</returns>
        private List<byte> BuildBluetoothSettingsCommand(byte[] setting)
        {
            List<byte> command = new List<byte>();

            // The output is the change-Bluetooth prefix followed by setting as is. Unlike
            // BuildBluetoothInfoCommand, no length byte is added here. A null setting makes
            // AddRange throw.
            command.AddRange(Command_SLP.CHANGE_BLUETOOTH_FUNCTION_SETTINGS);
            command.AddRange(setting);

            return command;
        }

        /// <summary>
        /// Create Serial setting command.
        /// </summary>
        /// <param name="setting">The blue serial.</param>
        /// <returns>List of setting command.</returns>
        private List<byte> BuildSerialSettingsCommand(byte[] setting)
        {
            List<byte> command = new List<byte>();

            // This has the same shape as the Bluetooth version but uses the serial prefix. The
            // setting bytes are appended unchanged and no length byte is added.
            command.AddRange(Command_SLP.CHANGE_SERIAL_FUNCTION_SETTINGS);
            command.AddRange(setting);

            return command;
        }

        /// <summary>
        /// Create Bluetooth information command.
        /// </summary>
        /// <param name="btAddress">The blue tooth no.</param>
        /// <param name="setting">The blue tooth setting.</param>
        /// <returns>List of information command.</returns>
        private List<byte> BuildBluetoothInfoCommand(int btAddress, byte[] setting)
        {
            List<byte> command = new List<byte>();

            command.AddRange(Command_SLP.SLP_BLUETOOTH_INFO);
            // The length byte counts the address byte plus the setting bytes, so a 6-byte setting
            // gives 7. It is a single byte, so a setting of 255 bytes wraps to 0.
            command.Add((byte)(setting.Length + 1));
            command.Add((byte)btAddress);
            command.AddRange(setting);

            return command;
        }

        /// <summary>
        /// Converts to binary.
        /// </summary>
        /// <param name="src">The source binary(Int32 type).</param>
        /// <param name="dstArr">The destination byte array.</param>
        private void WriteNibbles(int src, ref byte[] dstArr)
        {
            // Fills dstArr from its last element backwards with one 4-bit digit per element, so
            // index 0 holds the most significant digit. With src 0x1A3 and a 4-element array the
            // result is {0, 1, 10, 3}. Digits beyond 4 × Length bits are dropped, and an empty
            // array is left as it is.
            for (int i = dstArr.Length - 1; i >= 0; --i)
            {
                dstArr[i] = (byte)(src & 0xF);
                // Shifting a negative src keeps the sign bit, so -1 fills every element with 15.
                src >>= 4;
            }
        }

        /// <summary>
        /// Converts to int32 bytes.
        /// </summary>
        /// <param name="val32">The val32.</param>
        /// <returns>The int32 value.</returns>
        private int NibblesToInt(byte[] val32)
        {
            // Rebuilds an int from 4-bit digits, most significant first, which is the reverse of
            // WriteNibbles. An empty array gives 0.
            int result = 0;
            int tmp = 1;

            // tmp becomes 16 to the power (Length - 1), the weight of the first digit. A 4-element
            // array starts at 4096.
            for (int i = 1; i < val32.Length; ++i)
            {
                tmp <<= 4;
            }

            for (int i = 0; i < val32.Length; ++i)
            {
                // Traced with {0, 1, 10, 3}: 0·4096 + 1·256 + 10·16 + 3·1 = 419, which is 0x1A3.
                // Elements are not masked, so a value above 15 spills into the next digit's place.
                result += ((int)val32[i] * tmp);
                tmp >>= 4;
            }

            return result;
        }

        /// <summary>
        /// Sets the otherconnection object visible/invisible
        /// </summary>
        private void UpdateConnectionPanels()
        {
            // All four interfaces follow one pattern. If the interface is unsupported, its panel
            // is hidden and its not-supported label shown. If it is supported, the panel shows
            // when hasOtherConnection is set or PortType equals the interface's number (0
            // Bluetooth, 1 LAN, 2 USB, 3 serial); otherwise the panel is hidden and the label
            // shown.
            if (!DeviceInfo.btInfo.IFSupported)
            {
                this.btPanel.Visible = false;
                this.BluetoothNotSupportLabel.Visible = true;
            }
            else
            {
                // The second half of the test is reached only when hasOtherConnection is false, so
                // it reduces to the PortType check. For example, with hasOtherConnection false and
                // PortType 2, the USB panel is the only supported panel left visible.
                if ((DeviceInfo.hasOtherConnection) || (!DeviceInfo.hasOtherConnection && this.PortType == 0))
                {
                    // When a panel is shown, its not-supported label keeps whatever visibility it
                    // had. This method only ever sets labels to visible.
                    this.btPanel.Visible = true;
                }
                else
                {
                    this.btPanel.Visible = false;
                    this.BluetoothNotSupportLabel.Visible = true;
                }
            }

            if (!DeviceInfo.lanInfo.IFSupported)
            {
                this.lanPanel.Visible = false;
                this.LanNotSupportLabel.Visible = true;
            }
            else
            {
                if ((DeviceInfo.hasOtherConnection) || (!DeviceInfo.hasOtherConnection && this.PortType == 1))
                {
                    this.lanPanel.Visible = true;
                }
                else
                {
                    this.lanPanel.Visible = false;
                    this.LanNotSupportLabel.Visible = true;
                }
            }

            if (!DeviceInfo.usbInfo.IFSupported)
            {
                this.usbPanel.Visible = false;
                this.UsbNotSupportLabel.Visible = true;
            }
            else
            {
                if ((DeviceInfo.hasOtherConnection) || (!DeviceInfo.hasOtherConnection && this.PortType == 2))
                {
                    this.usbPanel.Visible = true;
                }
                else
                {
                    this.usbPanel.Visible = false;
                    this.UsbNotSupportLabel.Visible = true;
                }
            }

            if (!DeviceInfo.serialInfo.IFSupported)
            {
                this.serialPanel.Visible = false;
                this.SerialNotSupportLabel.Visible = true;
            }
            else
            {
                if ((DeviceInfo.hasOtherConnection) || (!DeviceInfo.hasOtherConnection && this.PortType == 3))
                {
                    this.serialPanel.Visible = true;
                }
                else
                {
                    this.serialPanel.Visible = false;
                    this.SerialNotSupportLabel.Visible = true;
                }
            }
        }

        /// <summary>
        /// Resolves the tab page index of the control.
        /// </summary>
        /// <param name="control">Control.</param>
        /// <returns>The index of the tap page.</returns>
        private int GetTabIndexOfTextBox(TextBox control)
        {
            // Contains finds the control at any depth inside the page, not only among direct
            // children. A text box inside a group box on a page is therefore found.
            for (int i = 0; i < this.InterfaceTabControl.TabCount; ++i)
            {
                if (this.InterfaceTabControl.TabPages[i].Contains(control))
                {
                    return i;
                }
            }

            // A control on no page gives 0, the same as a control on the first page, so callers
            // cannot tell these apart.
            return 0;
        }

        /// <summary>
        /// Resolves the tab page index of the control
        /// </summary>
        /// <param name="control">Control.</param>
        /// <returns>The index of the tap page.</returns>
        private int GetTabIndexOfComboBox(ComboBox control)
        {
            // This is the same search as GetTabIndexOfTextBox, typed for combo boxes. Here too, 0
            // also stands for not found.
            for (int i = 0; i < this.InterfaceTabControl.TabCount; ++i)
            {
                if (this.InterfaceTabControl.TabPages[i].Contains(control))
                {
                    return i;
                }
            }

            return 0;
        }
        /// <summary>
        /// Resolves the tab page index of the tab page title
        /// </summary>
        /// <param name="control">Tab page title.</param>
        /// <returns>The index of the tap page.</returns>
        private int GetTabIndexByTitle(string control)
        {
            // The title must equal the page Text exactly, including case. If several pages share a
            // title the first one wins, and no match gives 0.
            for (int i = 0; i < this.InterfaceTabControl.TabCount; ++i)
            {
                if (this.InterfaceTabControl.TabPages[i].Text == control)
                {
                    return i;
                }
            }

            return 0;
        }


        /// <summary>
        /// Open API Printer Function
        /// </summary>
        /// <param name="Opentype">open type</param>
        /// <param name="portName">port name(COM1 etc)</param>
        /// <returns> 0 : OK
        ///           -430 : Resource unavailable
        ///           SessID1-8 : number of session IDs already opened </returns>
        public int ApiOpen(int Opentype, string portName)
        {
            try
            {
                int returnCode = OpenMonPrinterW(Opentype, portName);
                // A result from 1 to 8 is taken as a session number: it is stored in PrinterHandle
                // and reported as 0. Any other value, such as a negative error code, is returned
                // unchanged and PrinterHandle keeps its previous value.
                if (0 < returnCode && returnCode <= 8)
                {
                    // set mondev_id(as session id)
                    this.PrinterHandle = (uint)returnCode;
                    returnCode = 0;
                }
                return returnCode;
            }
            catch
            {
                // Any exception from the native call is reported as -430, whatever its cause.
                return -430;
            }
        }
        /// <summary>
        /// Close API Printer Function
        /// </summary>
        /// <returns> 0 : OK
        ///           -430 : Resource unavailable </returns>
        public int ApiClose()
        {
            try
            {
                // This uses whatever ApiOpen last stored. PrinterHandle is not reset here, so
                // later calls still pass the closed session number.
                return CloseMonPrinter((int)this.PrinterHandle);
            }
            catch
            {
                return -430;
            }
        }

        /// <summary>
        /// Get API Printer Status
        /// </summary>
        /// <returns> 0 : OK
        ///           -430 : Resource unavailable </returns>
        public int ApiGetStatus()
        {
            uint dwStatus = 0;
            try
            {
                // Only the return code reaches the caller. The status word read into dwStatus is
                // discarded.
                return GetStatus((int)this.PrinterHandle, ref dwStatus);
            }
            catch
            {
                return -430;
            }
        }

        /// <summary>
        /// Wait until ready with checking the printer ID because GetStatus function indicates ready in power-on printing due to SLCS' processing.
        /// </summary>
        /// <param name="timeout">timeout length[ms]</param>
        /// <returns>If respond OK, return true. Or timeout, return false.</returns>
        public bool WaitForIdleIsIdOk(int timeout)
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();
            try
            {
                byte[] getPrinterId = Command.GET_PRINTER_ID;
                // Each pass queues three ID queries from the same array, setting byte 2 to 1, 2
                // and 65 in turn, tagged PrinterId, TypeId and FirmwareVersion. It then reads one
                // response with argument 0. The method returns true on the first pass where
                // ReadResponse succeeds and yields 0.
                while (sw.ElapsedMilliseconds < timeout)
                {
                    // call GetPrinterModelID
                    getPrinterId[2] = 1;
                    QueueCommand(getPrinterId, CommandId.PrinterId);
                    getPrinterId[2] = 2;
                    QueueCommand(getPrinterId, CommandId.TypeId);
                    getPrinterId[2] = 65;
                    QueueCommand(getPrinterId, CommandId.FirmwareVersion);

                    int response;
                    // There is no pause between passes, and the timeout is checked only before
                    // each pass, so a slow ReadResponse can run past it. A timeout of 0 or less
                    // returns false without queuing anything.
                    if (ReadResponse(out response, 0) && (response == 0))
                        return true;
                }
                return false;
            }
            catch
            {
                // Any exception counts as not ready and gives false instead of propagating.
                return false;
            }
            finally
            {
                sw.Stop();
            }
        }

        /// <summary>
        /// Wait until ready.
        /// </summary>
        /// <param name="timeout">timeout length[ms]</param>
        /// <returns>If respond OK, return true. Or timeout, return false.</returns>
        public bool WaitForIdle(int timeout)
        {
            uint dwStatus = 0;
            Stopwatch sw = new Stopwatch();
            sw.Start();
            try
            {
                // Polls about once a second. With a 3000 ms timeout, the status is read near 0,
                // 1000 and 2000 ms, and then the loop ends with false.
                while (sw.ElapsedMilliseconds < timeout)
                {
                    // The return code of GetStatus is not looked at; only dwStatus decides. The
                    // value 0x80000000 keeps the loop waiting, and any other status, including the
                    // initial 0, returns true.
                    GetStatus((int)this.PrinterHandle, ref dwStatus);
                    if (dwStatus != 0x80000000u)
                        return true;

                    // Sleep blocks the calling thread for each second of waiting. If this runs on
                    // the UI thread, the form does not respond meanwhile.
                    System.Threading.Thread.Sleep(1000);
                }
                return false;
            }
            catch
            {
                return false;
            }
            finally
            {
                sw.Stop();
            }
        }

        /// <summary>
        /// API Control Feature
        /// </summary>
        /// <param name="feature">Requested feature</param>
        /// <param name="arg1">Argument 1</param>
        /// <param name="arg2">Argument 2</param>
        /// <returns> 0 : OK
        ///           -430 : Resource unavailable
        ///           -441 : Invalid Control Feature(ego. Full Cut) </returns>
        public int ApiControlFeature(byte feature, int arg1, int arg2)
        {
            try
            {
                // feature, arg1 and arg2 go to the native call unchanged, along with the stored
                // session number. Its return code comes back as is.
                return ControlFeature((int)this.PrinterHandle, feature, arg1, arg2);
            }
            catch
            {
                return -430;
            }
        }
        /// <summary>
        /// API Reset
        /// </summary>
        /// <returns> 0 : OK
        ///           -430 : Resource unavailable </returns>
        public int ApiReset()
        {
            try
            {
                // Resets through the stored session number. As with the other wrappers, an
                // exception turns into -430.
                return Reset((int)this.PrinterHandle);
            }
            catch
            {
                return -430;
            }
        }


        /// <summary>
        /// API check selected bluetooth setting value
        /// </summary>
        /// <param name="target">The tget ComboBox</param>
        /// <param name="item">The oroup item name</param>
        /// <returns>true is OK</returns>
        private bool CheckBluetoothComboBoxNoneSelected(out ComboBox target, out string item)
        {
            // Checks combo boxes across Bluetooth, LAN and serial in a fixed order: security mode,
            // association model, profile mode, inquiry response, iOS auto-connection, save DHCP,
            // baud rate, parity, busy conditions, flow control, printer busy, host busy, break and
            // busy threshold. It stops at the first one that needs a selection but has none, and
            // returns that box with its label text.
            if (DeviceInfo.btInfo.IFSupported)
            {
                if (DeviceInfo.btInfo.securityMode.itemEnabled)
                {
                    // A box counts as unfilled when DataSource is null or SelectedIndex is below
                    // 0; either one alone is enough.
                    if (this.securityModeCombo.DataSource == null || this.securityModeCombo.SelectedIndex < 0)
                    {
                        target = this.securityModeCombo;
                        item = this.securityModeLabel.Text;

                        return false;
                    }
                }
                if (DeviceInfo.btInfo.associationModel.itemEnabled)
                {
                    if (this.associationModelCombo.DataSource == null || this.associationModelCombo.SelectedIndex < 0)
                    {
                        target = this.associationModelCombo;
                        item = this.associationModelLabel.Text;

                        return false;
                    }
                }
                if (DeviceInfo.btInfo.profileMode.itemEnabled)
                {
                    if (this.profileModeCombo.DataSource == null || this.profileModeCombo.SelectedIndex < 0)
                    {
                        target = this.profileModeCombo;
                        item = this.profileModeLabel.Text;

                        return false;
                    }
                }
                if (DeviceInfo.btInfo.inquiryResponse.itemEnabled)
                {
                    if (this.inquiryResponseCombo.DataSource == null || this.inquiryResponseCombo.SelectedIndex < 0)
                    {
                        target = this.inquiryResponseCombo;
                        item = this.inquiryResponseLabel.Text;

                        return false;
                    }
                }
                if (DeviceInfo.btInfo.iOSAutoConnection.itemEnabled)
                {
                    if (this.iosAutoConnectCombo.DataSource == null || this.iosAutoConnectCombo.SelectedIndex < 0)
                    {
                        target = this.iosAutoConnectCombo;
                        item = this.iosAutoConnectLabel.Text;

                        return false;
                    }
                }
            }

            // The DHCP box is checked only when LAN is supported and the save-DHCP item is
            // enabled.
            if (DeviceInfo.lanInfo.IFSupported && DeviceInfo.lanInfo.saveDHCPinfo.itemEnabled)
            {
                if (this.SaveDhcpComboBox.DataSource == null || this.SaveDhcpComboBox.SelectedIndex < 0)
                {
                    target = this.SaveDhcpComboBox;
                    item = this.saveDhcpLabel.Text;

                    return false;
                }
            }

            if (DeviceInfo.serialInfo.IFSupported)
            {
                // For baud rate and parity, the test reduces to the item being enabled or having
                // at least one entry. A disabled item with a non-empty list therefore still needs
                // a selection.
                if (DeviceInfo.serialInfo.baudRate.itemEnabled ||
                    (!DeviceInfo.serialInfo.baudRate.itemEnabled && DeviceInfo.serialInfo.baudRate.items.Count != 0))
                {
                    if (this.BaudRateComboBox.DataSource == null || this.BaudRateComboBox.SelectedIndex < 0)
                    {
                        target = this.BaudRateComboBox;
                        item = this.baudRateLabel.Text;

                        return false;
                    }
                }
                if (DeviceInfo.serialInfo.parity.itemEnabled ||
                    (!DeviceInfo.serialInfo.parity.itemEnabled && DeviceInfo.serialInfo.parity.items.Count != 0))
                {
                    if (this.ParityComboBox.DataSource == null || this.ParityComboBox.SelectedIndex < 0)
                    {
                        target = this.ParityComboBox;
                        item = this.parityLabel.Text;

                        return false;
                    }
                }
                if (DeviceInfo.serialInfo.busyConditions.itemEnabled)
                {
                    if (this.BusyConditionsComboBox.DataSource == null || this.BusyConditionsComboBox.SelectedIndex < 0)
                    {
                        target = this.BusyConditionsComboBox;
                        item = this.busyConditionsLabel.Text;

                        return false;
                    }
                }
                if (DeviceInfo.serialInfo.flowControl.itemEnabled)
                {
                    if (this.FlowControlComboBox.DataSource == null || this.FlowControlComboBox.SelectedIndex < 0)
                    {
                        target = this.FlowControlComboBox;
                        item = this.flowControlLabel.Text;

                        return false;
                    }
                }
                if (DeviceInfo.serialInfo.printerBusy.itemEnabled)
                {
                    if (this.PrinterBusyComboBox.DataSource == null || this.PrinterBusyComboBox.SelectedIndex < 0)
                    {
                        target = this.PrinterBusyComboBox;
                        item = this.printerBusyLabel.Text;

                        return false;
                    }
                }
                if (DeviceInfo.serialInfo.hostBusy.itemEnabled)
                {
                    if (this.HostBusyComboBox.DataSource == null || this.HostBusyComboBox.SelectedIndex < 0)
                    {
                        target = this.HostBusyComboBox;
                        item = this.hostBusyLabel.Text;

                        return false;
                    }
                }
                if (DeviceInfo.serialInfo.Break.itemEnabled)
                {
                    if (this.BreakComboBox.DataSource == null || this.BreakComboBox.SelectedIndex < 0)
                    {
                        target = this.BreakComboBox;
                        item = this.breakLabel.Text;

                        return false;
                    }
                }
                if (DeviceInfo.serialInfo.busyThreshold.itemEnabled)
                {
                    if (this.BusyThresholdComboBox.DataSource == null || this.BusyThresholdComboBox.SelectedIndex < 0)
                    {
                        target = this.BusyThresholdComboBox;
                        item = this.busyThresholdLabel.Text;

                        return false;
                    }
                }
            }

            // This is reached only when no checked box is unfilled. The out values become null and
            // an empty string, and the method returns true.
            target = null;
            item = "";

            return true;
        }

        /// <summary>
        /// Sets the status in title bar.
        /// </summary>
        /// <param name="status">The status.</param>
        private void SetTitleSuffix(string status)
        {
            string statusText = "";

            // An empty status leaves only the base title. Any other status is added in
            // parentheses.
            if (status != "")
            {
                // For example, status "Reading" gives baseTitle followed by " - (Reading)". A null
                // status is not equal to "", so it produces " - ()".
                statusText = " - (" + status + ")";
            }

            this.Text = this.baseTitle + statusText;
        }

        /// <summary>
        /// Gets the connection name text.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>The connection name.</returns>
        private string GetConnectionName(int index)
        {
            // Maps 0 to 3 to speed strings in this fixed order, which is not ascending: 1 is
            // 115200 and 2 is 38400. Any other index, including negative ones, gives an empty
            // string.
            switch (index)
            {
                case 0:
                    return "19200 bps";
                case 1:
                    return "115200 bps";
                case 2:
                    return "38400 bps";
                case 3:
                    return "57600 bps";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Gets the connection names.
        /// </summary> 
        /// <returns>Connection names.</returns>
        private string GetConnectionNames()
        {
            string address;
            string result = "";

            // With several connections, the names of every id in availableConnections that
            // CategoryNames knows are joined with commas and no spaces. Ids without a name are
            // skipped. Otherwise only PortType is looked up.
            if (DeviceInfo.hasOtherConnection)
            {
                int cnt = 0;
                foreach (int item in DeviceInfo.availableConnections)
                {
                    if (DeviceApi.LabelCatalog.CategoryNames.TryGetValue(item, out address))
                    {
                        // cnt counts the names already added, so a comma goes only between names.
                        // If ids 0 and 3 are both found, the result is their two names with one
                        // comma between them, and a skipped id leaves no empty slot.
                        if (cnt > 0)
                        {
                            result += ",";
                        }
                        result += address;

                        ++cnt;
                    }
                }
            }
            else
            {
                // An unknown PortType leaves the result empty.
                if (DeviceApi.LabelCatalog.CategoryNames.TryGetValue(this.PortType, out address))
                {
                    result = address;
                }
            }

            return result;
        }

        /// <summary>
        /// Printer settings factory method
        /// </summary>
        /// <param name="printerId">printer id</param>
        /// <returns>BaseInfo obejct</returns>
        private BaseInfo CreatePrinterInfo(DeviceApi.LabelCatalog.EntrySlot printerId)
        {
            BaseInfo info;

            // Each known slot gets a newly constructed object on every call.
            switch (printerId)
            {
                case DeviceApi.LabelCatalog.EntrySlot.Default:
                    info = new PosCommSettings.DefaultPrinterInfo();
                    break;
                case DeviceApi.LabelCatalog.EntrySlot.Mpb30_BT:
                    info = new Mpb30_BT();
                    break;
                case DeviceApi.LabelCatalog.EntrySlot.Mpb30_WL:
                    info = new Mpb30_WL();
                    break;
                case DeviceApi.LabelCatalog.EntrySlot.Mpb30C_BT:
                    info = new DeviceProfiles.FullInterfaceDeviceInfo();
                    break;
                case DeviceApi.LabelCatalog.EntrySlot.Mpb30C_WL:
                    info = new LegacyDeviceProfiles.LegacyFullInterfaceDeviceInfo();
                    break;
                case DeviceApi.LabelCatalog.EntrySlot.Mpb30L_BT:
                    info = new Mpb30L_BT();
                    break;
                case DeviceApi.LabelCatalog.EntrySlot.Mpb30L_WL:
                    info = new Mpb30L_WL();
                    break;
                case DeviceApi.LabelCatalog.EntrySlot.Mpb21L_BT:
                    info = new Mpb21L_BT();
                    break;
                case DeviceApi.LabelCatalog.EntrySlot.Mpb21L_WL:
                    info = new Mpb21L_WL();
                    break;
                case DeviceApi.LabelCatalog.EntrySlot.Mpb20:
                    info = new DefaultPrinterInfo();
                    break;
                case DeviceApi.LabelCatalog.EntrySlot.Mpa40_BT:
                    info = new Mpa40_BT();
                    break;
                case DeviceApi.LabelCatalog.EntrySlot.Mpa40_WL:
                    info = new Mpa40_WL();
                    break;
                case DeviceApi.LabelCatalog.EntrySlot.Slp720Rt:
                    info = new Slp720Rt();
                    break;
                case DeviceApi.LabelCatalog.EntrySlot.Slp720Rt_L:
                    info = new Slp720Rt_L();
                    break;
                case DeviceApi.LabelCatalog.EntrySlot.Slp720Rt_BT:
                    info = new Slp720Rt_BT();
                    break;
                case DeviceApi.LabelCatalog.EntrySlot.Mpb20t:
                    info = new PrinterConnectionSettings.InterfaceDefaults();
                    break;
                // Slots not listed here return null, so callers must check the result before using
                // it.
                default:
                    return null;
            }

            return info;
        }
        /// <summary>
        /// Cleanups the bluetooth address
        /// </summary>
        /// <param name="combobox">The combobox text</param>
        /// <returns >The bluetooth address</returns>
        private string TrimPortSuffix(string combobox)
        {
            // Keeps the text before the first separator. If it is wrapped in parentheses, both are
            // removed.
            string result = combobox.Split(separators)[0];
            // If the text has no separator, the whole text is kept. For example, "(x)" gives "x",
            // while "(x" stays as is because both ends must be present.
            if (result.StartsWith("(") && result.EndsWith(")"))
            {
                result = result.Substring(1, result.Length - 2);
            }

            return result;
        }

        /// <summary>
        /// Bluetooth PIN key filit
        /// </summary>
        /// <param name="key">key char</param>
        /// <returns>true is allowed</returns>
        private bool IsValidNameChar(char key)
        {
            // Backspace is always accepted so that characters can be deleted. Any other character
            // must be contained in OKchar_BTName_PIN.
            if (!DeviceInfo.OKchar_BTName_PIN.Contains(key.ToString()) && key != '\b')
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Selects the model state for the specified key.
        /// </summary>
        /// <param name="key">The key binary.</param>
        /// <param name="profile">The profile binary.</param>
        /// <returns>Return code.</returns>
        private bool TrySelectModel(int key, int profile)
        {
            bool result = false;

            // The key is formatted as its 32-bit two's complement in hex, so a negative key such
            // as -1 is compared with "ffffffff".
            foreach (DeviceApi.LabelCatalog.LabelEntry cmd in DeviceApi.LabelCatalog.Entries)
            {
                // Entries are matched on the key in lowercase hex without padding, such as 0x1A
                // giving "1a". Bit 0x40 of profile selects between EndB and NotEndB entries, and
                // entries of any other kind match either. The first match wins, and PrinterModel
                // stays unchanged when nothing matches.
                if (cmd.Text == key.ToString("x"))
                {
                    if (cmd.Kind == DeviceApi.LabelCatalog.EntryKind.EndB)
                    {
                        // For example, profile 0x41 has bit 0x40 set, so an EndB entry can match,
                        // while a NotEndB entry with the same text is passed over.
                        if ((profile & 0x40) == 0)
                        {
                            // model is not endo_b, but command is for endo_b
                            continue;
                        }
                    }
                    else if (cmd.Kind == DeviceApi.LabelCatalog.EntryKind.NotEndB)
                    {
                        if ((profile & 0x40) != 0)
                        {
                            // model is endo_b, but command is for not endo_b
                            continue;
                        }
                    }

                    this.PrinterModel = cmd.Slot;
                    result = true;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Clears the serial and key labels.
        /// </summary>
        /// <param name="hasNoPrinterId">if set to <c>true</c> the labels are cleared.</param>
        private void ClearSecretLabels(bool hasNoPrinterId)
        {
            // When the flag is false, nothing changes and both labels keep their text.
            if (hasNoPrinterId)
            {
                currentSerialLabel.Text = "";
                printerSerialNumberLabel.Text = "";
            }
        }

        /// <summary>
        /// Gets the printer id.
        /// </summary>
        /// <param name="revdData">The revd data.</param>
        /// <param name="cmdName">Name of the command.</param>
        /// <returns>The printer id.</returns>
        private string DecodeResponse(byte[] revdData, byte cmdName)
        {
            string orgPrinterId;
            // check reseved data
            switch (cmdName)
            {
                // Code 2 reads the bytes as ASCII. Each byte above 0x7F becomes '?', and every
                // byte, including trailing zeros, becomes a character.
                case 2:
                    // ASCII
                    orgPrinterId = System.Text.Encoding.GetEncoding("ASCII").GetString(revdData);
                    break;

                // Code 14 formats the value from ReadPackedValue as lowercase hex without padding,
                // which is the same form TrySelectModel compares catalog keys against.
                case 14:
                    orgPrinterId = this.ReadPackedValue(revdData).ToString("x");
                    break;

                // Any other code gives an empty string.
                default:
                    orgPrinterId = "";
                    break;
            }
            // After this check the result is never null.
            if (orgPrinterId == null)
            {
                orgPrinterId = "";
            }

            return orgPrinterId;
        }

        /// <summary>
        /// Dowload the values
        /// </summary>
        private void ReadSettings()
        {
            try
            {
                DialogResult dr;
                // The user is asked only when there are unsaved changes, and No returns before
                // anything is touched. With no changes, the read starts immediately.
                if (this.IsSettingsModified())
                {
                    string message = string.Format(BelreNia.Properties.Resources.WARN_MSG_READCONTINUE);
                    dr = this.ShowMessage(message, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                    if (dr == DialogResult.No)
                    {
                        return;
                    }
                }

                Cursor.Current = Cursors.WaitCursor;
                // A new ReceivedData replaces the old one before the read, and the controls stay
                // disabled while it runs.
                this.receivedData = new ReceivedData();
                EnableControls(false);
                // If the read fails, the settings and the modified state are reset, controls stay
                // disabled, the title suffix is cleared and DeviceInfo becomes null. Methods here
                // that read DeviceInfo members would throw until it is set again.
                if (!ExecutePrinterCommand(ExecuteMode.Read))
                {
                    this.receivedData.InitSettings();
                    ResetModifiedState();

                    EnableControls(false);

                    this.SetTitleSuffix("");
                    DeviceInfo = null;

                    return;
                }
                this.receivedData.connectType = this.PortType;
                // For connection 1, the device name is looked up through WMI from the port text.
                // Other connections clear it, as in ReadSettingsFrom.
                if (this.PortType == 1)
                {
                    // The cast throws if nothing is selected or the item is not a
                    // KeyValuePair<string, int>, and the catch below then handles it. The key,
                    // trimmed by TrimPortSuffix, is what gets looked up.
                    KeyValuePair<string, int> selectedItem = (KeyValuePair<string, int>)this.ItemSelector.SelectedItem;
                    deviceName = QueryWmiProperty(this.TrimPortSuffix(selectedItem.Key));
                }
                else
                {
                    deviceName = "";
                }
                // The mode is fixed to InterfaceMode.Print here, while ReadSettingsFrom applies a
                // mode chosen by its caller.
                ApplyInterfaceMode(InterfaceMode.Print);

                this.receivedData.InitSettings();
                ResetModifiedState();
                Cursor.Current = Cursors.Default;
            }
            catch (Exception)
            {
                // Any exception shows an unknown-error message followed by a language-settings
                // hint, and leaves the controls disabled.
                string message = string.Format(BelreNia.Properties.Resources.ERR_MSG_UNKNOWN + BelreNia.Properties.Resources.WARN_MSG_CONFIRMLANGUAGESETTINGS);

                this.ShowMessage(message, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);

                EnableControls(false);
            }
        }

        /// <summary>
        /// Read from printer
        /// </summary>
        /// <param name="cmdType">The command type.</param>
        private void ReadSettingsFrom(InterfaceMode cmdType)
        {
            try
            {
                // When AutoDetect is set, the prompt and the DefaultRead command are skipped. The
                // existing receivedData is then used to resolve the device name and apply cmdType.
                if (!this.AutoDetect)
                {
                    // Unlike ReadSettings, this prompt appears on every read without auto-detect.
                    // The discard-changes text is added only when settings are modified.
                    string message = string.Format(
                        BelreNia.Properties.Resources.WARN_MSG_DEFAULTCONTINUE_FROM_PRINTER +
                        BelreNia.Properties.Resources.WARN_MSG_READCONTINUE_FROM_PRINTER +
                        BelreNia.Properties.Resources.ERR_MSG_OFFLINE);

                    if (this.IsSettingsModified())
                    {
                        message += string.Format(BelreNia.Properties.Resources.WARN_MSG_DISCARD_CHANGE);
                    }

                    DialogResult dr = this.ShowMessage(message, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                    if (dr == DialogResult.No)
                    {
                        return;
                    }

                    Cursor.Current = Cursors.WaitCursor;

                    this.receivedData = new ReceivedData();

                    EnableControls(false);

                    // A failure here is handled as in ReadSettings: settings and modified state
                    // are reset, controls stay disabled, the title suffix is cleared and
                    // DeviceInfo is set to null.
                    if (!ExecutePrinterCommand(ExecuteMode.DefaultRead))
                    {
                        this.receivedData.InitSettings();
                        ResetModifiedState();

                        EnableControls(false);

                        this.SetTitleSuffix("");
                        DeviceInfo = null;

                        return;
                    }

                    this.receivedData.connectType = this.PortType;
                }
                if (this.PortType == 1)
                {
                    KeyValuePair<string, int> selectedItem = (KeyValuePair<string, int>)this.ItemSelector.SelectedItem;
                    deviceName = QueryWmiProperty(this.TrimPortSuffix(selectedItem.Key));
                }
                else
                {
                    deviceName = "";
                }

                // The caller chooses the mode here, whereas ReadSettings always uses
                // InterfaceMode.Print.
                ApplyInterfaceMode(cmdType);

                this.receivedData.InitSettings();
                ResetModifiedState();
                Cursor.Current = Cursors.Default;
            }
            catch (Exception)
            {
                string message = string.Format(BelreNia.Properties.Resources.ERR_MSG_UNKNOWN + BelreNia.Properties.Resources.WARN_MSG_CONFIRMLANGUAGESETTINGS);

                this.ShowMessage(message, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);

                EnableControls(false);
            }
        }

        /// <summary>
        /// Write to printer
        /// </summary>
        private void WriteSettings()
        {
            try
            {
                string message = "";

                // CheckAll(true, true) must pass before the user is even asked. When it fails,
                // nothing is written.
                if (!this.CheckAll(true, true))
                {
                    return;
                }

                message += BelreNia.Properties.Resources.WARN_MSG_APPLYCONTINUE;
                message += BelreNia.Properties.Resources.WARN_MSG_APPLYCONTINUE_RESET;
                // The warning grows with the visible panels. The serial note is added when the
                // serial panel shows, and the USB note when the USB panel shows and
                // currentSerialRadio is not checked.
                if (serialPanel.Visible)
                {
                    message += BelreNia.Properties.Resources.WARN_MSG_APPLYCONTINUE_SERIAL;
                }

                if (usbPanel.Visible && currentSerialRadio.Checked != true)
                {
                    message += BelreNia.Properties.Resources.WARN_MSG_APPLYCONTINUE_ISERIAL;
                }

                DialogResult dr = this.ShowMessage(message, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                if (dr == DialogResult.No)
                {
                    return;
                }

                Cursor.Current = Cursors.WaitCursor;

                // On failure only receivedData is re-initialised. The modified state, AutoDetect
                // and the dip labels are left as they were.
                if (!ExecutePrinterCommand(ExecuteMode.Write))
                {
                    this.receivedData.InitSettings();
                    return;
                }
                ResetModifiedState();
                // Clearing AutoDetect means a later ReadSettingsFrom asks the user and runs
                // DefaultRead again. The two dip labels are cleared at the same time.
                this.AutoDetect = false;
                this.dipBaudrateLabel.Text = "";
                this.dipParityLabel.Text = "";

                message = BelreNia.Properties.Resources.ERR_MSG_WRITESUCCESS;
                this.ShowMessage(message, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);

                Cursor.Current = Cursors.Default;
            }
            catch (Exception)
            {
                // Errors here show a hint to confirm the settings, instead of the language hint
                // used by the read paths.
                string message = string.Format(BelreNia.Properties.Resources.ERR_MSG_UNKNOWN + BelreNia.Properties.Resources.WARN_MSG_CONFIRMSETTINGS);

                this.ShowMessage(message, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);

                EnableControls(false);
            }
        }

    }
}
