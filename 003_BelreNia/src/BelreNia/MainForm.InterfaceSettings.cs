/*
 * Moves device interface settings between the receivedData fields and the form's controls, and
 * queues read requests for them. Each method first calls IsInterfaceAvailable with its own
 * selector (1 for the LAN/WLAN methods, 2 for the serial-number methods, 3 for the serial-port
 * method) and does nothing when that returns false. The Request methods queue PARAM_GET or
 * serial-number commands, each tagged with a CommandId. The Apply and Load methods copy whatever
 * receivedData holds into controls, for settings whose itemEnabled flag is set.
 * BuildSerialNumberData works the other way, turning the serial-number radio buttons into a byte
 * payload. Every method catches any exception, shows a message with its own error code and stops
 * processing the remaining fields.
 */
using System;
using System.Windows.Forms;
using BelreNia.Properties;
using System.Collections.Generic;
using System.Text;

namespace BelreNia
{
    public partial class MainForm : Form
    {
        #region WLAN
        /// <summary>
        /// Fills the LAN/WLAN controls from receivedData, one block per setting, and only for
        /// settings whose itemEnabled flag is set. Controls for disabled settings keep their
        /// current values. The blocks run in order, so an exception in one block (for example a bad
        /// address string) leaves every later block unapplied.
        /// </summary>
        private void ApplyReceivedSettings()
        {
            try
            {
                // Returns before any control is touched, so an unavailable interface leaves the
                // form exactly as it was.
                if (!IsInterfaceAvailable(1))
                {
                    return;
                }

                if (DeviceInfo.lanInfo.saveDHCPinfo.itemEnabled)
                {
                    // Each combo item is a KeyValuePair<Int32, String>. The key is compared as a
                    // decimal string with the received value, and the item is then selected by its
                    // display text through FindStringExact. If no key matches, the selection stays
                    // as it was. The loop does not break, so if several keys matched, the last one
                    // would win. An item of any other type makes the foreach cast throw, which
                    // ends up at the catch with error:016.
                    foreach (KeyValuePair<Int32, String> pair in SaveDhcpComboBox.Items)
                    {
                        if (pair.Key.ToString() == receivedData.saveDHCPInfo)
                        {
                            SaveDhcpComboBox.SelectedIndex = SaveDhcpComboBox.FindStringExact(pair.Value);
                        }
                    }
                }

                if (DeviceInfo.lanInfo.DHCPTimeout.itemEnabled)
                {
                    // An empty received string disables both the text box and its label but is
                    // still written into the box. A null string is not equal to "", so it enables
                    // them, and WinForms shows the null Text as an empty box.
                    bool flg = (receivedData.DHCPTimeout != "");
                    dhcpTimeTextBox.Enabled = flg;
                    dhcpTimeoutLabel.Enabled = flg;
                    dhcpTimeTextBox.Text = receivedData.DHCPTimeout;
                }

                if (DeviceInfo.lanInfo.receiveTimeout.itemEnabled)
                {
                    bool flg = (receivedData.receiveTimeout != "");
                    receiveTimeoutTextBox.Enabled = flg;
                    receiveTimeoutLabel.Enabled = flg;
                    receiveTimeoutTextBox.Text = receivedData.receiveTimeout;
                }

                if (DeviceInfo.lanInfo.OperationMode.itemEnabled)
                {
                    // Unlike saveDHCPInfo, a null value falls back to the item whose key equals
                    // defaultVal. A non-null value that matches no key leaves the current
                    // selection unchanged.
                    if (receivedData.OperationMode == null)
                    {
                        foreach (KeyValuePair<Int32, String> pair in OperationModeComboBox.Items)
                        {
                            if (pair.Key.ToString() == DeviceInfo.lanInfo.OperationMode.defaultVal) //送信されてきたデータがnullの場合、defaultValがKeyであるデータのValueを選択させる
                            {
                                OperationModeComboBox.SelectedIndex = OperationModeComboBox.FindStringExact(pair.Value);
                            }
                        }
                    }
                    else
                    {
                        foreach (KeyValuePair<Int32, String> pair in OperationModeComboBox.Items)
                        {
                            if (pair.Key.ToString() == receivedData.OperationMode)
                            {
                                OperationModeComboBox.SelectedIndex = OperationModeComboBox.FindStringExact(pair.Value);
                            }
                        }
                    }
                }

                if (DeviceInfo.lanInfo.GHzChannel.itemEnabled)
                {

                    // Same null-to-defaultVal fallback as OperationMode, applied to the channel
                    // combo box.
                    if (receivedData.GHzChannel == null)
                    {
                        foreach (KeyValuePair<Int32, String> pair in GhzChannelComboBox.Items)
                        {
                            if (pair.Key.ToString() == DeviceInfo.lanInfo.GHzChannel.defaultVal) //送信されてきたデータがnullの場合、defaultValがKeyであるデータのValueを選択させる
                            {
                                GhzChannelComboBox.SelectedIndex = GhzChannelComboBox.FindStringExact(pair.Value);
                            }
                        }
                    }
                    else
                    {
                        foreach (KeyValuePair<Int32, String> pair in GhzChannelComboBox.Items)
                        {
                            if (pair.Key.ToString() == receivedData.GHzChannel)
                            {
                                GhzChannelComboBox.SelectedIndex = GhzChannelComboBox.FindStringExact(pair.Value);
                            }
                        }
                    }
                }

                if (DeviceInfo.lanInfo.SSID.itemEnabled)
                {
                    // Null SSID shows defaultVal. An empty string is not null, so it is shown as
                    // an empty box.
                    if (receivedData.SSID == null)
                    {
                        ssidTextBox.Text = DeviceInfo.lanInfo.SSID.defaultVal;
                    }
                    else
                    {
                        ssidTextBox.Text = receivedData.SSID;
                    }
                }

                if (DeviceInfo.lanInfo.SecurityProtocols.itemEnabled)
                {
                    string str;

                    // The security combo box is filled with either 3 or 6 entries, and the index
                    // for a given protocol depends on which layout is loaded. Any other count only
                    // resets the selection to 0 and leaves the network key box untouched.
                    if (SecurityProtocolComboBox.Items.Count == 3)
                    {
                        // In the 3-entry layout, protocols 9 and 10 map to index 1 and protocols
                        // 11 and 12 to index 2, with the cipher index 0 for the first of each pair
                        // and 1 for the second. Keyed protocols put WEPKeyIndex.defaultVal into
                        // NetworkKeyTextBox rather than a value received from the device.
                        str = receivedData.SecurityProtocols;

                        if (str == CommandStr.WLAN_SEC_PROT_0)
                        {
                            SecurityProtocolComboBox.SelectedIndex = 0;
                            NetworkKeyTextBox.Text = "";
                        }
                        else if (str == CommandStr.WLAN_SEC_PROT_9)
                        {
                            SecurityProtocolComboBox.SelectedIndex = 1;
                            cipherTypeComboBox.SelectedIndex = 0;
                            NetworkKeyTextBox.Text = DeviceInfo.lanInfo.WEPKeyIndex.defaultVal;
                        }
                        else if (str == CommandStr.WLAN_SEC_PROT_10)
                        {
                            SecurityProtocolComboBox.SelectedIndex = 1;
                            cipherTypeComboBox.SelectedIndex = 1;
                            NetworkKeyTextBox.Text = DeviceInfo.lanInfo.WEPKeyIndex.defaultVal;
                        }
                        else if (str == CommandStr.WLAN_SEC_PROT_11)
                        {
                            SecurityProtocolComboBox.SelectedIndex = 2;
                            cipherTypeComboBox.SelectedIndex = 0;
                            NetworkKeyTextBox.Text = DeviceInfo.lanInfo.WEPKeyIndex.defaultVal;
                        }
                        else if (str == CommandStr.WLAN_SEC_PROT_12)
                        {
                            SecurityProtocolComboBox.SelectedIndex = 2;
                            cipherTypeComboBox.SelectedIndex = 1;
                            NetworkKeyTextBox.Text = DeviceInfo.lanInfo.WEPKeyIndex.defaultVal;
                        }
                        else
                        {
                            SecurityProtocolComboBox.SelectedIndex = 0;
                            NetworkKeyTextBox.Text = "";
                        }
                    }
                    else if (SecurityProtocolComboBox.Items.Count == 6)
                    {
                        // The 6-entry layout adds protocol 8 at index 1, which shifts protocols
                        // 9–12 up by one index compared with the 3-entry layout. Protocols 13–16
                        // then occupy indices 4 and 5, for example protocol 15 gives index 5 with
                        // authentication 0.
                        str = receivedData.SecurityProtocols;

                        if (str == CommandStr.WLAN_SEC_PROT_0)
                        {
                            SecurityProtocolComboBox.SelectedIndex = 0;
                            NetworkKeyTextBox.Text = "";
                        }
                        else if (str == CommandStr.WLAN_SEC_PROT_8)
                        {
                            SecurityProtocolComboBox.SelectedIndex = 1;
                            NetworkKeyTextBox.Text = "";
                        }
                        else if (str == CommandStr.WLAN_SEC_PROT_9)
                        {
                            SecurityProtocolComboBox.SelectedIndex = 2;
                            cipherTypeComboBox.SelectedIndex = 0;
                            NetworkKeyTextBox.Text = DeviceInfo.lanInfo.WEPKeyIndex.defaultVal;
                        }
                        else if (str == CommandStr.WLAN_SEC_PROT_10)
                        {
                            SecurityProtocolComboBox.SelectedIndex = 2;
                            cipherTypeComboBox.SelectedIndex = 1;
                            NetworkKeyTextBox.Text = DeviceInfo.lanInfo.WEPKeyIndex.defaultVal;
                        }
                        else if (str == CommandStr.WLAN_SEC_PROT_11)
                        {
                            SecurityProtocolComboBox.SelectedIndex = 3;
                            cipherTypeComboBox.SelectedIndex = 0;
                            NetworkKeyTextBox.Text = DeviceInfo.lanInfo.WEPKeyIndex.defaultVal;
                        }
                        else if (str == CommandStr.WLAN_SEC_PROT_12)
                        {
                            SecurityProtocolComboBox.SelectedIndex = 3;
                            cipherTypeComboBox.SelectedIndex = 1;
                            NetworkKeyTextBox.Text = DeviceInfo.lanInfo.WEPKeyIndex.defaultVal;
                        }
                        else if (str == CommandStr.WLAN_SEC_PROT_13)
                        {
                            // Protocols 13 to 16 set AuthenticationComboBox and leave
                            // cipherTypeComboBox as it was.
                            SecurityProtocolComboBox.SelectedIndex = 4;
                            AuthenticationComboBox.SelectedIndex = 0;
                            NetworkKeyTextBox.Text = "";
                        }
                        else if (str == CommandStr.WLAN_SEC_PROT_14)
                        {
                            SecurityProtocolComboBox.SelectedIndex = 4;
                            AuthenticationComboBox.SelectedIndex = 1;
                            NetworkKeyTextBox.Text = "";
                        }
                        else if (str == CommandStr.WLAN_SEC_PROT_15)
                        {
                            SecurityProtocolComboBox.SelectedIndex = 5;
                            AuthenticationComboBox.SelectedIndex = 0;
                            NetworkKeyTextBox.Text = "";
                        }
                        else if (str == CommandStr.WLAN_SEC_PROT_16)
                        {
                            SecurityProtocolComboBox.SelectedIndex = 5;
                            AuthenticationComboBox.SelectedIndex = 1;
                            NetworkKeyTextBox.Text = "";
                        }
                        else
                        {
                            SecurityProtocolComboBox.SelectedIndex = 0;
                            NetworkKeyTextBox.Text = "";
                        }
                    }
                    else
                    {
                        // For a list of neither 3 nor 6 entries, NetworkKeyTextBox and the cipher
                        // and authentication boxes are left as they were.
                        SecurityProtocolComboBox.SelectedIndex = 0;
                    }
                }

                // The address arrives as a decimal string of a UInt32. Convert.ToUInt32 throws for
                // non-numeric, negative or out-of-range text, and a null defaultVal parses to 0,
                // which is shown as 0.0.0.0.
                if (DeviceInfo.lanInfo.USBipAddress.itemEnabled)
                {
                    UInt32 readData = 0;
                    if (receivedData.USBipAddress == null)
                    {
                        readData = Convert.ToUInt32(DeviceInfo.lanInfo.USBipAddress.defaultVal);
                    }
                    else
                    {
                        readData = Convert.ToUInt32(receivedData.USBipAddress);
                    }
                    // The bytes are taken from most to least significant, but the least
                    // significant byte goes into OctetBox1. For example, 16885952 = 0x0101A8C0
                    // gives a=1, b=1, c=168, d=192, and the boxes read 192.168.1.1.
                    byte a = (byte)(readData >> 24 & 0xff);
                    byte b = (byte)(readData >> 16 & 0xff);
                    byte c = (byte)(readData >> 8 & 0xff);
                    byte d = (byte)(readData >> 0 & 0xff);

                    OctetBox1.Text = d.ToString();
                    OctetBox2.Text = c.ToString();
                    OctetBox3.Text = b.ToString();
                    OctetBox4.Text = a.ToString();
                }

                if (DeviceInfo.lanInfo.SubnetMask.itemEnabled)
                {
                    // Same decoding and reversed byte order as the IP address, written to
                    // OctetBox5–8.
                    UInt32 readData = 0;
                    if (receivedData.SubnetMask == null)
                    {
                        readData = Convert.ToUInt32(DeviceInfo.lanInfo.SubnetMask.defaultVal);
                    }
                    else
                    {
                        readData = Convert.ToUInt32(receivedData.SubnetMask);
                    }
                    byte a = (byte)(readData >> 24 & 0xff);
                    byte b = (byte)(readData >> 16 & 0xff);
                    byte c = (byte)(readData >> 8 & 0xff);
                    byte d = (byte)(readData >> 0 & 0xff);

                    OctetBox5.Text = d.ToString();
                    OctetBox6.Text = c.ToString();
                    OctetBox7.Text = b.ToString();
                    OctetBox8.Text = a.ToString();
                }

                if (DeviceInfo.lanInfo.DefaultGateway.itemEnabled)
                {
                    // Same decoding and reversed byte order again, written to OctetBox9–12.
                    UInt32 readData = 0;
                    if (receivedData.DefaultGateway == null)
                    {
                        readData = Convert.ToUInt32(DeviceInfo.lanInfo.DefaultGateway.defaultVal);
                    }
                    else
                    {
                        readData = Convert.ToUInt32(receivedData.DefaultGateway);
                    }
                    byte a = (byte)(readData >> 24 & 0xff);
                    byte b = (byte)(readData >> 16 & 0xff);
                    byte c = (byte)(readData >> 8 & 0xff);
                    byte d = (byte)(readData >> 0 & 0xff);

                    OctetBox9.Text = d.ToString();
                    OctetBox10.Text = c.ToString();
                    OctetBox11.Text = b.ToString();
                    OctetBox12.Text = a.ToString();
                }

                if (DeviceInfo.lanInfo.DHCP.itemEnabled)
                {
                    // Same null-to-defaultVal key lookup as OperationMode, applied to the DHCP
                    // mode combo box.
                    if (receivedData.DHCP == null)
                    {
                        foreach (KeyValuePair<Int32, String> pair in DhcpModeComboBox.Items)
                        {
                            if (pair.Key.ToString() == DeviceInfo.lanInfo.DHCP.defaultVal) //送信されてきたデータがnullの場合、defaultValがKeyであるデータのValueを選択させる
                            {
                                DhcpModeComboBox.SelectedIndex = DhcpModeComboBox.FindStringExact(pair.Value);
                            }
                        }
                    }
                    else
                    {
                        foreach (KeyValuePair<Int32, String> pair in DhcpModeComboBox.Items)
                        {
                            if (pair.Key.ToString() == receivedData.DHCP)
                            {
                                DhcpModeComboBox.SelectedIndex = DhcpModeComboBox.FindStringExact(pair.Value);
                            }
                        }
                    }
                }
            }
            catch
            {
                // The exception is swallowed. Settings applied before the failure stay in the
                // controls, the rest are skipped, and the user sees error:016.
                string message = string.Format(Resources.ERR_MSG_UNKNOWN + Resources.ERR_MSG_CON_CL + "error:016", new object[0]);
                ShowMessage( message, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1 );
            }
        }

