using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BelreNia.Properties;

namespace BelreNia
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Enables or disables the settings tabs and the apply button, which act on a read
        /// printer.
        /// </summary>
        private void EnableControls(bool enabled)
        {
            InterfaceTabControl.Enabled = enabled;
            applyButton.Enabled = enabled;
        }

        /// <summary>
        /// The check before a write: the text boxes (ValidateSettings), then the Bluetooth and LAN
        /// choices. On the first failure the message names the field, its tab is selected and the
        /// field gets the focus.
        /// </summary>
        private bool CheckAll(bool ChkPinCode, bool ChkWlan)
        {
            TextBox textbox;
            ComboBox combobox;
            string msg;

            if (!ValidateSettings(ChkPinCode, ChkWlan, out textbox, out msg))
            {
                ShowMessage(Resources.ERR_MSG_INVALIDINPUT + msg, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                InterfaceTabControl.SelectedIndex = GetTabIndexOfTextBox(textbox);
                textbox.Focus();
                return false;
            }
            if (!CheckBluetoothComboBoxNoneSelected(out combobox, out msg))
            {
                ShowMessage(Resources.ERR_MSG_INVALIDINPUT + msg, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                InterfaceTabControl.SelectedIndex = GetTabIndexOfComboBox(combobox);
                combobox.Focus();
                return false;
            }
            return true;
        }

        /// <summary>
        /// The serial setting numbers of baud rate, parity, busy conditions, flow control, printer
        /// busy, host busy, break and busy threshold, in the order of the file's serial fields.
        /// </summary>
        private static readonly int[] SerialSettingNumbers = {
            Command.FW_SETTING_NUM_SC_BAUDRATE, Command.FW_SETTING_NUM_SC_PARITY, Command.FW_SETTING_NUM_SC_BUSYCONDITIONS, Command.FW_SETTING_NUM_SC_FLOWCONTROL,
            Command.FW_SETTING_NUM_SC_PRINTERBUSY, Command.FW_SETTING_NUM_SC_HOSTBUSY, Command.FW_SETTING_NUM_SC_BREAK, Command.FW_SETTING_NUM_SC_BUSYTHRESHOLD };

        /// <summary>The printer profile's serial items, in the order of SerialSettingNumbers.</summary>
        private BaseInfo.infoList[] SerialItems()
        {
            BaseInfo.SerialInfo serial = DeviceInfo.serialInfo;
            return new[] { serial.baudRate, serial.parity, serial.busyConditions, serial.flowControl,
                           serial.printerBusy, serial.hostBusy, serial.Break, serial.busyThreshold };
        }

        /// <summary>
        /// The serial step of BuildForCreateFile. SLP printers get one serial function-settings
        /// command whose low three bits are the baud rate, coded as SerialSettingFlags reads it
        /// back; the other families write each enabled choice into its field of the file image.
        /// Legacy files keep their serial flags in LegacyFunction, which the Bluetooth step writes.
        /// </summary>
        private void ApplySerialSettings()
        {
            try
            {
                if (!IsInterfaceAvailable(3) || DeviceInfo.LegacyCommandPrinter)
                {
                    return;
                }

                if (DeviceInfo.SLPCommandPrinter)
                {
                    if (DeviceInfo.serialInfo.baudRate.itemEnabled)
                    {
                        string[] baudRates = { Resources.BAUDRATE_9600, Resources.BAUDRATE_19200, Resources.BAUDRATE_38400, Resources.BAUDRATE_57600, Resources.BAUDRATE_115200 };
                        KeyValuePair<int, string> selected = (KeyValuePair<int, string>)(BaudRateComboBox.SelectedItem);
                        byte flags = (byte)((slpSerialFlags & 0xF8) | (Array.IndexOf(baudRates, selected.Value) + 1));
                        OutgoingBuffer.AddRange(BuildSerialSettingsCommand(new byte[] { flags }));
                    }
                    return;
                }

                BaseInfo.infoList[] items = SerialItems();
                ComboBox[] combos = { BaudRateComboBox, ParityComboBox, BusyConditionsComboBox, FlowControlComboBox,
                                      PrinterBusyComboBox, HostBusyComboBox, BreakComboBox, BusyThresholdComboBox };
                byte[][] fields = { FileCommandData.baudRate, FileCommandData.parity, FileCommandData.busyControl, FileCommandData.flowControl,
                                    FileCommandData.printerBusy, FileCommandData.hostBusy, FileCommandData.Break, FileCommandData.busyThreshold };
                for (int i = 0; i < items.Length; i++)
                {
                    if (items[i].itemEnabled)
                    {
                        KeyValuePair<int, string> selected = (KeyValuePair<int, string>)(combos[i].SelectedItem);
                        BuildSerialInfoCommand(Command.PARAM_SET, SerialSettingNumbers[i], new byte[] { (byte)selected.Key }).CopyTo(fields[i]);
                    }
                }
            }
            catch
            {
                string message = String.Format(Resources.ERR_MSG_UNKNOWN + StrMsg.COM);
                ShowMessage(message, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// The serial step of RequestAllSettings: queues the reads of the current serial settings
        /// whose replies ParseReceivedBuffer handles (the Serial* ids), in the three ways the
        /// Bluetooth step reads its settings. Returns true with nothing queued when serial is not
        /// available.
        /// </summary>
        private bool RequestSerialSettings()
        {
            try
            {
                if (!IsInterfaceAvailable(3))
                {
                    return true;
                }

                if (DeviceInfo.LegacyCommandPrinter)
                {
                    QueueCommand(BuildGetFunctionSettingsCommand().ToArray(), CommandId.SerialApplicationData);
                }
                else if (DeviceInfo.SLPCommandPrinter)
                {
                    QueueCommand(CreateBluetoothNewSettingCommand(Command_SLP.FW_SETTING_NUM_SLP_SC_GETFUNCTIONSETTING).ToArray(), CommandId.SerialSettingFlags);
                }
                else
                {
                    BaseInfo.infoList[] items = SerialItems();
                    CommandId[] ids = { CommandId.SerialBaudrate, CommandId.SerialParity, CommandId.SerialBusyConditions, CommandId.SerialFlowControl,
                                        CommandId.SerialPrinterBusy, CommandId.SerialHostBusy, CommandId.SerialBreak, CommandId.SerialBusyThreshold };
                    for (int i = 0; i < items.Length; i++)
                    {
                        if (items[i].itemEnabled)
                        {
                            QueueCommand(BuildSerialInfoCommand(Command.PARAM_GET, SerialSettingNumbers[i], new byte[0]).ToArray(), ids[i]);
                        }
                    }
                }
                return true;
            }
            catch
            {
                string StrErrMsg = string.Format(Resources.ERR_MSG_UNKNOWN + StrMsg.COM);
                ShowMessage(StrErrMsg, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                return false;
            }
        }

        #region Handlers
        private void ConnectButtonClick(object sender, EventArgs e)
        {
            StartPortScan();
        }

        private void ScanButtonClick(object sender, EventArgs e)
        {
            ReadSettings();
        }

        private void ApplyButtonClick(object sender, EventArgs e)
        {
            WriteSettings();
        }

        private void SaveButtonClick(object sender, EventArgs e)
        {
            ExportSettingsToFile();
        }

        /// <summary>
        /// Loads a settings file; one of LegacyFileStruct's size goes to the legacy parser.
        /// </summary>
        private void SearchButtonClick(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            if (openFileDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            LegacyFileStruct legacy = new LegacyFileStruct();
            int legacySize = typeof(LegacyFileStruct).GetFields().Sum(fi => ((byte[])fi.GetValue(legacy)).Length);
            if (new FileInfo(openFileDialog.FileName).Length == legacySize)
            {
                LoadLegacySettingsFile(openFileDialog.FileName);
            }
            else
            {
                LoadSettingsFile(openFileDialog.FileName);
            }
        }

        private void CancelButtonClick(object sender, EventArgs e)
        {
            Close();
        }

        private void ResetButtonClick(object sender, EventArgs e)
        {
            ReadSettingsFrom(InterfaceMode.MENU_LAN);
        }

        private void DeviceScanClick(object sender, EventArgs e)
        {
            ReadSettingsFrom(InterfaceMode.MENU_BT);
        }

        /// <summary>
        /// Remembers the chosen port; OnScanTimerElapsed selects it again at the next start.
        /// </summary>
        private void ItemSelectorChanged(object sender, EventArgs e)
        {
            if (ItemSelector.SelectedItem is KeyValuePair<string, int>)
            {
                ExchangeRegistryValue(((KeyValuePair<string, int>)ItemSelector.SelectedItem).Key);
            }
        }

        private void DeviceNameKeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = !IsValidNameChar(e.KeyChar);
        }

        private void PasskeyKeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = !IsValidNameChar(e.KeyChar);
        }

        private void DhcpTimeKeyPress(object sender, KeyPressEventArgs e)
        {
            RestrictToDigitsKeyPress1(sender, e);
        }

        private void ReceiveTimeoutKeyPress(object sender, KeyPressEventArgs e)
        {
            RestrictToDigitsKeyPress1(sender, e);
        }

        private void InputSerialKeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = !DeviceInfo.OKchar_ISERIAL.Contains(e.KeyChar.ToString()) && e.KeyChar != '\b';
        }

        // The iSerial box takes input only while the input choice (inputSerialRadio) is selected.
        private void InputSerialRadioChanged(object sender, EventArgs e)
        {
            inputSerialTextBox.Enabled = inputSerialRadio.Checked;
        }

        private void ClearSerialRadioChanged(object sender, EventArgs e)
        {
            inputSerialTextBox.Enabled = inputSerialRadio.Checked;
        }

        private void CurrentSerialRadioChanged(object sender, EventArgs e)
        {
            inputSerialTextBox.Enabled = inputSerialRadio.Checked;
        }

        private void PrinterSerialRadioChanged(object sender, EventArgs e)
        {
            inputSerialTextBox.Enabled = inputSerialRadio.Checked;
        }

        // A changed choice marks the settings modified (IsSettingsModified).
        private void AssociationModelChanged(object sender, EventArgs e)
        {
            settingsModified = true;
        }

        private void SecurityModeChanged(object sender, EventArgs e)
        {
            settingsModified = true;
        }

        private void ProfileModeChanged(object sender, EventArgs e)
        {
            settingsModified = true;
        }

        private void IosAutoConnectChanged(object sender, EventArgs e)
        {
            settingsModified = true;
        }

        private void InquiryResponseChanged(object sender, EventArgs e)
        {
            settingsModified = true;
        }

        private void SaveDhcpChanged(object sender, EventArgs e)
        {
            settingsModified = true;
        }

        private void BaudRateChanged(object sender, EventArgs e)
        {
            settingsModified = true;
        }

        private void ParityChanged(object sender, EventArgs e)
        {
            settingsModified = true;
        }

        private void BusyConditionsChanged(object sender, EventArgs e)
        {
            settingsModified = true;
        }

        private void FlowControlChanged(object sender, EventArgs e)
        {
            settingsModified = true;
        }

        private void PrinterBusyChanged(object sender, EventArgs e)
        {
            settingsModified = true;
        }

        private void HostBusyChanged(object sender, EventArgs e)
        {
            settingsModified = true;
        }

        private void BreakChanged(object sender, EventArgs e)
        {
            settingsModified = true;
        }

        private void BusyThresholdChanged(object sender, EventArgs e)
        {
            settingsModified = true;
        }
        #endregion
    }
}
