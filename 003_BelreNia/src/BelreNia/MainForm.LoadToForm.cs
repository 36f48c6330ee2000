/*
 * Fills per-model Bluetooth defaults and then copies stored default values into the form's
 * Bluetooth, LAN, USB and serial controls. ApplyDefaultBluetoothSettings writes into
 * DeviceInfo.btInfo the defaultVal fields that LoadBluetoothSettingsToForm later reads, so the
 * defaults it picks reach the form only if it runs first. Each loader checks IsInterfaceAvailable
 * with its own index (0 to 3), then, for each setting item, uses its itemEnabled flag to decide
 * whether to touch the matching control. Most items map a numeric default to display text through
 * their items dictionary and select that text in a combo box. Every method returns true on success
 * or when its interface is skipped, and shows an error message and returns false when anything
 * inside throws.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace BelreNia
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// define default of bluetooth info
        /// </summary>
        /// <returns></returns>
        private bool ApplyDefaultBluetoothSettings()
        {
            // Any exception from here on, such as a null DeviceInfo member, ends in the catch
            // block below rather than escaping to the caller.
            try
            {
                // An unavailable interface counts as success: the method returns true without
                // writing any defaults.
                if (!IsInterfaceAvailable(0))
                {
                    return true;
                }

                            // string.Compare returns 0 only for an exact, case-sensitive match, so
                            // a device name that matches none of the four branches leaves every
                            // default and AutoDetect unchanged, and the method still returns true.
                            if (string.Compare(DeviceInfo.defDeviceName, mGlbConst.Def_hips3720) == 0)
            {
                DeviceInfo.btInfo.deviceName.defaultVal = mGlbConst.Def_hips3720;
                // Each model sets a different subset of fields: this one sets securityMode, the
                // next sets profileMode instead, and any field a branch skips keeps its earlier
                // default.
                DeviceInfo.btInfo.securityMode.defaultVal = "0";
                DeviceInfo.btInfo.inquiryResponse.defaultVal = "0";
                                // Only a result of exactly -1 selects "0". Results of 0 and 1 both
                                // select "1", so a version equal to "1.29.0" gets "1".
                                if (CompareVersionString(CurrentVersion, "1.29.0") == -1)
                {
                    DeviceInfo.btInfo.iOSAutoConnection.defaultVal = "0";
                }
                else
                {
                    DeviceInfo.btInfo.iOSAutoConnection.defaultVal = "1";
                }
                DeviceInfo.btInfo.pinCode.defaultVal = "474048";
                // AutoDetect is set only when one of the known names matched; no branch clears it.
                AutoDetect = true;
            }
                            else if (string.Compare(DeviceInfo.defDeviceName, mGlbConst.Def_hips3730) == 0)
            {
                DeviceInfo.btInfo.deviceName.defaultVal = mGlbConst.Def_hips3730;
                DeviceInfo.btInfo.profileMode.defaultVal = "0";
                DeviceInfo.btInfo.inquiryResponse.defaultVal = "0";
                DeviceInfo.btInfo.iOSAutoConnection.defaultVal = "0";
                DeviceInfo.btInfo.pinCode.defaultVal = "474048";
                AutoDetect = true;
            }
                            else if (string.Compare(DeviceInfo.defDeviceName, mGlbConst.Def_hips3730g) == 0)
            {
                DeviceInfo.btInfo.deviceName.defaultVal = mGlbConst.Def_hips3730g;
                DeviceInfo.btInfo.securityMode.defaultVal = "0";
                DeviceInfo.btInfo.inquiryResponse.defaultVal = "0";
                DeviceInfo.btInfo.iOSAutoConnection.defaultVal = "1";
                                // The association model default is written only when the
                                // comparison is not -1. Otherwise associationModel keeps whatever
                                // default it already had.
                                if (CompareVersionString(CurrentVersion, "01.31.00") != -1)
                {
                    DeviceInfo.btInfo.associationModel.defaultVal = "0";
                }
                DeviceInfo.btInfo.pinCode.defaultVal = "474048";
                AutoDetect = true;
            }
                            else if (string.Compare(DeviceInfo.defDeviceName, mGlbConst.Def_hips3750) == 0)
            {
                DeviceInfo.btInfo.deviceName.defaultVal = mGlbConst.Def_hips3750;
                DeviceInfo.btInfo.inquiryResponse.defaultVal = "0";
                DeviceInfo.btInfo.iOSAutoConnection.defaultVal = "1";
                DeviceInfo.btInfo.pinCode.defaultVal = "474048";
                AutoDetect = true;
            }

                // Reached both after a model branch and when no name matched.
                return true;
            }
            catch
            {
                // The message is ERR_MSG_UNKNOWN, then the tag, then ERR_AFTER_RESTART. The tag
                // string names the failing step, so each method passes its own tag.
                string message = string.Format(Properties.Resources.ERR_MSG_UNKNOWN + "{0}" + Properties.Resources.ERR_AFTER_RESTART, "■DefaultAllInfo");
                ShowMessage(message, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                return false;
            }
        }

        /// <summary>
        /// set default to display in Bluetooth
        /// </summary>
        /// <returns></returns>
        private bool LoadBluetoothSettingsToForm()
        {
            // The same try/catch shape as above: any failure while filling controls becomes a
            // message box and a false result.
            try
            {
                // Index 0 is the same interface check used by ApplyDefaultBluetoothSettings.
                if (!IsInterfaceAvailable(0))
                {
                    return true;
                }

                // The device name is copied straight into the text box. It is not looked up in a
                // dictionary like the combo settings below.
                if (DeviceInfo.btInfo.deviceName.itemEnabled)
                {
                    deviceNameBox.Text = DeviceInfo.btInfo.deviceName.defaultVal;
                }

                if (DeviceInfo.btInfo.securityMode.itemEnabled)
                {
                    string value;
                                // Convert.ToInt32 parses the stored string. Text that is not a
                                // number, such as "", throws and lands in the catch block. A key
                                // missing from items leaves the combo selection unchanged.
                                if (DeviceInfo.btInfo.securityMode.items.TryGetValue(Convert.ToInt32(DeviceInfo.btInfo.securityMode.defaultVal), out value))
                    {
                        // FindStringExact returns -1 when no entry has exactly that text, and a
                        // SelectedIndex of -1 clears the combo's selection.
                        securityModeCombo.SelectedIndex = securityModeCombo.FindStringExact(value);
                    }
                }

                if (DeviceInfo.btInfo.associationModel.itemEnabled)
                {
                    string value;
                                if (DeviceInfo.btInfo.associationModel.items.TryGetValue(Convert.ToInt32(DeviceInfo.btInfo.associationModel.defaultVal), out value))
                    {
                        associationModelCombo.SelectedIndex = associationModelCombo.FindStringExact(value);
                    }
                }

                if (DeviceInfo.btInfo.profileMode.itemEnabled)
                {
                    string value;
                                if (DeviceInfo.btInfo.profileMode.items.TryGetValue(Convert.ToInt32(DeviceInfo.btInfo.profileMode.defaultVal), out value))
                    {
                        profileModeCombo.SelectedIndex = profileModeCombo.FindStringExact(value);
                    }
                }

                // Cleared on every call once the interface is available, regardless of any
                // itemEnabled flag.
                versionLabel.Text = "";

                if (DeviceInfo.btInfo.inquiryResponse.itemEnabled)
                {
                    string value;
                                if (DeviceInfo.btInfo.inquiryResponse.items.TryGetValue(Convert.ToInt32(DeviceInfo.btInfo.inquiryResponse.defaultVal), out value))
                    {
                        inquiryResponseCombo.SelectedIndex = inquiryResponseCombo.FindStringExact(value);
                    }
                }

                if (DeviceInfo.btInfo.iOSAutoConnection.itemEnabled)
                {
                    string value;
                                if (DeviceInfo.btInfo.iOSAutoConnection.items.TryGetValue(Convert.ToInt32(DeviceInfo.btInfo.iOSAutoConnection.defaultVal), out value))
                    {
                        iosAutoConnectCombo.SelectedIndex = iosAutoConnectCombo.FindStringExact(value);
                    }
                }

                return true;
            }
            catch
            {
                string message = string.Format(Properties.Resources.ERR_MSG_UNKNOWN + "{0}" + Properties.Resources.ERR_AFTER_RESTART, "■SetDefaultInBluetooth");
                ShowMessage(message, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                return false;
            }
        }

        /// <summary>
        /// set default to display in LAN
        /// </summary>
        /// <returns></returns>
        private bool LoadLanSettingsToForm()
        {
            // LAN values come from DeviceInfo.lanInfo; the interface index for LAN is 1.
            try
            {
                // Returns true without touching any LAN control when the interface is unavailable.
                if (!IsInterfaceAvailable(1))
                {
                    return true;
                }

                // Saving the DHCP Information
                if (DeviceInfo.lanInfo.saveDHCPinfo.itemEnabled)
                {
                    string value;
                    // The same key-to-text lookup as the Bluetooth combos: a non-numeric default
                    // throws, and an unknown key changes nothing.
                    if (DeviceInfo.lanInfo.saveDHCPinfo.items.TryGetValue(Convert.ToInt32(DeviceInfo.lanInfo.saveDHCPinfo.defaultVal), out value))
                    {
                        SaveDhcpComboBox.SelectedIndex = SaveDhcpComboBox.FindStringExact(value);
                    }
                }

                // DHCP Timeout
                if (DeviceInfo.lanInfo.DHCPTimeout.itemEnabled)
                {
                    // An empty default disables both the text box and its label. The empty text is
                    // still written, so the box shows blank.
                    bool dhcpTimeoutEnabled = (DeviceInfo.lanInfo.DHCPTimeout.defaultVal != "");
                    dhcpTimeTextBox.Enabled = dhcpTimeoutEnabled;
                    dhcpTimeoutLabel.Enabled = dhcpTimeoutEnabled;
                    dhcpTimeTextBox.Text = DeviceInfo.lanInfo.DHCPTimeout.defaultVal;
                }

                // Receive Timeout
                if (DeviceInfo.lanInfo.receiveTimeout.itemEnabled)
                {
                    // Same rule as the DHCP timeout: an empty default greys out the field and its
                    // label.
                    bool receiveTimeoutEnabled = (DeviceInfo.lanInfo.receiveTimeout.defaultVal != "");
                    receiveTimeoutTextBox.Enabled = receiveTimeoutEnabled;
                    receiveTimeoutLabel.Enabled = receiveTimeoutEnabled;
                    receiveTimeoutTextBox.Text = DeviceInfo.lanInfo.receiveTimeout.defaultVal;
                }

                // Operation Mode
                int wParaInt;

                // This combo's Items are enumerated as KeyValuePair<int, string>. An item of any
                // other type would throw InvalidCastException and fall into the catch block.
                if (DeviceInfo.lanInfo.OperationMode.itemEnabled)
                {
                    // Find key value
                    foreach (KeyValuePair<int, string> pair in OperationModeComboBox.Items)
                    {
                        // The loop has no break, so if two keys matched, the last match would
                        // decide the selection.
                        wParaInt = pair.Key;

                        // The key is compared as text, so key 2 matches a default of "2" but not
                        // "02" or " 2".
                        if (wParaInt.ToString() == DeviceInfo.lanInfo.OperationMode.defaultVal)
                        {
                            // Display value corresponding to the key value specified in the combo box
                            OperationModeComboBox.SelectedIndex = OperationModeComboBox.FindStringExact(pair.Value);
                        }
                    }
                }

                // Wireless channel
                if (DeviceInfo.lanInfo.GHzChannel.itemEnabled)
                {
                    // Find key value
                    foreach (KeyValuePair<int, string> pair in GhzChannelComboBox.Items)
                    {
                        // Same key-as-text match as the operation mode, applied to the wireless
                        // channel list.
                        wParaInt = pair.Key;

                        if (wParaInt.ToString() == DeviceInfo.lanInfo.GHzChannel.defaultVal)
                        {
                            // Display value corresponding to the key value specified in the combo box
                            GhzChannelComboBox.SelectedIndex = GhzChannelComboBox.FindStringExact(pair.Value);
                        }
                    }
                }

                // SSID
                if (DeviceInfo.lanInfo.SSID.itemEnabled)
                {
                    // SSID, like the other free-text fields below, is copied unchanged with no
                    // check.
                    ssidTextBox.Text = DeviceInfo.lanInfo.SSID.defaultVal;
                }

                // Security Protocol
                if (DeviceInfo.lanInfo.SecurityProtocols.itemEnabled)
                {
                    // The layout of the security list is chosen by its item count, 3 or 6. Any
                    // other count falls to the final else and selects the first entry.
                    if (SecurityProtocolComboBox.Items.Count == 3)
                    {
                        // In the three-entry layout, a code such as "11:1" selects protocol index
                        // 2 and cipher index 1. The part before the colon picks the protocol and
                        // the suffix picks the cipher.
                        switch (DeviceInfo.lanInfo.SecurityProtocols.defaultVal)
                        {
                            case "0":
                                // "0" sets only the protocol, so the cipher combo keeps its
                                // previous selection.
                                SecurityProtocolComboBox.SelectedIndex = 0;
                                break;
                            case "10":
                                SecurityProtocolComboBox.SelectedIndex = 1;
                                cipherTypeComboBox.SelectedIndex = 0;
                                break;
                            case "10:1":
                                SecurityProtocolComboBox.SelectedIndex = 1;
                                cipherTypeComboBox.SelectedIndex = 1;
                                break;
                            case "11":
                                SecurityProtocolComboBox.SelectedIndex = 2;
                                cipherTypeComboBox.SelectedIndex = 0;
                                break;
                            case "11:1":
                                SecurityProtocolComboBox.SelectedIndex = 2;
                                cipherTypeComboBox.SelectedIndex = 1;
                                break;
                            // An unrecognised code selects the first protocol and leaves the
                            // cipher combo as it was.
                            default:
                                SecurityProtocolComboBox.SelectedIndex = 0;
                                break;
                        }
                    }
                    else if (SecurityProtocolComboBox.Items.Count == 6)
                    {
                        // The six-entry layout uses different codes for the same indexes. For
                        // example, "10" selects protocol index 2 here but index 1 in the
                        // three-entry layout.
                        switch (DeviceInfo.lanInfo.SecurityProtocols.defaultVal)
                        {
                            case "0":
                                SecurityProtocolComboBox.SelectedIndex = 0;
                                break;
                            case "8":
                                SecurityProtocolComboBox.SelectedIndex = 1;
                                break;
                            case "9":
                                SecurityProtocolComboBox.SelectedIndex = 2;
                                cipherTypeComboBox.SelectedIndex = 0;
                                break;
                            case "10":
                                SecurityProtocolComboBox.SelectedIndex = 2;
                                cipherTypeComboBox.SelectedIndex = 1;
                                break;
                            case "10:1":
                                SecurityProtocolComboBox.SelectedIndex = 3;
                                cipherTypeComboBox.SelectedIndex = 0;
                                break;
                            case "10:2":
                                SecurityProtocolComboBox.SelectedIndex = 3;
                                cipherTypeComboBox.SelectedIndex = 1;
                                break;
                            // From "10:3" on, the suffix drives AuthenticationComboBox instead of
                            // the cipher combo. For example, "10:4" selects protocol 4 and
                            // authentication index 1.
                            case "10:3":
                                SecurityProtocolComboBox.SelectedIndex = 4;
                                AuthenticationComboBox.SelectedIndex = 0;
                                break;
                            case "10:4":
                                SecurityProtocolComboBox.SelectedIndex = 4;
                                AuthenticationComboBox.SelectedIndex = 1;
                                break;
                            case "10:5":
                                SecurityProtocolComboBox.SelectedIndex = 5;
                                AuthenticationComboBox.SelectedIndex = 0;
                                break;
                            case "10:6":
                                SecurityProtocolComboBox.SelectedIndex = 5;
                                AuthenticationComboBox.SelectedIndex = 1;
                                break;
                            // An unknown code again falls back to index 0 and leaves the cipher
                            // and authentication combos unchanged.
                            default:
                                SecurityProtocolComboBox.SelectedIndex = 0;
                                break;
                        }
                    }
                    else
                    {
                        // Handles any list size other than 3 or 6.
                        SecurityProtocolComboBox.SelectedIndex = 0;
                    }
                }

                // USB IP address
                if (DeviceInfo.lanInfo.USBipAddress.itemEnabled)
                {
                    // The default is a decimal string of a 32-bit value. A non-numeric or negative
                    // string throws and ends in the catch block.
                    uint address = Convert.ToUInt32(DeviceInfo.lanInfo.USBipAddress.defaultVal);
                    byte ipaddress1 = (byte)((address >> 24) & 0xFF);
                    byte ipaddress2 = (byte)((address >> 16) & 0xFF);
                    byte ipaddress3 = (byte)((address >> 8) & 0xFF);
                    byte ipaddress4 = (byte)(address & 0xFF);

                    // The low byte goes to the first box. Example: "16885952" is 0x0101A8C0, so
                    // boxes 1 to 4 show 192, 168, 1, 1.
                    OctetBox1.Text = ipaddress4.ToString();
                    OctetBox2.Text = ipaddress3.ToString();
                    OctetBox3.Text = ipaddress2.ToString();
                    OctetBox4.Text = ipaddress1.ToString();
                }

                // Subnet mask
                if (DeviceInfo.lanInfo.SubnetMask.itemEnabled)
                {
                    // Same unpacking as the IP address: the decimal string is split into four
                    // bytes with shifts of 24, 16 and 8 bits.
                    uint address = Convert.ToUInt32(DeviceInfo.lanInfo.SubnetMask.defaultVal);
                    byte subnetmask1 = (byte)((address >> 24) & 0xFF);
                    byte subnetmask2 = (byte)((address >> 16) & 0xFF);
                    byte subnetmask3 = (byte)((address >> 8) & 0xFF);
                    byte subnetmask4 = (byte)(address & 0xFF);

                    // Low byte first again: 16777215 (0x00FFFFFF) shows as 255, 255, 255, 0 in
                    // boxes 5 to 8.
                    OctetBox5.Text = subnetmask4.ToString();
                    OctetBox6.Text = subnetmask3.ToString();
                    OctetBox7.Text = subnetmask2.ToString();
                    OctetBox8.Text = subnetmask1.ToString();
                }

                // Default gateway
                if (DeviceInfo.lanInfo.DefaultGateway.itemEnabled)
                {
                    // The default gateway uses the same decimal-to-octet conversion and byte order
                    // as the two fields above.
                    uint address = Convert.ToUInt32(DeviceInfo.lanInfo.DefaultGateway.defaultVal);
                    byte defaultgateway1 = (byte)((address >> 24) & 0xFF);
                    byte defaultgateway2 = (byte)((address >> 16) & 0xFF);
                    byte defaultgateway3 = (byte)((address >> 8) & 0xFF);
                    byte defaultgateway4 = (byte)(address & 0xFF);

                    // Boxes 9 to 12 receive the bytes from lowest to highest.
                    OctetBox9.Text = defaultgateway4.ToString();
                    OctetBox10.Text = defaultgateway3.ToString();
                    OctetBox11.Text = defaultgateway2.ToString();
                    OctetBox12.Text = defaultgateway1.ToString();
                }

                // DHCP
                if (DeviceInfo.lanInfo.DHCP.itemEnabled)
                {
                    // Find key value
                    foreach (KeyValuePair<int, string> pair in DhcpModeComboBox.Items)
                    {
                        // The DHCP mode uses the same key-as-text match as the operation mode and
                        // channel combos.
                        wParaInt = pair.Key;

                        if (wParaInt.ToString() == DeviceInfo.lanInfo.DHCP.defaultVal)
                        {
                            // Display value corresponding to the key value specified in the combo box
                            DhcpModeComboBox.SelectedIndex = DhcpModeComboBox.FindStringExact(pair.Value);
                        }
                    }
                }

                // Networkkey
                if (DeviceInfo.lanInfo.NetworkKey.itemEnabled)
                {
                    // The network key text is shown exactly as stored, with no masking here.
                    NetworkKeyTextBox.Text = DeviceInfo.lanInfo.NetworkKey.defaultVal;
                }

                // WEP transmit key number
                if (DeviceInfo.lanInfo.WEPKeyIndex.itemEnabled)
                {
                    // Find key value
                    foreach (KeyValuePair<int, string> pair in WepKeyIndexComboBox.Items)
                    {
                        // The WEP key index selection follows the same key-to-text matching loop.
                        wParaInt = pair.Key;

                        if (wParaInt.ToString() == DeviceInfo.lanInfo.WEPKeyIndex.defaultVal)
                        {
                            // Display value corresponding to the key value specified in the combo box
                            WepKeyIndexComboBox.SelectedIndex = WepKeyIndexComboBox.FindStringExact(pair.Value);
                        }
                    }
                }

                // WEP key
                if (DeviceInfo.lanInfo.WEPKey.itemEnabled)
                {
                    // The WEP key, user and password below are plain copies into their text boxes
                    // when enabled.
                    wepKeyTextBox.Text = DeviceInfo.lanInfo.WEPKey.defaultVal;
                }

                // User
                if (DeviceInfo.lanInfo.User.itemEnabled)
                {
                    userTextBox.Text = DeviceInfo.lanInfo.User.defaultVal;
                }

                // Password
                if (DeviceInfo.lanInfo.Password.itemEnabled)
                {
                    passwordTextBox.Text = DeviceInfo.lanInfo.Password.defaultVal;
                }

                // True means every enabled LAN field was filled, or was skipped because it had no
                // matching entry.
                return true;
            }
            catch
            {
                // The tag in this message identifies the LAN loader in the error text.
                string message = string.Format(Properties.Resources.ERR_MSG_UNKNOWN + "{0}" + Properties.Resources.ERR_AFTER_RESTART, "■SetDefaultInLAN_DAT");
                ShowMessage(message, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                return false;
            }
        }

        /// <summary>
        /// set default to display in USB
        /// </summary>
        /// <returns></returns>
        private bool LoadUsbSettingsToForm()
        {
            // USB uses interface index 2 and DeviceInfo.usbInfo.
            try
            {
                // Cleared before the availability check, so the free-input box is blank even when
                // the USB interface is skipped.
                inputSerialTextBox.Text = "";

                // Returns true after only clearing the text box when USB is unavailable.
                if (!IsInterfaceAvailable(2))
                {
                    return true;
                }

                // USB Serial Number
                if (DeviceInfo.usbInfo.iSerialNumber.itemEnabled)
                {
                    // The mode is recomputed from the free-input default on every call, and any
                    // earlier value of iSerialNumber.defaultVal is overwritten. Empty text gives
                    // 3, any other text gives 2.
                    if (DeviceInfo.usbInfo.settingInput.defaultVal == "")
                    {
                        // When the initial value of setting Free input is empty
                        DeviceInfo.usbInfo.iSerialNumber.defaultVal = 3;
                    }
                    else
                    {
                        // When the initial value of setting Free input exists
                        DeviceInfo.usbInfo.iSerialNumber.defaultVal = 2;
                    }

                    // Each case checks whether its option's item is enabled and falls back to the
                    // current-serial radio when it is not.
                    switch (DeviceInfo.usbInfo.iSerialNumber.defaultVal)
                    {
                        case 0:
                            // If there is a current setting value
                            if (DeviceInfo.usbInfo.settingCurrent.itemEnabled != false)
                            {
                                // Both branches of this case check the same radio.
                                currentSerialRadio.Checked = true;
                            }
                            else
                            {
                                // If there is no current setting value
                                currentSerialRadio.Checked = true;
                            }
                            break;

                        case 1:
                            // If there is a Use printer serial number
                            if (DeviceInfo.usbInfo.settingUsePrinterSerialNum.itemEnabled != false)
                            {
                                // Uses the printer serial number option only when
                                // settingUsePrinterSerialNum is enabled.
                                printerSerialRadio.Checked = true;
                            }
                            else
                            {
                                currentSerialRadio.Checked = true;
                            }
                            break;

                        case 2:
                            // If there is a field input
                            if (DeviceInfo.usbInfo.settingInput.itemEnabled != false)
                            {
                                // Mode 2 checks the free input radio and shows the stored input
                                // text.
                                inputSerialRadio.Checked = true;
                                // The text box is filled only in this branch; every other branch
                                // leaves it at the empty string set at the top.
                                inputSerialTextBox.Text = DeviceInfo.usbInfo.settingInput.defaultVal;
                            }
                            else
                            {
                                currentSerialRadio.Checked = true;
                            }
                            break;

                        // Mode 3 is chosen above when the free-input default is empty.
                        case 3:
                            // If it is set to delete
                            if (DeviceInfo.usbInfo.settingClear.itemEnabled != false)
                            {
                                // Falls back to the current-serial radio when settingClear is
                                // disabled.
                                clearSerialRadio.Checked = true;
                            }
                            else
                            {
                                currentSerialRadio.Checked = true;
                            }
                            break;

                        default:
                            // Any mode outside 0 to 3 shows the current setting.
                            currentSerialRadio.Checked = true;
                            break;
                    }
                }

                return true;
            }
            catch
            {
                // The tag here identifies the USB loader.
                string message = string.Format(Properties.Resources.ERR_MSG_UNKNOWN + "{0}" + Properties.Resources.ERR_AFTER_RESTART, "■SetDefaultInUSB");
                ShowMessage(message, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                return false;
            }
        }

        /// <summary>
        /// set default to display in Serial
        /// </summary>
        /// <returns></returns>
        private bool LoadSerialSettingsToForm()
        {
            // Serial uses interface index 3 and DeviceInfo.serialInfo.
            try
            {
                // Returns true without touching any serial control when the interface is
                // unavailable.
                if (!IsInterfaceAvailable(3))
                {
                    return true;
                }

                // Baud rate
                if (DeviceInfo.serialInfo.baudRate.itemEnabled || (!DeviceInfo.serialInfo.baudRate.itemEnabled && DeviceInfo.serialInfo.baudRate.items.Count != 0))
                {
                    string value;
                                // As elsewhere, a non-numeric default throws and an unknown key
                                // leaves the combo unchanged.
                                if (DeviceInfo.serialInfo.baudRate.items.TryGetValue(Convert.ToInt32(DeviceInfo.serialInfo.baudRate.defaultVal), out value))
                    {
                        // Display value corresponding to the key value specified in the combo box
                        BaudRateComboBox.SelectedIndex = BaudRateComboBox.FindStringExact(value);
                    }
                }

                // Parity Selectioe
                if (DeviceInfo.serialInfo.parity.itemEnabled || (!DeviceInfo.serialInfo.parity.itemEnabled && DeviceInfo.serialInfo.parity.items.Count != 0))
                {
                    string value;
                                // Parity uses the same lookup and the same enabled-or-has-items
                                // rule as the baud rate.
                                if (DeviceInfo.serialInfo.parity.items.TryGetValue(Convert.ToInt32(DeviceInfo.serialInfo.parity.defaultVal), out value))
                    {
                        // Display value corresponding to the key value specified in the combo box
                        ParityComboBox.SelectedIndex = ParityComboBox.FindStringExact(value);
                    }
                }

                // Reply for state of devergence
                if (DeviceInfo.serialInfo.busyConditions.itemEnabled)
                {
                    string value;
                                // From here on, every serial field is loaded only when its
                                // itemEnabled flag is true.
                                if (DeviceInfo.serialInfo.busyConditions.items.TryGetValue(Convert.ToInt32(DeviceInfo.serialInfo.busyConditions.defaultVal), out value))
                    {
                        // Display value corresponding to the key value specified in the combo box
                        BusyConditionsComboBox.SelectedIndex = BusyConditionsComboBox.FindStringExact(value);
                    }
                }

                // Flow Control
                if (DeviceInfo.serialInfo.flowControl.itemEnabled)
                {
                    string value;
                                // Flow control maps its numeric default to display text through
                                // items, as above.
                                if (DeviceInfo.serialInfo.flowControl.items.TryGetValue(Convert.ToInt32(DeviceInfo.serialInfo.flowControl.defaultVal), out value))
                    {
                        // Display value corresponding to the key value specified in the combo box
                        FlowControlComboBox.SelectedIndex = FlowControlComboBox.FindStringExact(value);
                    }
                }

                // Printer busy signal setting (Serial devergence-DSR)
                if (DeviceInfo.serialInfo.printerBusy.itemEnabled)
                {
                    string value;
                                // The printer busy signal default is looked up by its numeric key.
                                if (DeviceInfo.serialInfo.printerBusy.items.TryGetValue(Convert.ToInt32(DeviceInfo.serialInfo.printerBusy.defaultVal), out value))
                    {
                        // Display value corresponding to the key value specified in the combo box
                        PrinterBusyComboBox.SelectedIndex = PrinterBusyComboBox.FindStringExact(value);
                    }
                }

                // Host busy signal(Serial devergence-DTR)
                if (DeviceInfo.serialInfo.hostBusy.itemEnabled)
                {
                    string value;
                                // The host busy signal default is looked up the same way.
                                if (DeviceInfo.serialInfo.hostBusy.items.TryGetValue(Convert.ToInt32(DeviceInfo.serialInfo.hostBusy.defaultVal), out value))
                    {
                        // Display value corresponding to the key value specified in the combo box
                        HostBusyComboBox.SelectedIndex = HostBusyComboBox.FindStringExact(value);
                    }
                }

                // BREAK signal processing
                if (DeviceInfo.serialInfo.Break.itemEnabled)
                {
                    string value;
                                // The BREAK handling default is looked up the same way.
                                if (DeviceInfo.serialInfo.Break.items.TryGetValue(Convert.ToInt32(DeviceInfo.serialInfo.Break.defaultVal), out value))
                    {
                        // Display value corresponding to the key value specified in the combo box
                        BreakComboBox.SelectedIndex = BreakComboBox.FindStringExact(value);
                    }
                }

                // Busy yield number
                if (DeviceInfo.serialInfo.busyThreshold.itemEnabled)
                {
                    string value;
                                // The busy threshold is a dictionary-backed combo like the rest,
                                // not a free number field.
                                if (DeviceInfo.serialInfo.busyThreshold.items.TryGetValue(Convert.ToInt32(DeviceInfo.serialInfo.busyThreshold.defaultVal), out value))
                    {
                        // Display value corresponding to the key value specified in the combo box
                        BusyThresholdComboBox.SelectedIndex = BusyThresholdComboBox.FindStringExact(value);
                    }
                }

                // Reached only if no lookup or conversion threw.
                return true;
            }
            catch
            {
                // The tag here identifies the serial loader.
                string message = string.Format(Properties.Resources.ERR_MSG_UNKNOWN + "{0}" + Properties.Resources.ERR_AFTER_RESTART, "■SetDefaultInSerial");
                ShowMessage(message, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                return false;
            }
        }
    }
}