        #endregion

        #region ユーザ設定

        /// <returns>正常:true, エラー:false</returns>
        private bool RequestLanSettings()
        {
            // Queues one PARAM_GET command for each enabled LAN item, in a fixed order: save-DHCP,
            // DHCP timeout, receive timeout, mode, SSID, channel, security, DHCP, IP address,
            // subnet mask, default gateway, WEP key index. The CommandId passed with each command
            // tags which setting the queued command requests.
            try
            {
                if (!IsInterfaceAvailable(1))
                {
                    // An unavailable interface counts as success, because there is nothing to
                    // request.
                    return true;
                }

                // GET requests carry no parameter bytes. The one empty array is reused for every
                // command.
                byte[] emptyBytes = new byte[] { };

                if (DeviceInfo.lanInfo.saveDHCPinfo.itemEnabled)
                {
                    // BuildLanInfoCommand combines the get opcode, the setting number and the
                    // payload. ToArray gives QueueCommand a standalone byte array.
                    byte[] command = BuildLanInfoCommand(Command.PARAM_GET, Command.FW_SETTING_NUM_WL_SAVEDHCP, emptyBytes).ToArray();
                    QueueCommand(command, CommandId.LanSaveDhcpInfo);
                }

                if (DeviceInfo.lanInfo.DHCPTimeout.itemEnabled)
                {
                    byte[] command = BuildLanInfoCommand(Command.PARAM_GET, Command.FW_SETTING_NUM_WL_DHCPTIMEOUT, emptyBytes).ToArray();
                    QueueCommand(command, CommandId.LanDhcpTimeout);
                }

                if (DeviceInfo.lanInfo.receiveTimeout.itemEnabled)
                {
                    byte[] command = BuildLanInfoCommand(Command.PARAM_GET, Command.FW_SETTING_NUM_WL_RECEIVETIMEOUT, emptyBytes).ToArray();
                    QueueCommand(command, CommandId.LanReceiveTimeout);
                }

                if (DeviceInfo.lanInfo.OperationMode.itemEnabled)
                {
                    byte[] command = BuildLanInfoCommand(Command.PARAM_GET, Command.FW_SETTING_NUM_WL_MODE, emptyBytes).ToArray();
                    QueueCommand(command, CommandId.WlanOperationMode);
                }

                if (DeviceInfo.lanInfo.SSID.itemEnabled)
                {
                    byte[] command = BuildLanInfoCommand(Command.PARAM_GET, Command.FW_SETTING_NUM_WL_SSID, emptyBytes).ToArray();
                    QueueCommand(command, CommandId.WlanSsid);
                }

                if (DeviceInfo.lanInfo.GHzChannel.itemEnabled)
                {
                    byte[] command = BuildLanInfoCommand(Command.PARAM_GET, Command.FW_SETTING_NUM_WL_GHZCHANNEL, emptyBytes).ToArray();
                    QueueCommand(command, CommandId.WlanChannel);
                }

                if (DeviceInfo.lanInfo.SecurityProtocols.itemEnabled)
                {
                    byte[] command = BuildLanInfoCommand(Command.PARAM_GET, Command.FW_SETTING_NUM_WL_SECURITY, emptyBytes).ToArray();
                    QueueCommand(command, CommandId.WlanSecurityProtocols);
                }

                if (DeviceInfo.lanInfo.DHCP.itemEnabled)
                {
                    byte[] command = BuildLanInfoCommand(Command.PARAM_GET, Command.FW_SETTING_NUM_WL_DHCP, emptyBytes).ToArray();
                    QueueCommand(command, CommandId.WlanDhcp);
                }

                if (DeviceInfo.lanInfo.USBipAddress.itemEnabled)
                {
                    byte[] command = BuildLanInfoCommand(Command.PARAM_GET, Command.FW_SETTING_NUM_WL_SETTINGIPADDRESS, emptyBytes).ToArray();
                    QueueCommand(command, CommandId.WlanIpAddress);
                }

                if (DeviceInfo.lanInfo.SubnetMask.itemEnabled)
                {
                    byte[] command = BuildLanInfoCommand(Command.PARAM_GET, Command.FW_SETTING_NUM_WL_SETTINGSUBNETMASK, emptyBytes).ToArray();
                    QueueCommand(command, CommandId.WlanSubnetMask);
                }

                if (DeviceInfo.lanInfo.DefaultGateway.itemEnabled)
                {
                    byte[] command = BuildLanInfoCommand(Command.PARAM_GET, Command.FW_SETTING_NUM_WL_SETTINGDEFAULTGATEWAY, emptyBytes).ToArray();
                    QueueCommand(command, CommandId.WlanDefaultGateway);
                }

                // WEPKeyIndex is requested here, while ApplyReceivedSettings fills the network key
                // box from WEPKeyIndex.defaultVal.
                if (DeviceInfo.lanInfo.WEPKeyIndex.itemEnabled)
                {
                    byte[] command = BuildLanInfoCommand(Command.PARAM_GET, Command.FW_SETTING_NUM_WL_WEPKEYINDEX, emptyBytes).ToArray();
                    QueueCommand(command, CommandId.WlanWepKeyIndex);
                }

                // True means every enabled request was queued.
                return true;
            }
            catch
            {
                // Commands queued before the exception stay queued. The caller only learns of the
                // failure through the false return value.
                string message = string.Format(Resources.ERR_MSG_UNKNOWN + Resources.ERR_MSG_CON_CL + "error:017", new object[0]);
                ShowMessage( message, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1 );
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Builds the iSerialNumber payload from the radio buttons and copies it into the command
        /// data used by the printer type.
        /// </summary>
        private void BuildSerialNumberData()
        {
            try
            {
                if (!IsInterfaceAvailable(2))
                {
                    return;
                }

                if (DeviceInfo.usbInfo.iSerialNumber.itemEnabled)
                {
                    List<byte> wlist = new List<byte>();

                    // "Current" writes as many zero bytes as ISERIAL_NUM has, with no mode byte.
                    // This payload is therefore one byte shorter than the printer or clear
                    // choices.
                    if (currentSerialRadio.Checked)
                    {
                        for (int i = 0; i < Command.ISERIAL_NUM.Length; ++i)
                        {
                            wlist.Add(0);
                        }
                    }
                    else
                    {
                        // The other choices send the ISERIAL_NUM prefix and then a mode byte: 0x00
                        // for the printer serial, and 0x01 for input text or clear.
                        wlist.AddRange(Command.ISERIAL_NUM);

                        if (printerSerialRadio.Checked)
                        {
                            wlist.Add(0x00);
                        }
                        else if (inputSerialRadio.Checked && inputSerialTextBox.Text.Length > 0)
                        {
                            wlist.Add(0x01);
                            wlist.AddRange(Encoding.ASCII.GetBytes(inputSerialTextBox.Text));
                        }
                        else if (clearSerialRadio.Checked)
                        {
                            // Clear sends the same 0x01 mode byte as input but with no text after
                            // it.
                            wlist.Add(0x01);
                        }
                    }

                    // CopyTo writes from index 0 of the target array and leaves any later bytes
                    // unchanged. A payload longer than the target throws, and the catch reports
                    // error:018.
                    if (DeviceInfo.LegacyCommandPrinter)
                    {
                        wlist.CopyTo(LegacyCommandData.iSerialNumber);
                    }
                    else
                    {
                        wlist.CopyTo(FileCommandData.iSerialNumber);
                    }
                }
            }
            catch
            {
                string message = string.Format(Resources.ERR_MSG_UNKNOWN + Resources.ERR_MSG_INIT + "error:018", new object[0]);
                ShowMessage( message, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1 );
            }
        }

        /// <summary>
        /// str stays "" and serves as the printer serial label text when no serial was received and
        /// that option is disabled.
        /// </summary>
        private void LoadSerialNumberUi()
        {
            string str = "";

            try
            {
                if (!IsInterfaceAvailable(2))
                {
                    return;
                }

                if (DeviceInfo.usbInfo.iSerialNumber.itemEnabled)
                {
                    // usb_radioButtonPos chooses the radio button to check. When the matching
                    // option is disabled, or the value is unknown, the "current" radio is checked
                    // instead. CURRENT checks it either way, whatever settingCurrent says.
                    switch (receivedData.usb_radioButtonPos)
                    {
                        case (int)BaseInfo.iSerialSettingType.CURRENT:
                            if (DeviceInfo.usbInfo.settingCurrent.itemEnabled)
                            {
                                currentSerialRadio.Checked = true;
                            }
                            else
                            {
                                currentSerialRadio.Checked = true;
                            }
                            break;
                        case (int)BaseInfo.iSerialSettingType.PRN_SERIAL:
                            if (DeviceInfo.usbInfo.settingUsePrinterSerialNum.itemEnabled)
                            {
                                printerSerialRadio.Checked = true;
                            }
                            else
                            {
                                currentSerialRadio.Checked = true;
                            }
                            break;
                        case (int)BaseInfo.iSerialSettingType.INPUT:
                            if (DeviceInfo.usbInfo.settingInput.itemEnabled)
                            {
                                inputSerialRadio.Checked = true;
                            }
                            else
                            {
                                currentSerialRadio.Checked = true;
                            }
                            break;
                        case (int)BaseInfo.iSerialSettingType.CLEAR:
                            if (DeviceInfo.usbInfo.settingClear.itemEnabled)
                            {
                                clearSerialRadio.Checked = true;
                            }
                            else
                            {
                                currentSerialRadio.Checked = true;
                            }
                            break;
                        default:
                            currentSerialRadio.Checked = true;
                            break;
                    }

                    // An empty current serial shows Resources.UNDEFINED instead of a blank label.
                    currentSerialLabel.Text = (receivedData.currentiSerialNumber == "")
                    ? Resources.UNDEFINED
                    : receivedData.currentiSerialNumber;
                    // An empty printer serial shows UNDEFINED only when the printer-serial option
                    // is enabled. Otherwise the label is blank.
                    printerSerialNumberLabel.Text = (receivedData.printerSerialNumber == "")
                    ? (DeviceInfo.usbInfo.settingUsePrinterSerialNum.itemEnabled) ? Resources.UNDEFINED : str
                    : receivedData.printerSerialNumber;
                    // The stored input serial is written as is, even when the input radio is not
                    // the one checked.
                    inputSerialTextBox.Text = receivedData.inputiSerialNumber;
                }
            }
            catch
            {
                string message = string.Format(Resources.ERR_MSG_UNKNOWN + Resources.ERR_MSG_CON_CL + "error:019", new object[0]);
                ShowMessage( message, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1 );
            }
        }

        /// <summary>
        /// Queues the printer-serial get command and then the ISERIAL_NUM prefix followed by 0x02,
        /// each under its own CommandId. The 0x02 byte is distinct from the 0x00 and 0x01 mode
        /// bytes that BuildSerialNumberData writes.
        /// </summary>
        private bool RequestPrinterSerialNumber()
        {
            try
            {
                if (!IsInterfaceAvailable(2))
                {
                    // As with the LAN request, an unavailable interface returns true with nothing
                    // queued.
                    return true;
                }

                if (DeviceInfo.usbInfo.iSerialNumber.itemEnabled)
                {
                    byte[] getPrinterSerialChar = Command.GET_PRINTER_SERIALNUM;
                    QueueCommand(getPrinterSerialChar, CommandId.UsbPrinterSerialNumber);

                    List<byte> wlist = new List<byte>();
                    wlist.AddRange(Command.ISERIAL_NUM);  //select item of iSerialNum
                    wlist.Add(0x02);
                    byte[] iSerialItem = (byte[])wlist.ToArray();
                    QueueCommand(iSerialItem, CommandId.UsbCurrentSerialNumber);
                }

                return true;
            }
            catch
            {
                string message = string.Format(Resources.ERR_MSG_UNKNOWN + Resources.ERR_MSG_CON_CL + "error:020", new object[0]);
                ShowMessage( message, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1 );
                // Returns false after the message. The printer-serial command may already have
                // been queued before the failure.
                return false;
            }
        }

        #region シリアルポート設定

        /// <summary>
        /// Selects each serial-port combo item whose key matches the received value. A value that
        /// matches no key leaves that combo box unchanged.
        /// </summary>
        private void LoadSerialPortSettings()
        {
            try
            {
                if (!IsInterfaceAvailable(3))
                {
                    return;
                }

                // The condition reduces to itemEnabled or a non-empty item list. For example, a
                // baud rate marked disabled but with four items is still selected from
                // receivedData. Only baud rate and parity get this rule.
                if (DeviceInfo.serialInfo.baudRate.itemEnabled || (!DeviceInfo.serialInfo.baudRate.itemEnabled && DeviceInfo.serialInfo.baudRate.items.Count != 0))
                {
                    foreach (KeyValuePair<Int32, String> pair in BaudRateComboBox.Items)
                    {
                        if (pair.Key.ToString() == receivedData.baudrate)
                        {
                            BaudRateComboBox.SelectedIndex = BaudRateComboBox.FindStringExact(pair.Value);
                        }
                    }
                }

                if (DeviceInfo.serialInfo.parity.itemEnabled || (!DeviceInfo.serialInfo.parity.itemEnabled && DeviceInfo.serialInfo.parity.items.Count != 0))
                {
                    foreach (KeyValuePair<Int32, String> pair in ParityComboBox.Items)
                    {
                        if (pair.Key.ToString() == receivedData.parity)
                        {
                            ParityComboBox.SelectedIndex = ParityComboBox.FindStringExact(pair.Value);
                        }
                    }
                }

                // The remaining settings are applied only when their own itemEnabled flag is set,
                // regardless of their item lists.
                if (DeviceInfo.serialInfo.busyConditions.itemEnabled)
                {
                    foreach (KeyValuePair<Int32, String> pair in BusyConditionsComboBox.Items)
                    {
                        if (pair.Key.ToString() == receivedData.busyConditions)
                        {
                            BusyConditionsComboBox.SelectedIndex = BusyConditionsComboBox.FindStringExact(pair.Value);
                        }
                    }
                }

                if (DeviceInfo.serialInfo.flowControl.itemEnabled)
                {
                    foreach (KeyValuePair<Int32, String> pair in FlowControlComboBox.Items)
                    {
                        if (pair.Key.ToString() == receivedData.flowControl)
                        {
                            FlowControlComboBox.SelectedIndex = FlowControlComboBox.FindStringExact(pair.Value);
                        }
                    }
                }

                if (DeviceInfo.serialInfo.printerBusy.itemEnabled)
                {
                    foreach (KeyValuePair<Int32, String> pair in PrinterBusyComboBox.Items)
                    {
                        if (pair.Key.ToString() == receivedData.printerBusy)
                        {
                            PrinterBusyComboBox.SelectedIndex = PrinterBusyComboBox.FindStringExact(pair.Value);
                        }
                    }
                }

                if (DeviceInfo.serialInfo.hostBusy.itemEnabled)
                {
                    foreach (KeyValuePair<Int32, String> pair in HostBusyComboBox.Items)
                    {
                        if (pair.Key.ToString() == receivedData.hostBusy)
                        {
                            HostBusyComboBox.SelectedIndex = HostBusyComboBox.FindStringExact(pair.Value);
                        }
                    }
                }

                if (DeviceInfo.serialInfo.Break.itemEnabled)
                {
                    foreach (KeyValuePair<Int32, String> pair in BreakComboBox.Items)
                    {
                        if (pair.Key.ToString() == receivedData.Break)
                        {
                            BreakComboBox.SelectedIndex = BreakComboBox.FindStringExact(pair.Value);
                        }
                    }
                }

                if (DeviceInfo.serialInfo.busyThreshold.itemEnabled)
                {
                    foreach (KeyValuePair<Int32, String> pair in BusyThresholdComboBox.Items)
                    {
                        if (pair.Key.ToString() == receivedData.busyThreshold)
                        {
                            BusyThresholdComboBox.SelectedIndex = BusyThresholdComboBox.FindStringExact(pair.Value);
                        }
                    }
                }
            }
            catch
            {
                // Selections made before the exception stay in place, the rest are skipped, and
                // error:021 is shown.
                string message = string.Format(Resources.ERR_MSG_UNKNOWN + Resources.ERR_MSG_CON_CL + "error:021", new object[0]);
                ShowMessage( message, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1 );
            }
        }

        #endregion
    }
}
