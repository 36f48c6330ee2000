/*
 * Moves the printer's Bluetooth and LAN settings between the form's controls, in-memory command
 * buffers and disk. RequestDeviceInfo queues get commands, and LoadSettingsToForm copies the
 * values held in receivedData into the controls. ApplyDeviceSettings and ApplyLanSettings build
 * set commands. They either copy them into the byte-array fields of LegacyCommandData or
 * FileCommandData, or append them straight to OutgoingBuffer. SaveFile concatenates those fields
 * into a file, and ReadLegacyFile reads a legacy-layout file back field by field. The settings
 * methods first ask IsInterfaceAvailable, then choose a command dialect from DeviceInfo's
 * LegacyCommandPrinter and SLPCommandPrinter flags, and they catch exceptions and report them
 * through ShowMessage.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BelreNia.Properties;

namespace BelreNia {
    public partial class MainForm : Form {
        /// <summary>
        /// Reads a legacy settings file into fileData one field at a time. Each field's length
        /// comes from the byte array it already holds, so the caller must pass arrays sized to the
        /// file layout. Returns true only when the file opened and the fields together took exactly
        /// 346 bytes; otherwise it shows an error box and returns false. Any exception ends in the
        /// open-error message, including a missing file, a refused open or a null field array.
        /// </summary>
        private bool ReadLegacyFile(string path, ref LegacyFileStruct fileData) {
            System.IO.FileStream stream = null;
            System.IO.BinaryReader reader = null;

            try {
                int totalSize = 0;
                // FileShare.ReadWrite lets the file be opened even while another handle holds it
                // open for writing.
                stream = System.IO.File.Open(path, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
                reader = new System.IO.BinaryReader(stream);

                // Fields are visited in the order GetFields returns them, which is the same order
                // SaveFile writes them in; that shared order is what lets a saved legacy file be
                // read back.
                foreach (System.Reflection.FieldInfo field in typeof(LegacyFileStruct).GetFields()) {
                    // ReadBytes returns fewer bytes at end of file without throwing, so a short
                    // file leaves shorter arrays in the fields.
                    byte[] current = (byte[])field.GetValue(fileData); field.SetValue(fileData, reader.ReadBytes(current.Length)); totalSize += ((byte[])field.GetValue(fileData)).Length;
                }

                // totalSize adds up the bytes actually read, so a short file fails this check.
                if (totalSize != 346) {
                    string message = String.Format(Resources.ERR_MSG_FILE_READ_SIZE);
                    ShowMessage(message, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                    return false;
                }

                return true;
            } catch (Exception) {
                // Every exception from the try block lands here, so this open-error text also
                // covers failures after the file was opened.
                string message = String.Format(Resources.ERR_MSG_FILE_OPEN);
                ShowMessage(message, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                return false;
            } finally {
                // Both null checks cover a failure before the object was created, for example when
                // File.Open throws; BinaryReader.Close also closes the stream it wraps.
                if (reader != null)
                    reader.Close();

                if (stream != null)
                    stream.Close();
            }
        }

        /// <summary>
        /// Writes the current command data to path as one flat byte block. It uses the legacy
        /// layout when DeviceInfo.LegacyCommandPrinter is set, otherwise the FileStruct layout. The
        /// bytes come from LegacyCommandData or FileCommandData, so whatever ApplyDeviceSettings
        /// and ApplyLanSettings last stored there is what gets saved. A failure only shows a
        /// message box; the caller gets no result.
        /// </summary>
        private void SaveFile(string path) {
            System.IO.FileStream stream = null;
            System.IO.BinaryWriter writer = null;

            try {
                // FileMode.Create replaces any existing file at path, and FileShare.None keeps
                // other handles out until the finally block closes it.
                stream = System.IO.File.Open(path, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None);
                writer = new System.IO.BinaryWriter(stream);

                if (DeviceInfo.LegacyCommandPrinter) {
                    // Each field holds one prebuilt command as a byte array. Concatenating them in
                    // GetFields order gives the layout ReadLegacyFile expects, with no separators
                    // or length prefixes between fields.
                    System.Reflection.FieldInfo[] fields = typeof(LegacyFileStruct).GetFields();
                    List<byte> bytes = new List<byte>();

                    foreach (System.Reflection.FieldInfo field in fields) {
                        bytes.AddRange((byte[])field.GetValue(LegacyCommandData));
                    }

                    // The whole block is written in a single call once every field has been
                    // gathered.
                    writer.Write(bytes.ToArray());
                } else {
                    // Same concatenation for non-legacy printers, using FileStruct's field order
                    // and the arrays in FileCommandData.
                    System.Reflection.FieldInfo[] fields = typeof(FileStruct).GetFields();
                    List<byte> bytes = new List<byte>();

                    foreach (System.Reflection.FieldInfo field in fields) {
                        bytes.AddRange((byte[])field.GetValue(FileCommandData));
                    }

                    writer.Write(bytes.ToArray());
                }
            } catch (Exception) {
                string message = String.Format(Resources.ERR_MSG_FILE_SAVE);
                ShowMessage(message, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
            } finally {
                if (writer != null)
                    writer.Close();

                if (stream != null)
                    stream.Close();
            }
        }

        /// <summary>
        /// Decodes a number whose bytes are each spread over two input bytes, using only the low
        /// nibble of each input byte. Returns 0 when the length is odd or the first byte's high
        /// nibble is not 0xE. Callers therefore cannot tell a rejected input from a decoded value
        /// of 0.
        /// </summary>
        private ulong ReadPackedValue(byte[] data) {
            int index = 0;
            ulong result = 0;
            int length = data.Length;

            if (length % 2 != 0) {
                return 0;
            }

            // Only the first byte's high nibble is tested; the high nibbles of the remaining bytes
            // are masked off without being checked.
            if ((data[0] & 0xf0) != 0xE0) {
                return 0;
            }

            // Each pair builds one output byte: the first byte's low nibble gives the low half and
            // the second byte's gives the high half. Pair i is placed at bits 8*i, so the result
            // is little-endian. Example: {0xE4, 0xE3, 0xE1, 0xE2} gives 0x34 from the first pair
            // and 0x21 from the second, so 0x34 + 0x2100 = 0x2134.
            while (index * 2 < length) {
                ulong value = (ulong)(data[index * 2] & 0x0f);
                value += (ulong)((data[index * 2 + 1] & 0x0f) << 4);
                result += (value << (8 * (index++)));
            }

            return result;
        }

        /// <summary>
        /// Turns the Bluetooth controls into set commands for the printer's dialect. Legacy
        /// printers get commands copied into LegacyCommandData fields, SLP printers get commands
        /// appended to OutgoingBuffer, and all others get commands copied into FileCommandData
        /// fields. Only items DeviceInfo marks as enabled are handled, and an empty name or PIN box
        /// leaves its field or the buffer untouched. Returns without doing anything when Bluetooth
        /// settings are not available.
        /// </summary>
        private void ApplyDeviceSettings() {
            try {
                if (!IsInterfaceAvailable(0))
                    return;

                if (DeviceInfo.LegacyCommandPrinter) {
                    if (DeviceInfo.btInfo.deviceName.itemEnabled) {
                        if (deviceNameBox.Text.Length != 0) {
                            // Encoding.ASCII replaces any character outside ASCII with '?', so the
                            // name is stored as one byte per character.
                            byte[] nameBytes = System.Text.Encoding.ASCII.GetBytes(deviceNameBox.Text);
                            // The built command is stored in LegacyCommandData rather than sent
                            // here; SaveFile is what writes LegacyCommandData out.
                            BuildLegacyBluetoothInfoCommand(0x35, nameBytes).CopyTo(LegacyCommandData.btDeviceName);
                        }
                    }

                    if (DeviceInfo.btInfo.pinCode.itemEnabled) {
                        if (passkeyTextBox.Text.Length != 0) {
                            byte[] pinBytes = System.Text.Encoding.ASCII.GetBytes(passkeyTextBox.Text);
                            BuildLegacyBluetoothInfoCommand(0x38, pinBytes).CopyTo(LegacyCommandData.pinCode);
                        }
                    }

                    // 0xF8 keeps bits 3 to 7 of legacyBtFlags and clears bits 0 to 2, which the
                    // three combos below may set again. A disabled item therefore ends with its
                    // bit at 0 rather than at its earlier value. Example: legacyBtFlags 0xFF, with
                    // the security and iOS combos on key 0 and the inquiry combo on key 1, gives
                    // 0xF8 | 0x02 | 0x01 = 0xFB.
                    byte flags = 0xF8;
                    flags = (byte)(legacyBtFlags & flags);

                    if (DeviceInfo.btInfo.securityMode.itemEnabled) {
                        // Unboxing SelectedItem to a KeyValuePair throws when nothing is selected,
                        // and the catch at the end then reports an unknown error.
                        KeyValuePair<int, string> selected = (KeyValuePair<int, string>)(securityModeCombo.SelectedItem);
                        // Key 0 sets the bit; any other key leaves it clear.
                        if (selected.Key == 0)
                            flags |= 0x02;
                    }

                    if (DeviceInfo.btInfo.inquiryResponse.itemEnabled) {
                        KeyValuePair<int, string> selected = (KeyValuePair<int, string>)(inquiryResponseCombo.SelectedItem);
                        if (selected.Key == 0)
                            flags |= 0x04;
                    }

                    if (DeviceInfo.btInfo.iOSAutoConnection.itemEnabled) {
                        KeyValuePair<int, string> selected = (KeyValuePair<int, string>)(iosAutoConnectCombo.SelectedItem);
                        if (selected.Key == 0)
                            flags |= 0x01;
                    }

                    // The combined flags travel as a one-byte payload.
                    byte[] functionData = { flags, };
                    BuildChangeFunctionSettingsCommand(0xA7, functionData).CopyTo(LegacyCommandData.LegacyFunction);
                } else if (DeviceInfo.SLPCommandPrinter) {
                    if (DeviceInfo.btInfo.deviceName.itemEnabled) {
                        if (deviceNameBox.Text.Length != 0) {
                            byte[] nameBytes = System.Text.Encoding.ASCII.GetBytes(deviceNameBox.Text);
                            // The SLP dialect sends the name with a trailing 0x00, so "AB" becomes
                            // {0x41, 0x42, 0x00}.
                            byte[] terminated = new byte[nameBytes.Length + 1];
                            Array.Copy(nameBytes, terminated, nameBytes.Length);
                            terminated[terminated.Length - 1] = 0x00;
                            byte[] command = BuildBluetoothInfoCommand(Command_SLP.FW_SETTING_NUM_SLP_BT_SETDEVICENAME, terminated).ToArray();
                            // SLP commands go straight to OutgoingBuffer instead of into a file
                            // field, so this branch changes nothing that SaveFile writes.
                            OutgoingBuffer.AddRange(command);
                        }
                    }

                    if (DeviceInfo.btInfo.pinCode.itemEnabled) {
                        if (passkeyTextBox.Text.Length != 0) {
                            byte[] pinBytes = System.Text.Encoding.ASCII.GetBytes(passkeyTextBox.Text);
                            // The PIN gets the same trailing 0x00 as the name.
                            byte[] terminated = new byte[pinBytes.Length + 1];
                            Array.Copy(pinBytes, terminated, pinBytes.Length);
                            terminated[terminated.Length - 1] = 0x00;
                            byte[] command = BuildBluetoothInfoCommand(Command_SLP.FW_SETTING_NUM_SLP_BT_SETPINCODE, terminated).ToArray();
                            OutgoingBuffer.AddRange(command);
                        }
                    }

                    // 0xFA clears bits 0 and 2 only; bit 1 stays as it was in slpBtFlags, since
                    // this path has no security-mode combo of its own.
                    byte flags = 0xFA;
                    flags = (byte)(slpBtFlags & flags);

                    if (DeviceInfo.btInfo.inquiryResponse.itemEnabled) {
                        KeyValuePair<int, string> selected = (KeyValuePair<int, string>)(inquiryResponseCombo.SelectedItem);
                        if (selected.Key == 0)
                            flags |= 0x04;
                    }

                    if (DeviceInfo.btInfo.iOSAutoConnection.itemEnabled) {
                        KeyValuePair<int, string> selected = (KeyValuePair<int, string>)(iosAutoConnectCombo.SelectedItem);
                        if (selected.Key == 0)
                            flags |= 0x01;
                    }

                    byte[] settingsData = { flags, };
                    // The flags byte is wrapped by BuildBluetoothSettingsCommand, not by the info
                    // builder used for the name and PIN.
                    byte[] settingsCommand = BuildBluetoothSettingsCommand(settingsData).ToArray();
                    OutgoingBuffer.AddRange(settingsCommand);
                } else {
                    if (DeviceInfo.btInfo.deviceName.itemEnabled) {
                        if (deviceNameBox.Text.Length != 0) {
                            byte[] nameBytes = System.Text.Encoding.ASCII.GetBytes(deviceNameBox.Text);
                            // Unlike the SLP branch, the name is stored here without a trailing
                            // 0x00.
                            BuildBluetoothInfoCommand(Command.PARAM_SET, Command.FW_SETTING_NUM_BT_DEVICENAME, nameBytes).CopyTo(FileCommandData.btDeviceName);
                        }
                    }

                    if (DeviceInfo.btInfo.securityMode.itemEnabled) {
                        KeyValuePair<int, string> selected = (KeyValuePair<int, string>)(securityModeCombo.SelectedItem);
                        // Here each combo sends its own key as a value instead of setting a flag
                        // bit. In an unchecked context the (byte) cast keeps only the low eight
                        // bits of the key.
                        byte[] value = { (byte)selected.Key, };
                        BuildBluetoothInfoCommand(Command.PARAM_SET, Command.FW_SETTING_NUM_BT_SECURITYMODE, value).CopyTo(FileCommandData.securityMode);
                    }

                    if (DeviceInfo.btInfo.associationModel.itemEnabled) {
                        KeyValuePair<int, string> selected = (KeyValuePair<int, string>)(associationModelCombo.SelectedItem);
                        byte[] value = { (byte)selected.Key, };
                        BuildBluetoothInfoCommand(Command.PARAM_SET, Command.FW_SETTING_NUM_BT_ASSOCIATION, value).CopyTo(FileCommandData.associationModel);
                    }

                    if (DeviceInfo.btInfo.profileMode.itemEnabled) {
                        KeyValuePair<int, string> selected = (KeyValuePair<int, string>)(profileModeCombo.SelectedItem);
                        byte[] value = { (byte)selected.Key, };
                        BuildBluetoothInfoCommand(Command.PARAM_SET, Command.FW_SETTING_NUM_BT_PROFILE, value).CopyTo(FileCommandData.profileMode);
                    }

                    if (DeviceInfo.btInfo.pinCode.itemEnabled) {
                        if (passkeyTextBox.Text.Length != 0) {
                            byte[] pinBytes = System.Text.Encoding.ASCII.GetBytes(passkeyTextBox.Text);
                            BuildBluetoothInfoCommand(Command.PARAM_SET, Command.FW_SETTING_NUM_BT_PINCODE, pinBytes).CopyTo(FileCommandData.pinCode);
                        }
                    }

                    if (DeviceInfo.btInfo.inquiryResponse.itemEnabled) {
                        KeyValuePair<int, string> selected = (KeyValuePair<int, string>)(inquiryResponseCombo.SelectedItem);
                        byte[] value = { (byte)selected.Key, };
                        BuildBluetoothInfoCommand(Command.PARAM_SET, Command.FW_SETTING_NUM_BT_INQUIRYRESPONSE, value).CopyTo(FileCommandData.inquiryResponse);
                    }

                    if (DeviceInfo.btInfo.iOSAutoConnection.itemEnabled) {
                        KeyValuePair<int, string> selected = (KeyValuePair<int, string>)(iosAutoConnectCombo.SelectedItem);
                        byte[] value = { (byte)selected.Key, };
                        BuildBluetoothInfoCommand(Command.PARAM_SET, Command.FW_SETTING_NUM_BT_IOSAUTO, value).CopyTo(FileCommandData.iOSAutConnection);
                    }
                }
            } catch {
                // The method name is appended to the unknown-error text so the message shows which
                // step failed.
                string message = String.Format(Resources.ERR_MSG_UNKNOWN + "[ApplyDeviceSettings]");
                ShowMessage(message, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Copies the values in receivedData into the Bluetooth controls, for items DeviceInfo
        /// marks as enabled. Combo values in receivedData are strings compared with each item's
        /// integer Key through ToString, so "1" matches key 1. A value that matches no key leaves
        /// the combo's selection as it was. Returns without doing anything when Bluetooth settings
        /// are not available.
        /// </summary>
        private void LoadSettingsToForm() {
            try {
                if (!IsInterfaceAvailable(0))
                    return;

                int key;

                if (DeviceInfo.btInfo.deviceName.itemEnabled) {
                    deviceNameBox.Text = receivedData.deviceName;
                }

                if (DeviceInfo.btInfo.securityMode.itemEnabled) {
                    // The loop does not stop at a match. SelectedIndex is set through
                    // FindStringExact on the item's Value text, which picks the first item whose
                    // text matches.
                    foreach (KeyValuePair<int, string> item in securityModeCombo.Items) {
                        key = item.Key;
                        if (key.ToString() == receivedData.securityMode) {
                            securityModeCombo.SelectedIndex = securityModeCombo.FindStringExact(item.Value);
                        }
                    }
                }

                if (DeviceInfo.btInfo.associationModel.itemEnabled) {
                    foreach (KeyValuePair<int, string> item in associationModelCombo.Items) {
                        key = item.Key;
                        if (key.ToString() == receivedData.associationModel) {
                            associationModelCombo.SelectedIndex = associationModelCombo.FindStringExact(item.Value);
                            // Landing on index 1 in the association combo also resets
                            // PrinterSelection to 0.
                            if (associationModelCombo.SelectedIndex == 1)
                                PrinterSelection = 0;
                        }
                    }
                }

                if (DeviceInfo.btInfo.profileMode.itemEnabled) {
                    foreach (KeyValuePair<int, string> item in profileModeCombo.Items) {
                        key = item.Key;
                        if (key.ToString() == receivedData.profileMode) {
                            profileModeCombo.SelectedIndex = profileModeCombo.FindStringExact(item.Value);
                        }
                    }
                }

                if (DeviceInfo.btInfo.inquiryResponse.itemEnabled) {
                    foreach (KeyValuePair<int, string> item in inquiryResponseCombo.Items) {
                        key = item.Key;
                        if (key.ToString() == receivedData.inquiryReponse) {
                            inquiryResponseCombo.SelectedIndex = inquiryResponseCombo.FindStringExact(item.Value);
                        }
                    }
                }

                if (DeviceInfo.btInfo.iOSAutoConnection.itemEnabled) {
                    foreach (KeyValuePair<int, string> item in iosAutoConnectCombo.Items) {
                        key = item.Key;
                        if (key.ToString() == receivedData.iOSAutoConnect) {
                            iosAutoConnectCombo.SelectedIndex = iosAutoConnectCombo.FindStringExact(item.Value);
                        }
                    }
                }
            } catch {
                string message = String.Format(Resources.ERR_MSG_UNKNOWN + "[LoadSettingsToForm]");
                ShowMessage(message, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
            }
        }

        // Check connection-specific settings availability
        private bool IsInterfaceAvailable(int interfaceType) {
            // Returns whether settings for interface code 0 to 3 (BT, LAN, USB, serial) can be
            // used. The device must support the interface at all, and an unknown code returns
            // false. Example: while connected over LAN (PortType 1), asking for Bluetooth (0) is
            // true only if BT is supported, hasOtherConnection is set and availableConnections
            // contains 0.
            switch (interfaceType) {
            case 0:     // BT
                if (!DeviceInfo.btInfo.IFSupported) {
                    return false;
                }
                break;
            case 1:     // LAN
                if (!DeviceInfo.lanInfo.IFSupported) {
                    return false;
                }
                break;
            case 2:     // USB
                if (!DeviceInfo.usbInfo.IFSupported) {
                    return false;
                }
                break;
            case 3:     // SERIAL
                if (!DeviceInfo.serialInfo.IFSupported) {
                    return false;
                }
                break;
            default:
                return false;
            }

            Boolean avail = false;

            // The interface currently in use is always available. Any other interface needs
            // hasOtherConnection and must appear in availableConnections.
            if (PortType != interfaceType) {
                if (!DeviceInfo.hasOtherConnection)
                    return false;

                foreach (int connection in DeviceInfo.availableConnections) {
                    if ((connection != PortType) && (connection == interfaceType)) {
                        avail = true;
                        break;
                    }
                }
            } else {
                avail = true;
            }

            return avail;
        }

        /// <summary>
        /// Queues get commands asking the printer for its current Bluetooth settings, each tagged
        /// with a CommandId naming the setting. Returns true both when requests were queued and
        /// when Bluetooth settings are not available. Returns false only when an exception was
        /// caught.
        /// </summary>
        private Boolean RequestDeviceInfo() {
            try {
                if (!IsInterfaceAvailable(0)) {
                    return true;
                }

                // Get commands carry an empty payload.
                byte[] empty = new byte[0];

                if (DeviceInfo.LegacyCommandPrinter) {
                    // Issue request of retrieving current BT configuration
                    if (DeviceInfo.btInfo.deviceName.itemEnabled) {
                        byte[] command = BuildLegacyBluetoothInfoCommand(0x34, empty).ToArray();
                        QueueCommand(command, CommandId.BtDeviceName);
                    }

                    // On legacy printers the function-settings request is queued unconditionally,
                    // unlike the name request above it.
                    byte[] functionCommand = BuildGetFunctionSettingsCommand().ToArray();
                    QueueCommand(functionCommand, CommandId.BtApplicationData);
                } else if (DeviceInfo.SLPCommandPrinter) {
                    // On SLP printers the flags request is queued first, followed by the name
                    // request when that item is enabled.
                    byte[] command = CreateBluetoothNewSettingCommand(Command_SLP.FW_SETTING_NUM_SLP_BT_GETFUNCTIONSETTING).ToArray();
                    QueueCommand(command, CommandId.BtSettingFlags);

                    if (DeviceInfo.btInfo.deviceName.itemEnabled) {
                        byte[] nameCommand = BuildBluetoothInfoCommand(Command_SLP.FW_SETTING_NUM_SLP_BT_GETDEVICENAME, empty).ToArray();
                        QueueCommand(nameCommand, CommandId.BtDeviceName);
                    }
                } else {
                    // Issue request of retrieving current BT configuration
                    if (DeviceInfo.btInfo.deviceName.itemEnabled) {
                        // Other printers get one request per enabled item; the PIN code has no get
                        // request in this branch.
                        byte[] command = BuildBluetoothInfoCommand(Command.PARAM_GET, Command.FW_SETTING_NUM_BT_DEVICENAME, empty).ToArray();
                        QueueCommand(command, CommandId.BtDeviceName);
                    }

                    if (DeviceInfo.btInfo.securityMode.itemEnabled) {
                        byte[] command = BuildBluetoothInfoCommand(Command.PARAM_GET, Command.FW_SETTING_NUM_BT_SECURITYMODE, empty).ToArray();
                        QueueCommand(command, CommandId.BtSecurityMode);
                    }

                    if (DeviceInfo.btInfo.associationModel.itemEnabled) {
                        byte[] command = BuildBluetoothInfoCommand(Command.PARAM_GET, Command.FW_SETTING_NUM_BT_ASSOCIATION, empty).ToArray();
                        QueueCommand(command, CommandId.BtAssociationModel);
                    }

                    if (DeviceInfo.btInfo.profileMode.itemEnabled) {
                        byte[] command = BuildBluetoothInfoCommand(Command.PARAM_GET, Command.FW_SETTING_NUM_BT_PROFILE, empty).ToArray();
                        QueueCommand(command, CommandId.BtProfileMode);
                    }

                    if (DeviceInfo.btInfo.inquiryResponse.itemEnabled) {
                        byte[] command = BuildBluetoothInfoCommand(Command.PARAM_GET, Command.FW_SETTING_NUM_BT_INQUIRYRESPONSE, empty).ToArray();
                        QueueCommand(command, CommandId.BtInquiryResponse);
                    }

                    if (DeviceInfo.btInfo.iOSAutoConnection.itemEnabled) {
                        byte[] command = BuildBluetoothInfoCommand(Command.PARAM_GET, Command.FW_SETTING_NUM_BT_IOSAUTO, empty).ToArray();
                        QueueCommand(command, CommandId.BtIosAutoConnect);
                    }
                }

                return true;
            } catch {
                string message = String.Format(Resources.ERR_MSG_UNKNOWN + "[RequestDeviceInfo]");
                ShowMessage(message, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                return false;
            }
        }

        /// <summary>
        /// Turns the LAN controls into set commands. The DHCP-save setting and the two timeouts are
        /// copied into FileCommandData fields in every mode. The wireless settings are built only
        /// when mode is 1 and are appended to OutgoingBuffer. Returns without doing anything when
        /// LAN settings are not available or the printer uses the legacy command set.
        /// </summary>
        private void ApplyLanSettings(int mode) {
            try {
                if (!IsInterfaceAvailable(1))
                    return;

                if (DeviceInfo.LegacyCommandPrinter) {
                    return;
                }

                if (DeviceInfo.lanInfo.saveDHCPinfo.itemEnabled) {
                    KeyValuePair<int, string> selected = (KeyValuePair<int, string>)(SaveDhcpComboBox.SelectedItem);
                    byte[] value = { (byte)selected.Key, };
                    BuildLanInfoCommand(Command.PARAM_SET, Command.FW_SETTING_NUM_WL_SAVEDHCP, value).CopyTo(FileCommandData.saveDHCP);
                }
                
                if (DeviceInfo.lanInfo.DHCPTimeout.itemEnabled) {
                    if (dhcpTimeTextBox.Text.Length != 0) {
                        // The text is parsed as an int and its BitConverter bytes are cut to the
                        // first two, which on a little-endian machine keeps the low 16 bits.
                        // Example: "300" is 0x012C and gives {0x2C, 0x01}, while 70000 keeps only
                        // 0x1170. Non-numeric text throws and ends in the catch.
                        byte[] value = BitConverter.GetBytes(int.Parse(dhcpTimeTextBox.Text));
                        Array.Resize(ref value, 2);
                        BuildLanInfoCommand(Command.PARAM_SET, Command.FW_SETTING_NUM_WL_DHCPTIMEOUT, value).CopyTo(FileCommandData.DHCPTimeout);
                    }
                }

                if (DeviceInfo.lanInfo.receiveTimeout.itemEnabled) {
                    if (receiveTimeoutTextBox.Text.Length != 0) {
                        // Encoded the same way as the DHCP timeout, two bytes taken from the
                        // parsed int.
                        byte[] value = BitConverter.GetBytes(int.Parse(receiveTimeoutTextBox.Text));
                        Array.Resize(ref value, 2);
                        BuildLanInfoCommand(Command.PARAM_SET, Command.FW_SETTING_NUM_WL_RECEIVETIMEOUT, value).CopyTo(FileCommandData.receiveTimeout);
                    }
                }

                // Only mode 1 sends the wireless settings below; other modes stop after the three
                // stored fields.
                if (mode == 1) {
                    if (DeviceInfo.lanInfo.OperationMode.itemEnabled) {
                        KeyValuePair<int, string> selected = (KeyValuePair<int, string>)(OperationModeComboBox.SelectedItem);
                        byte[] value = { (byte)selected.Key, };
                        byte[] command = BuildLanInfoCommand(Command.PARAM_SET, Command.FW_SETTING_NUM_WL_MODE, value).ToArray();
                        OutgoingBuffer.AddRange(command);
                    }

                    if (DeviceInfo.lanInfo.SSID.itemEnabled) {
                        if (ssidTextBox.Text.Length != 0) {
                            byte[] value = System.Text.Encoding.ASCII.GetBytes(ssidTextBox.Text);
                            byte[] command = BuildLanInfoCommand(Command.PARAM_SET, Command.FW_SETTING_NUM_WL_SSID, value).ToArray();
                            OutgoingBuffer.AddRange(command);
                        }
                    }

                    if (DeviceInfo.lanInfo.GHzChannel.itemEnabled) {
                        KeyValuePair<int, string> selected = (KeyValuePair<int, string>)(GhzChannelComboBox.SelectedItem);
                        byte[] value = { (byte)selected.Key, };
                        byte[] command = BuildLanInfoCommand(Command.PARAM_SET, Command.FW_SETTING_NUM_WL_GHZCHANNEL, value).ToArray();
                        OutgoingBuffer.AddRange(command);
                    }

                    if (DeviceInfo.lanInfo.SecurityProtocols.itemEnabled) {
                        byte[] value = new byte[0];
                        KeyValuePair<int, string> protocol = (KeyValuePair<int, string>)(SecurityProtocolComboBox.SelectedItem);

                        // The security protocol and the chosen cipher or authentication key
                        // combine into one byte. Example: protocol 3 with cipher key 1 sends 0x0B
                        // and with any other cipher key 0x0C; protocol 4 with authentication key 0
                        // sends 0x0D. A protocol key outside 0 to 5 keeps the empty array, so the
                        // command goes out with no payload.
                        switch (protocol.Key) {
                        case 0:
                            value = new byte[] { 0x00, };
                            break;
                        case 1:
                            value = new byte[] { 0x08, };
                            break;
                        case 2:     // WPA-PSK
                        case 3:     // WPA2-PSK
                            KeyValuePair<int, string> encryption = (KeyValuePair<int, string>)(cipherTypeComboBox.SelectedItem);
                            if (protocol.Key == 2) {
                                value = new byte[] { (byte)(encryption.Key == 1 ? 0x09 : 0x0A), };
                            } else {
                                value = new byte[] { (byte)(encryption.Key == 1 ? 0x0B : 0x0C), };
                            }
                            break;
                        case 4:     // WPA2-EAP
                        case 5:     // WPA-EAP
                            KeyValuePair<int, string> authentication = (KeyValuePair<int, string>)(AuthenticationComboBox.SelectedItem);
                            if (protocol.Key == 4) {
                                value = new byte[] { (byte)(authentication.Key == 0 ? 0x0D : 0x0E), };
                            } else {
                                value = new byte[] { (byte)(authentication.Key == 0 ? 0x0F : 0x10), };
                            }
                            break;
                        }

                        byte[] command = BuildLanInfoCommand(Command.PARAM_SET, Command.FW_SETTING_NUM_WL_SECURITY, value).ToArray();
                        OutgoingBuffer.AddRange(command);
                    }

                    if (DeviceInfo.lanInfo.NetworkKey.itemEnabled) {
                        if (NetworkKeyTextBox.Visible) {
                            // The key is skipped while the box still shows the protected-key
                            // placeholder text, so the placeholder is never sent as the key.
                            if (NetworkKeyTextBox.Text != Resources.RO_TEXT_PROTECTED_KEY) {
                                byte[] value = System.Text.Encoding.ASCII.GetBytes(NetworkKeyTextBox.Text);
                                byte[] command = BuildLanInfoCommand(Command.PARAM_SET, Command.FW_SETTING_NUM_WL_NetworkKey, value).ToArray();
                                OutgoingBuffer.AddRange(command);
                            }
                        }
                    }

                    if (DeviceInfo.lanInfo.User.itemEnabled) {
                        // User, password, WEP key, DHCP and address settings are sent only while
                        // their controls are visible, so hidden fields belonging to other security
                        // or addressing choices are ignored.
                        if (userTextBox.Visible) {
                            byte[] value = System.Text.Encoding.ASCII.GetBytes(userTextBox.Text);
                            byte[] command = BuildLanInfoCommand(Command.PARAM_SET, Command.FW_SETTING_NUM_WL_USERNAME, value).ToArray();
                            OutgoingBuffer.AddRange(command);
                        }
                    }

                    if (DeviceInfo.lanInfo.Password.itemEnabled) {
                        if (passwordTextBox.Visible) {
                            byte[] value = System.Text.Encoding.ASCII.GetBytes(passwordTextBox.Text);
                            byte[] command = BuildLanInfoCommand(Command.PARAM_SET, Command.FW_SETTING_NUM_WL_PASSWORD, value).ToArray();
                            OutgoingBuffer.AddRange(command);
                        }
                    }

                    if (DeviceInfo.lanInfo.WEPKey.itemEnabled) {
                        if (wepKeyTextBox.Visible) {
                            // The WEP payload is one byte from the OperationModeComboBox
                            // selection's key followed by the ASCII key text. Example: key 1 with
                            // text "abcde" gives {0x01, 0x61, 0x62, 0x63, 0x64, 0x65}.
                            KeyValuePair<int, string> selected = (KeyValuePair<int, string>)(OperationModeComboBox.SelectedItem);
                            byte[] prefix = { (byte)selected.Key, };
                            byte[] keyBytes = System.Text.Encoding.ASCII.GetBytes(wepKeyTextBox.Text);
                            byte[] value = new byte[prefix.Length + keyBytes.Length];
                            Buffer.BlockCopy(prefix, 0, value, 0, prefix.Length);
                            Buffer.BlockCopy(keyBytes, 0, value, prefix.Length, keyBytes.Length);
                            byte[] command = BuildLanInfoCommand(Command.PARAM_SET, Command.FW_SETTING_NUM_WL_WEPKEY, value).ToArray();
                            OutgoingBuffer.AddRange(command);
                        }
                    }

                    if (DeviceInfo.lanInfo.DHCP.itemEnabled) {
                        if (DhcpModeComboBox.Visible) {
                            KeyValuePair<int, string> selected = (KeyValuePair<int, string>)(DhcpModeComboBox.SelectedItem);
                            byte[] value = { (byte)selected.Key, };
                            byte[] command = BuildLanInfoCommand(Command.PARAM_SET, Command.FW_SETTING_NUM_WL_DHCP, value).ToArray();
                            OutgoingBuffer.AddRange(command);
                        }
                    }

                    // The address, subnet mask and gateway blocks are all gated on
                    // USBipAddress.itemEnabled and on the visibility of the first box in their
                    // group.
                    if (DeviceInfo.lanInfo.USBipAddress.itemEnabled) {
                        if (OctetBox1.Visible) {
                            // byte.Parse throws on text that is empty, non-numeric or above 255,
                            // which ends in the catch. Example: boxes 192, 168, 0 and 10 become
                            // {192, 168, 0, 10} in that order.
                            byte octet1 = byte.Parse(OctetBox1.Text), octet2 = byte.Parse(OctetBox2.Text), octet3 = byte.Parse(OctetBox3.Text), octet4 = byte.Parse(OctetBox4.Text);
                            byte[] address = { octet1, octet2, octet3, octet4 };
                            byte[] command = BuildLanInfoCommand(Command.PARAM_SET, Command.FW_SETTING_NUM_WL_SETTINGIPADDRESS, address).ToArray();
                            OutgoingBuffer.AddRange(command);
                        }
                    }

                    if (DeviceInfo.lanInfo.USBipAddress.itemEnabled) {
                        if (OctetBox5.Visible) {
                            // Subnet mask octets come from boxes 5 to 8 and follow the same
                            // parsing rules as the address.
                            byte octet1 = byte.Parse(OctetBox5.Text), octet2 = byte.Parse(OctetBox6.Text), octet3 = byte.Parse(OctetBox7.Text), octet4 = byte.Parse(OctetBox8.Text);
                            byte[] address = { octet1, octet2, octet3, octet4, };
                            byte[] command = BuildLanInfoCommand(Command.PARAM_SET, Command.FW_SETTING_NUM_WL_SETTINGSUBNETMASK, address).ToArray();
                            OutgoingBuffer.AddRange(command);
                        }
                    }

                    if (DeviceInfo.lanInfo.USBipAddress.itemEnabled) {
                        if (OctetBox9.Visible) {
                            // Gateway octets come from boxes 9 to 12 and follow the same parsing
                            // rules.
                            byte octet1 = byte.Parse(OctetBox9.Text), octet2 = byte.Parse(OctetBox10.Text), octet3 = byte.Parse(OctetBox11.Text), octet4 = byte.Parse(OctetBox12.Text);
                            byte[] address = { octet1, octet2, octet3, octet4 };
                            byte[] command = BuildLanInfoCommand(Command.PARAM_SET, Command.FW_SETTING_NUM_WL_SETTINGDEFAULTGATEWAY, address).ToArray();
                            OutgoingBuffer.AddRange(command);
                        }
                    }
                }
            } catch {
                // Any failure above, such as a parse error or an empty combo selection, stops the
                // remaining LAN commands from being built.
                string message = String.Format(Resources.ERR_MSG_UNKNOWN + "[ApplyLanSettings]");
                ShowMessage(message, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
            }
        }
    }
}
