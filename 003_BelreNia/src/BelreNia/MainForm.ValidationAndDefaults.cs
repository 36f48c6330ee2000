/*
 * Checks the settings typed into the form and prepares factory defaults for each interface.
 * ValidateSettings walks the Bluetooth, LAN/WLAN and USB fields in a fixed order, calls
 * IsValidInput with a rule number for each field, and stops at the first bad field, handing back
 * that text box and its label text. A separate settingsModified flag collects the Modified state
 * of five text boxes until ResetModifiedState clears it. RequestAllDefaults queues device commands
 * for Bluetooth, LAN, USB and serial in that order, ApplyAllDefaults rewrites DeviceInfo default
 * values chosen by DeviceInfo.defDeviceName, and both chains stop at the first step that returns
 * false.
 */
using System;
using System.Windows.Forms;
using System.Resources;
using Microsoft.Win32;

namespace BelreNia
{
    public partial class MainForm : Form
    {
        #region
        /// <summary>
        /// Returns true only when every enabled field passes. On the first failure it returns
        /// false, sets textbox to the offending box and sets msg to that field's label text (or to
        /// a resource string for the serial number), so the caller can name the field and focus it.
        /// ChkPinCode and ChkWlan let the caller skip the PIN check and the WLAN block. Fields
        /// whose item is not enabled in DeviceInfo are not checked. Many fields accept an empty
        /// box, because their length and range checks run only on non-empty text.
        /// </summary>
        private bool ValidateSettings(bool ChkPinCode, bool ChkWlan,
            out TextBox textbox, out string msg)
        {
            //Bluetooth parameters
            if(DeviceInfo.btInfo.IFSupported)
            {
                if(DeviceInfo.btInfo.deviceName.itemEnabled)
                {
                    // An empty name passes here. Only a name with at least one character but fewer
                    // than BTDeviceNameChrMin characters is rejected.
                    if((deviceNameBox.Text.Length > 0) && (deviceNameBox.Text.Length < DeviceInfo.BTDeviceNameChrMin))
                    {
                        textbox = deviceNameBox;
                        msg     = settingLabel.Text;
                        return false;
                    }
                    // Rule 0 requires each character to be found in DeviceInfo.OKchar_BTName_PIN.
                    // An empty name passes this check as well.
                    if (IsValidInput(0, deviceNameBox.Text) == false)
                    {
                        textbox = deviceNameBox;
                        msg     = settingLabel.Text;
                        return false;
                    }
                }
                if(DeviceInfo.btInfo.pinCode.itemEnabled)
                {
                    // The PIN is checked only when the caller passes ChkPinCode as true, even if
                    // the item is enabled.
                    if(ChkPinCode)
                    {
                        // Same shape as the device name check: an empty PIN passes, and a PIN
                        // shorter than pinCodeChrMin but not empty is rejected.
                        if((passkeyTextBox.Text.Length > 0) && (passkeyTextBox.Text.Length < DeviceInfo.pinCodeChrMin))
                        {
                            textbox = passkeyTextBox;
                            msg     = pinLabel.Text;
                            return false;
                        }
                        if(IsValidInput(0, passkeyTextBox.Text) == false)
                        {
                            textbox = passkeyTextBox;
                            msg     = pinLabel.Text;
                            return false;
                        }
                    }
                }
            }

            //LAN parameters
            if(DeviceInfo.lanInfo.IFSupported)
            {
                // tempval is shared by every numeric check below, and each use assigns it before
                // reading it.
                int tempval;
                if(DeviceInfo.lanInfo.DHCPTimeout.itemEnabled)
                {
                    // Rule 1 accepts only '0' to '9', so by the time int.Parse runs the text has
                    // no sign, spaces or letters.
                    if(IsValidInput(1, dhcpTimeTextBox.Text) == false)
                    {
                        textbox = dhcpTimeTextBox;
                        msg     = dhcpTimeoutLabel.Text;
                        return false;
                    }
                    // An empty timeout skips the range check and passes.
                    if(dhcpTimeTextBox.Text.Length != 0)
                    {
                        tempval = int.Parse(dhcpTimeTextBox.Text.ToString());
                        // The range is inclusive: a value equal to DHCPTimeValMin or
                        // DHCPTimeValMax is accepted.
                        if((tempval < DeviceInfo.DHCPTimeValMin) || (tempval > DeviceInfo.DHCPTimeValMax))
                        {
                            textbox = dhcpTimeTextBox;
                            msg     = dhcpTimeoutLabel.Text;
                            return false;
                        }
                    }
                }
                if(DeviceInfo.lanInfo.receiveTimeout.itemEnabled)
                {
                    if(IsValidInput(1, receiveTimeoutTextBox.Text) == false)
                    {
                        textbox = receiveTimeoutTextBox;
                        msg     = receiveTimeoutLabel.Text;
                        return false;
                    }
                    if(receiveTimeoutTextBox.Text.Length != 0)
                    {
                        tempval = int.Parse(receiveTimeoutTextBox.Text.ToString());
                        // The same inclusive range check, using ReceiveTimeoutValMin and
                        // ReceiveTimeoutValMax; an empty box skips it.
                        if((tempval < DeviceInfo.ReceiveTimeoutValMin) || (tempval > DeviceInfo.ReceiveTimeoutValMax))
                        {
                            textbox = receiveTimeoutTextBox;
                            msg     = receiveTimeoutLabel.Text;
                            return false;
                        }
                    }
                }
            
                // Everything from here to the end of the LAN block is skipped when ChkWlan is
                // false. The DHCP and receive timeouts above are still checked in that case.
                if(ChkWlan)
                {
                    if(DeviceInfo.lanInfo.SSID.itemEnabled)
                    {
                        // An empty SSID passes without any check.
                        if(ssidTextBox.Text.Length != 0)
                        {
                            // Rule 4 allows printable ASCII from 0x20 to 0x7E except backquote,
                            // dollar sign and backslash.
                            if(IsValidInput(4, ssidTextBox.Text) == false)
                            {
                                textbox = ssidTextBox;
                                msg     = ssidLabel.Text;
                                return false;
                            }
                            // For non-empty text this accepts 1 to 32 characters: a 32-character
                            // SSID passes and a 33-character one fails.
                            if((ssidTextBox.Text.Length <= 0) || (ssidTextBox.Text.Length >= 33))
                            {
                                textbox = ssidTextBox;
                                msg     = ssidLabel.Text;
                                return false;
                            }
                        }
                    }

                    // The octets are checked only while the octet boxes are visible. Hidden boxes
                    // are not validated even if the item is enabled.
                    if((DeviceInfo.lanInfo.USBipAddress.itemEnabled) && OctetBox1.Visible)
                    {
                        // A non-digit in any of the four boxes is reported against OctetBox1, not
                        // against the box that holds it.
                        if ((IsValidInput(1, OctetBox1.Text) == false)||
                            (IsValidInput(1, OctetBox2.Text) == false)||
                            (IsValidInput(1, OctetBox3.Text) == false)||
                            (IsValidInput(1, OctetBox4.Text) == false))
                        {
                            textbox = OctetBox1;
                            msg     = ipAddressLabel.Text;
                            return false;
                        }
                        // Each octet is range-checked on its own, 0 to 255 inclusive, and an empty
                        // box is skipped. For example, boxes holding "192", "", "1" and "300" fail
                        // only at OctetBox4, and the blank second octet is not reported.
                        if(OctetBox1.Text.Length != 0)
                        {
                            tempval = int.Parse(OctetBox1.Text.ToString());
                            if((tempval < 0) || (tempval > 255))
                            {
                                textbox = OctetBox1;
                                msg     = ipAddressLabel.Text;
                                return false;
                            }
                        }
                        if(OctetBox2.Text.Length != 0)
                        {
                            tempval = int.Parse(OctetBox2.Text.ToString());
                            if((tempval < 0) || (tempval > 255))
                            {
                                textbox = OctetBox2;
                                msg     = ipAddressLabel.Text;
                                return false;
                            }
                        }
                        if(OctetBox3.Text.Length != 0)
                        {
                            tempval = int.Parse(OctetBox3.Text.ToString());
                            if((tempval < 0) || (tempval > 255))
                            {
                                textbox = OctetBox3;
                                msg     = ipAddressLabel.Text;
                                return false;
                            }
                        }
                        if(OctetBox4.Text.Length != 0)
                        {
                            tempval = int.Parse(OctetBox4.Text.ToString());
                            if((tempval < 0) || (tempval > 255))
                            {
                                textbox = OctetBox4;
                                msg     = ipAddressLabel.Text;
                                return false;
                            }
                        }
                    }

                    // Same pattern as the IP address, using OctetBox5 to OctetBox8. A non-digit in
                    // any of them is reported against OctetBox5.
                    if((DeviceInfo.lanInfo.SubnetMask.itemEnabled) && OctetBox5.Visible)
                    {
                        if ((IsValidInput(1, OctetBox5.Text) == false)||
                            (IsValidInput(1, OctetBox6.Text) == false)||
                            (IsValidInput(1, OctetBox7.Text) == false)||
                            (IsValidInput(1, OctetBox8.Text) == false))
                        {
                            textbox = OctetBox5;
                            msg     = subnetMaskLabel.Text;
                            return false;
                        }
                        if(OctetBox5.Text.Length != 0)
                        {
                            tempval = int.Parse(OctetBox5.Text.ToString());
                            if((tempval < 0) || (tempval > 255))
                            {
                                textbox = OctetBox5;
                                msg     = subnetMaskLabel.Text;
                                return false;
                            }
                        }
                        if(OctetBox6.Text.Length != 0)
                        {
                            tempval = int.Parse(OctetBox6.Text.ToString());
                            if((tempval < 0) || (tempval > 255))
                            {
                                textbox = OctetBox6;
                                msg     = subnetMaskLabel.Text;
                                return false;
                            }
                        }
                        if(OctetBox7.Text.Length != 0)
                        {
                            tempval = int.Parse(OctetBox7.Text.ToString());
                            if((tempval < 0) || (tempval > 255))
                            {
                                textbox = OctetBox7;
                                msg     = subnetMaskLabel.Text;
                                return false;
                            }
                        }
                        if(OctetBox8.Text.Length != 0)
                        {
                            tempval = int.Parse(OctetBox8.Text.ToString());
                            if((tempval < 0) || (tempval > 255))
                            {
                                textbox = OctetBox8;
                                msg     = subnetMaskLabel.Text;
                                return false;
                            }
                        }
                    }

                    // Same pattern again for OctetBox9 to OctetBox12. A non-digit in any of them
                    // is reported against OctetBox9.
                    if((DeviceInfo.lanInfo.DefaultGateway.itemEnabled) && OctetBox9.Visible)
                    {
                        if ((IsValidInput(1, OctetBox9.Text) == false)||
                            (IsValidInput(1, OctetBox10.Text) == false)||
                            (IsValidInput(1, OctetBox11.Text) == false)||
                            (IsValidInput(1, OctetBox12.Text) == false))
                        {
                            textbox = OctetBox9;
                            msg     = defaultGatewayLabel.Text;
                            return false;
                        }
                        if(OctetBox9.Text.Length != 0)
                        {
                            tempval = int.Parse(OctetBox9.Text.ToString());
                            if((tempval < 0) || (tempval > 255))
                            {
                                textbox = OctetBox9;
                                msg     = defaultGatewayLabel.Text;
                                return false;
                            }
                        }
                        if(OctetBox10.Text.Length != 0)
                        {
                            tempval = int.Parse(OctetBox10.Text.ToString());
                            if((tempval < 0) || (tempval > 255))
                            {
                                textbox = OctetBox10;
                                msg     = defaultGatewayLabel.Text;
                                return false;
                            }
                        }
                        if(OctetBox11.Text.Length != 0)
                        {
                            tempval = int.Parse(OctetBox11.Text.ToString());
                            if((tempval < 0) || (tempval > 255))
                            {
                                textbox = OctetBox11;
                                msg     = defaultGatewayLabel.Text;
                                return false;
                            }
                        }
                        if(OctetBox12.Text.Length != 0)
                        {
                            tempval = int.Parse(OctetBox12.Text.ToString());
                            if((tempval < 0) || (tempval > 255))
                            {
                                textbox = OctetBox12;
                                msg     = defaultGatewayLabel.Text;
                                return false;
                            }
                        }
                    }

                    // The network key is checked only while NetworkKeyTextBox is visible, and its
                    // length decides which character rule applies.
                    if((DeviceInfo.lanInfo.NetworkKey.itemEnabled) && NetworkKeyTextBox.Visible)
                    {
                        // Lengths 8 to 63 pass this check and go to the printable-text rule, and
                        // exactly 64 goes to the hex rule. Any other length, including an empty
                        // key, is rejected: 7 characters fails, 8 passes and 65 fails.
                        if ((NetworkKeyTextBox.Text.Length <= 7) || (NetworkKeyTextBox.Text.Length >= 64))
                        {
                            if (NetworkKeyTextBox.Text.Length != 64)   //PSK: 64 hex characters
                            {
                                textbox = NetworkKeyTextBox;
                                msg     = networkKeyLabel.Text;
                                return false;
                            }
                        }

                        if (NetworkKeyTextBox.Text.Length == 64)   //PSK
                        {
                            // Rule 7 reads a 64-character key as 32 hex pairs, and each decoded
                            // byte must lie between 0x20 and 0x7E. So a pair such as "41" passes
                            // and "0A" fails.
                            if(IsValidInput(7, NetworkKeyTextBox.Text) == false)
                            {
                                textbox = NetworkKeyTextBox;
                                msg     = networkKeyLabel.Text;
                                return false;
                            }
                        }
                        else                                    //WPA
                        {
                            // Rule 3 allows characters from 0x20 to 0x7E, including space. A key
                            // equal to DEF_NETWORKKEY is accepted even when it fails that rule.
                            if ((IsValidInput(3, NetworkKeyTextBox.Text) == false) && (NetworkKeyTextBox.Text != DEF_NETWORKKEY))
                            {
                                textbox = NetworkKeyTextBox;
                                msg     = networkKeyLabel.Text;
                                return false;
                            }
                        }
                    }

                    // The user name is checked only while userTextBox is visible. Up to 16
                    // characters pass, so 16 is accepted and 17 rejected, and an empty user name
                    // passes both checks.
                    if((DeviceInfo.lanInfo.User.itemEnabled) && userTextBox.Visible)
                    {
                        if (userTextBox.Text.Length > 16)
                        {
                            textbox = userTextBox;
                            msg     = userLabel.Text;
                            return false;
                        }
                        if (IsValidInput(3, userTextBox.Text) == false)
                        {
                            textbox = userTextBox;
                            msg     = userLabel.Text;
                            return false;
                        }
                    }

                    // Same limits as the user name: checked only while visible, at most 16
                    // characters, printable ASCII, and empty passes.
                    if((DeviceInfo.lanInfo.Password.itemEnabled) && passwordTextBox.Visible)
                    {
                        if (passwordTextBox.Text.Length > 16)
                        {
                            textbox = passwordTextBox;
                            msg     = passwordLabel.Text;
                            return false;
                        }
                        if (IsValidInput(3, passwordTextBox.Text) == false)
                        {
                            textbox = passwordTextBox;
                            msg     = passwordLabel.Text;
                            return false;
                        }
                    }

                    // The WEP key is checked only while wepTypeComboBox is visible.
                    // EncryptionTypeComboBox index 1 selects the hex rules and any other index the
                    // text rules; wepTypeComboBox index 0 needs the shorter key and index 1 the
                    // longer one.
                    if((DeviceInfo.lanInfo.WEPKey.itemEnabled) && wepTypeComboBox.Visible)
                    {
                        if(EncryptionTypeComboBox.SelectedIndex == 1)
                        {
                            // The length is checked before IsValidInput(6) runs. That method reads
                            // the text in two-character steps and reports a pair that is not hex
                            // as invalid.
                            if (((wepTypeComboBox.SelectedIndex == 0) && (wepKeyTextBox.Text.Length == 10)) ||
                                ((wepTypeComboBox.SelectedIndex == 1) && (wepKeyTextBox.Text.Length == 26)))
                            {
                                if(IsValidInput(6, wepKeyTextBox.Text) == false)
                                {
                                    textbox = wepKeyTextBox;
                                    msg     = wepKeyLabel.Text;
                                    return false;
                                }
                            }
                            else
                            {
                                // Any other combination is rejected here. That includes an empty
                                // key, a wrong length, or a wepTypeComboBox index other than 0 or
                                // 1.
                                textbox = wepKeyTextBox;
                                msg     = wepKeyLabel.Text;
                                return false;
                            }
                        }
                        else  
                        {
                            // Text keys must be exactly 5 characters for index 0 or 13 for index
                            // 1. These are half the hex lengths of 10 and 26, because rule 6 turns
                            // each hex pair into one byte.
                            if (((wepTypeComboBox.SelectedIndex == 0) && (wepKeyTextBox.Text.Length == 5)) ||
                                ((wepTypeComboBox.SelectedIndex == 1) && (wepKeyTextBox.Text.Length == 13)))
                            {
                                // Rule 5 uses the same character set as the SSID: printable ASCII
                                // without backquote, dollar sign or backslash.
                                if(IsValidInput(5, wepKeyTextBox.Text) == false)
                                {
                                    textbox = wepKeyTextBox;
                                    msg     = wepKeyLabel.Text;
                                    return false;
                                }
                            }
                            else
                            {
                                textbox = wepKeyTextBox;
                                msg     = wepKeyLabel.Text;
                                return false;
                            }
                        }
                    }
                }
            }

            // The USB block runs no matter what the caller passes for ChkPinCode and ChkWlan.
            if(DeviceInfo.usbInfo.IFSupported)
            {
                if(DeviceInfo.usbInfo.iSerialNumber.itemEnabled)
                {
                    // When inputSerialRadio is checked, an empty serial number is rejected. Otherwise
                    // an empty value passes, because the character check accepts an empty string.
                    if(((inputSerialRadio.Checked) && (inputSerialTextBox.Text.Length == 0))||
                        (IsValidInput(2, inputSerialTextBox.Text) == false))
                    {
                        textbox = inputSerialTextBox;
                        // Here msg comes from a resource string rather than from a label's text.
                        msg     = BelreNia.Properties.Resources.LABEL_ISERIAL;
                        return false;
                    }
                }
            }

            // On success textbox is null and msg is empty. C# requires both out parameters to be
            // assigned on every return path.
            textbox = null;
            msg     = "";
            return true;
        }

        /// <summary>
        /// Folds the current edit state of the text boxes into settingsModified before reading it.
        /// Once set, the flag stays true until ResetModifiedState clears it, even if the boxes' own
        /// Modified flags are cleared earlier.
        /// </summary>
        private bool IsSettingsModified()
        {
            UpdateModifiedFlag();
            if (settingsModified)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Only ever sets settingsModified and never clears it, so a recorded edit is not lost when
        /// the box flags are reset separately.
        /// </summary>
        private void UpdateModifiedFlag()
        {
            // Only these five boxes feed the flag. Edits in other controls, such as the SSID or
            // network key boxes, never set settingsModified through this method.
            if (deviceNameBox.Modified    ||   passkeyTextBox.Modified ||
                dhcpTimeTextBox.Modified    ||   receiveTimeoutTextBox.Modified ||
                inputSerialTextBox.Modified)
            {
                settingsModified = true;
            }
        }
        /// <summary>
        /// Resets only the per-box Modified flags and leaves settingsModified as it is. Use
        /// ResetModifiedState to clear both.
        /// </summary>
        private void ClearModifiedFlags()
        {
            deviceNameBox.Modified         = false;
            passkeyTextBox.Modified             = false;
            dhcpTimeTextBox.Modified       = false;
            receiveTimeoutTextBox.Modified = false;
            inputSerialTextBox.Modified    = false;
        }
        /// <summary>
        /// The box flags are cleared first so that a later UpdateModifiedFlag call cannot set
        /// settingsModified again from stale edits.
        /// </summary>
        private void ResetModifiedState()
        {
            ClearModifiedFlags();
            settingsModified = false;
        }

        /// <summary>
        /// kbn selects a character rule: 0 Bluetooth name and PIN set, 1 decimal digits, 2 serial
        /// number set, 3 printable ASCII, 4 and 5 printable ASCII without backquote, dollar sign
        /// and backslash, and 6 and 7 hex pairs. An empty string returns true for every rule,
        /// because each loop runs zero times.
        /// </summary>
        private bool IsValidInput(int kbn, string str)
        {
            switch (kbn)
            {
                //bluetooth name, PIN
                case 0:    
                    for (int i = 0; i < str.Length; i++)
                    {
                        // Each character is taken as a one-character string and looked up in
                        // DeviceInfo.OKchar_BTName_PIN. The first character not found ends the
                        // check with false.
                        string temp = str.Substring(i, 1);
                        if (DeviceInfo.OKchar_BTName_PIN.Contains(temp) == false)
                        {
                            return false;
                        }
                    }
                    return true;

                //dhcp timeout, receive timeout
                case 1: 
                    for (int i = 0; i <= (str.Length - 1); i++)
                    {
                        // Digits only, with no sign, decimal point or space. So "-5" and "1.5"
                        // return false, while "007" returns true.
                        char temp = Convert.ToChar(str.Substring(i, 1));
                        if ((temp < '0') || (temp > '9'))
                        {
                            return false;
                        }
                    }
                    return true;

                //ISerialNum
                case 2: 
                    for (int i = 0; i < str.Length; i++)
                    {
                        // Same lookup as rule 0, but against DeviceInfo.OKchar_ISERIAL.
                        string temp = str.Substring(i, 1);
                        if (DeviceInfo.OKchar_ISERIAL.Contains(temp) == false)
                        {
                            return false;
                        }
                    }
                    return true;

                //network key, user, password
                case 3: 
                    for (int i = 0; i < str.Length; i++)
                    {
                        char temp = str[i];
                        // Space (0x20) through tilde (0x7E) are accepted. Control characters and
                        // anything outside ASCII return false.
                        if ((temp < 0x20) || (temp > 0x7e))
                        {
                            return false;
                        }
                    }
                    return true;

                //ssidname
                case 4:
                    for (int i = 0; i < str.Length; i++)
                    {
                        char temp = str[i];
                        // For example, "Office 2" passes, while "a$b" fails on the dollar sign and
                        // "a\b" fails on the backslash.
                        if ((temp < 0x20) || (temp > 0x7e) || (temp == '`') || (temp == '$') || (temp == '\\'))
                        {
                            return false;
                        }
                    }
                    return true;

                //WEP key (text)
                case 5: 
                    for (int i = 0; i < str.Length; i++)
                    {
                        char temp = str[i];
                        // The same test as rule 4, so a WEP text key and an SSID accept exactly
                        // the same characters.
                        if ((temp < 0x20) || (temp > 0x7e) || (temp == '`') || (temp == '$') || (temp == '\\'))
                        {
                            return false;
                        }
                    }
                    return true;

                //WEP key (hex)
                case 6: 
                    // Reads two hex characters at a time. As in case 7, an odd length or a pair
                    // that is not hex is reported as invalid input. Each decoded byte must be
                    // printable ASCII other than the backquote and dollar sign.
                    for (int i = 0; i < str.Length; i=i+2)
                    {
                        try
                        {
                            Byte temp = Convert.ToByte(str.Substring(i, 2), 16);
                            // This compares the decoded byte, not the hex text. Unlike rule 5 for
                            // text keys, a decoded backslash (0x5C) is not rejected.
                            if ((temp < 0x20) || (temp > 0x7e) || (temp == '`') || (temp == '$'))
                            {
                                return false;
                            }
                        }
                        catch
                        {
                            return false;
                        }
                    }
                    return true;
                
                //network key (hex)
                case 7:
                    // Reads hex pairs like rule 6 but only requires each decoded byte to lie
                    // between 0x20 and 0x7E, so backquote and dollar sign are allowed. For
                    // example, "7E" passes and "7F" fails.
                    for (int i = 0; i < str.Length; i = i + 2)
                    {
                        try
                        {
                            Byte temp = Convert.ToByte(str.Substring(i, 2), 16);
                            if ((temp < 0x20) || (temp > 0x7e))
                            {
                                return false;
                            }
                        }
                        catch
                        {
                            return false;
                        }
                    }
                    return true;
                // Any kbn other than 0 to 7 accepts the input.
                default:
                    break;
            }
            return true;
        }

        private DialogResult ShowMessage(string str, MessageBoxButtons button,
            MessageBoxIcon icon, MessageBoxDefaultButton def)
        {
            DialogResult rtn;

            // Uses the form's title text as the caption and returns whichever button the user
            // pressed.
            rtn = MessageBox.Show(str, this.Text, button, icon, def);
            return rtn;
        }

        /// <summary>
        /// Queues default-value requests one interface after another. A false return from one step
        /// skips the later ones, while an unavailable interface returns true and lets the chain go
        /// on.
        /// </summary>
        private bool RequestAllDefaults()
        {
            if (!RequestBluetoothDefaults())
                return false;
            if (!RequestLanDefaults())
                return false;
            if (!RequestUsbDefaults())
                return false;
            if (!RequestSerialDefaults())
                return false;
            return true;
        }

        private bool ApplyAllDefaults()
        {
            // Runs in the same order as RequestAllDefaults: Bluetooth, LAN, USB, then serial. The
            // first step that returns false ends the chain with false.
            if (!ApplyDefaultBluetoothSettings())
                return false;
            if (!ApplyLanDefaults())
                return false;
            if (!ApplyUsbDefaults())
                return false;
            if (!ApplySerialDefaults())
                return false;
            return true;
        }

        private bool RequestSerialDefaults()
        {
            // The empty array is the parameter block passed to both PARAM_GET builds below.
            byte[] param = new byte[0];

            try
            {
                // Index 3 is the interface checked here and in ApplySerialDefaults. An absent
                // interface counts as success, so RequestAllDefaults keeps going.
                if (!IsInterfaceAvailable(3))
                {
                    return true;
                }

                // GET_DEFAULT_SWDIP is queued whenever the interface is available, before the two
                // optional reads. The baud rate and parity commands use PARAM_GET, not the
                // PARAM_DEFAULT used by the LAN and Bluetooth requests.
                QueueCommand(Command.GET_DEFAULT_SWDIP, CommandId.SerialDefaultSettings);

                if(DeviceInfo.serialInfo.HwdipBaudrate.itemEnabled)
                {
                    byte[] command = BuildSerialInfoCommand(Command.PARAM_GET, Command.FW_SETTING_NUM_SC_BAUDRATE, param).ToArray();
                    QueueCommand(command, CommandId.SerialBaudrate);
                }
                if(DeviceInfo.serialInfo.HwdipParity.itemEnabled)
                {
                    byte[] command = BuildSerialInfoCommand(Command.PARAM_GET, Command.FW_SETTING_NUM_SC_PARITY, param).ToArray();
                    QueueCommand(command, CommandId.SerialParity);
                }

                return true;
            }
            catch
            {
                // The message is the unknown-error resource text followed by StrMsg.COM. The USB,
                // LAN and Bluetooth methods put StrMsg.USB, LAN or BT in the same place.
                string StrErrMsg = string.Format(BelreNia.Properties.Resources.ERR_MSG_UNKNOWN + StrMsg.COM);
                ShowMessage(StrErrMsg, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);

                return false;
            }
        }

        private bool RequestUsbDefaults()
        {
            try
            {
                // Index 2 is the interface checked here and in ApplyUsbDefaults.
                if (!IsInterfaceAvailable(2))
                {
                    return true;
                }

                // USB queues a single command, and no enable flag guards it.
                QueueCommand(Command.GET_DEFAULT_ISERIALNUM, CommandId.UsbDefaultSettingInput);

                return true;
            }
            catch
            {
                string StrErrMsg = string.Format(BelreNia.Properties.Resources.ERR_MSG_UNKNOWN + StrMsg.USB);
                ShowMessage(StrErrMsg, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);

                return false;
            }
        }

        private bool RequestLanDefaults()
        {
            try
            {
                // Index 1 is the interface checked here and in ApplyLanDefaults.
                if (!IsInterfaceAvailable(1))
                {
                    return true;
                }

                // Every LAN command below is built with PARAM_DEFAULT and this empty parameter
                // array. Each one is queued only when its item is enabled and is paired with its
                // own CommandId.
                byte[] param = new byte[0];
       
                // Commands enter the queue in the order of these blocks, from saveDHCPinfo through
                // Password, so reordering the blocks changes the order in which they are sent.
                if(DeviceInfo.lanInfo.saveDHCPinfo.itemEnabled)
                {
                    byte[] command = BuildLanInfoCommand(Command.PARAM_DEFAULT, Command.FW_SETTING_NUM_WL_SAVEDHCP, param).ToArray();
                    QueueCommand(command, CommandId.LanDefaultSaveDhcpInfo);
                }			
                if(DeviceInfo.lanInfo.DHCPTimeout.itemEnabled)
                {
                    byte[] command = BuildLanInfoCommand(Command.PARAM_DEFAULT, Command.FW_SETTING_NUM_WL_DHCPTIMEOUT, param).ToArray();
                    QueueCommand(command, CommandId.LanDefaultDhcpTimeout);
                }
                if(DeviceInfo.lanInfo.receiveTimeout.itemEnabled)
                {
                    byte[] command = BuildLanInfoCommand(Command.PARAM_DEFAULT, Command.FW_SETTING_NUM_WL_RECEIVETIMEOUT, param).ToArray();
                    QueueCommand(command, CommandId.LanDefaultReceiveTimeout);
                }
                if(DeviceInfo.lanInfo.OperationMode.itemEnabled)
                {
                    byte[] command = BuildLanInfoCommand(Command.PARAM_DEFAULT, Command.FW_SETTING_NUM_WL_MODE, param).ToArray();
                    QueueCommand(command, CommandId.WlanDefaultOperationMode);
                }
                if(DeviceInfo.lanInfo.SSID.itemEnabled)
                {
                    byte[] command = BuildLanInfoCommand(Command.PARAM_DEFAULT, Command.FW_SETTING_NUM_WL_SSID, param).ToArray();
                    QueueCommand(command, CommandId.WlanDefaultSsid);
                }
                if (DeviceInfo.lanInfo.GHzChannel.itemEnabled)
                {
                    byte[] command = BuildLanInfoCommand(Command.PARAM_DEFAULT, Command.FW_SETTING_NUM_WL_GHZCHANNEL, param).ToArray();
                    QueueCommand(command, CommandId.WlanDefaultChannel);
                }
                if(DeviceInfo.lanInfo.SecurityProtocols.itemEnabled)
                {
                    byte[] command = BuildLanInfoCommand(Command.PARAM_DEFAULT, Command.FW_SETTING_NUM_WL_SECURITY, param).ToArray();
                    QueueCommand(command, CommandId.WlanDefaultSecurityProtocols);
                }
                if(DeviceInfo.lanInfo.DHCP.itemEnabled)
                {
                    byte[] command = BuildLanInfoCommand(Command.PARAM_DEFAULT, Command.FW_SETTING_NUM_WL_DHCP, param).ToArray();
                    QueueCommand(command, CommandId.WlanDefaultDhcp);
                }
                if(DeviceInfo.lanInfo.USBipAddress.itemEnabled)
                {
                    byte[] command = BuildLanInfoCommand(Command.PARAM_DEFAULT, Command.FW_SETTING_NUM_WL_SETTINGIPADDRESS, param).ToArray();
                    QueueCommand(command, CommandId.WlanDefaultIpAddress);
                }
                if(DeviceInfo.lanInfo.SubnetMask.itemEnabled)
                {
                    byte[] command = BuildLanInfoCommand(Command.PARAM_DEFAULT, Command.FW_SETTING_NUM_WL_SETTINGSUBNETMASK, param).ToArray();
                    QueueCommand(command, CommandId.WlanDefaultSubnetMask);
                }
                if(DeviceInfo.lanInfo.DefaultGateway.itemEnabled)
                {
                    byte[] command = BuildLanInfoCommand(Command.PARAM_DEFAULT, Command.FW_SETTING_NUM_WL_SETTINGDEFAULTGATEWAY, param).ToArray();
                    QueueCommand(command, CommandId.WlanDefaultDefaultGateway);
                }
                if(DeviceInfo.lanInfo.WEPKeyIndex.itemEnabled)
                {
                    byte[] command = BuildLanInfoCommand(Command.PARAM_DEFAULT, Command.FW_SETTING_NUM_WL_WEPKEYINDEX, param).ToArray();
                    QueueCommand(command, CommandId.WlanDefaultWepKeyIndex);
                }
                if(DeviceInfo.lanInfo.WEPKey.itemEnabled)
                {
                    byte[] command = BuildLanInfoCommand(Command.PARAM_DEFAULT, Command.FW_SETTING_NUM_WL_WEPKEY, param).ToArray();
                    QueueCommand(command, CommandId.WlanDefaultWepKey);
                }
                if(DeviceInfo.lanInfo.User.itemEnabled)
                {
                    byte[] command = BuildLanInfoCommand(Command.PARAM_DEFAULT, Command.FW_SETTING_NUM_WL_USERNAME, param).ToArray();
                    QueueCommand(command, CommandId.WlanDefaultUser);
                }
                if(DeviceInfo.lanInfo.Password.itemEnabled)
                {
                    byte[] command = BuildLanInfoCommand(Command.PARAM_DEFAULT, Command.FW_SETTING_NUM_WL_PASSWORD, param).ToArray();
                    QueueCommand(command, CommandId.WlanDefaultPassword);
                }
                
                return true;
            }
            catch
            {
                string StrErrMsg = string.Format(BelreNia.Properties.Resources.ERR_MSG_UNKNOWN + StrMsg.LAN);
                ShowMessage(StrErrMsg, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);

                return false;
            }
        }

        private bool RequestBluetoothDefaults()
        {
            try
            {
                // Index 0 is the interface checked here.
                if (!IsInterfaceAvailable(0))
                {
                    return true;
                }

                // Follows the same pattern as RequestLanDefaults, using BuildBluetoothInfoCommand
                // for each of the seven Bluetooth items that is enabled.
                byte[] param = new byte[0];
       
                if(DeviceInfo.btInfo.deviceName.itemEnabled)
                {
                    byte[] command = BuildBluetoothInfoCommand(Command.PARAM_DEFAULT, Command.FW_SETTING_NUM_BT_DEVICENAME, param).ToArray();
                    QueueCommand(command, CommandId.BtDefaultDeviceName);
                }
                if(DeviceInfo.btInfo.securityMode.itemEnabled)
                {
                    byte[] command = BuildBluetoothInfoCommand(Command.PARAM_DEFAULT, Command.FW_SETTING_NUM_BT_SECURITYMODE, param).ToArray();
                    QueueCommand(command, CommandId.BtDefaultSecurityMode);
                }
                if(DeviceInfo.btInfo.associationModel.itemEnabled)
                {
                    byte[] command = BuildBluetoothInfoCommand(Command.PARAM_DEFAULT, Command.FW_SETTING_NUM_BT_ASSOCIATION, param).ToArray();
                    QueueCommand(command, CommandId.BtDefaultAssociationModel);
                }
                if(DeviceInfo.btInfo.profileMode.itemEnabled)
                {
                    byte[] command = BuildBluetoothInfoCommand(Command.PARAM_DEFAULT, Command.FW_SETTING_NUM_BT_PROFILE, param).ToArray();
                    QueueCommand(command, CommandId.BtDefaultProfileMode);
                }
                if(DeviceInfo.btInfo.pinCode.itemEnabled)
                {
                    byte[] command = BuildBluetoothInfoCommand(Command.PARAM_DEFAULT, Command.FW_SETTING_NUM_BT_PINCODE, param).ToArray();
                    QueueCommand(command, CommandId.BtDefaultPinCode);
                }
                if(DeviceInfo.btInfo.inquiryResponse.itemEnabled)
                {
                    byte[] command = BuildBluetoothInfoCommand(Command.PARAM_DEFAULT, Command.FW_SETTING_NUM_BT_INQUIRYRESPONSE, param).ToArray();
                    QueueCommand(command, CommandId.BtDefaultInquiryResponse);
                }
                if(DeviceInfo.btInfo.iOSAutoConnection.itemEnabled)
                {
                    byte[] command = BuildBluetoothInfoCommand(Command.PARAM_DEFAULT, Command.FW_SETTING_NUM_BT_IOSAUTO, param).ToArray();
                    QueueCommand(command, CommandId.BtDefaultIosAutoConnection);
                }

                return true;
            }
            catch
            {
                string StrErrMsg = string.Format(BelreNia.Properties.Resources.ERR_MSG_UNKNOWN + StrMsg.BT);
                ShowMessage(StrErrMsg, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);

                return false;
            }
        }

        /// <summary>
        /// Sends nothing to the device. It only rewrites defaultVal entries in
        /// DeviceInfo.serialInfo, chosen by DeviceInfo.defDeviceName, and may set AutoDetect.
        /// </summary>
        private bool ApplySerialDefaults()
        {
            try
            {
                if (!IsInterfaceAvailable(3))
                {
                    return true;
                }

                // An exact match on DEVNAME_TM_T88V sets baud rate and parity to SW_ON and six
                // other switch entries to SW_OFF, then sets AutoDetect. string.Compare is
                // case-sensitive here, so a name that differs only in case matches no branch.
                if (string.Compare(DeviceInfo.defDeviceName, StrMsg.DEVNAME_TM_T88V) == 0)
                {
                    DeviceInfo.serialInfo.baudRate.defaultVal           = StrMsg.SW_ON;
                    DeviceInfo.serialInfo.parity.defaultVal             = StrMsg.SW_ON;
                    DeviceInfo.serialInfo.busyConditions.defaultVal     = StrMsg.SW_OFF;
                    DeviceInfo.serialInfo.busyThreshold.defaultVal      = StrMsg.SW_OFF;
                    DeviceInfo.serialInfo.flowControl.defaultVal        = StrMsg.SW_OFF;
                    DeviceInfo.serialInfo.printerBusy.defaultVal        = StrMsg.SW_OFF;
                    DeviceInfo.serialInfo.hostBusy.defaultVal           = StrMsg.SW_OFF;
                    DeviceInfo.serialInfo.Break.defaultVal              = StrMsg.SW_OFF;
                    AutoDetect                                          = true;
                }
                else if (string.Compare(DeviceInfo.defDeviceName, StrMsg.DEVNAME_TM_L90LFC) == 0)
                {
                    // For DEVNAME_TM_L90LFC only the baud rate default changes, and AutoDetect is
                    // left as it was.
                    DeviceInfo.serialInfo.baudRate.defaultVal           = StrMsg.SW_OFF;
                }

                // Any other device name leaves serialInfo untouched and still returns true.
                return true;
            }
            catch
            {
                string StrErrMsg = string.Format(BelreNia.Properties.Resources.ERR_MSG_UNKNOWN + StrMsg.COM);
                ShowMessage(StrErrMsg, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);

                return false;
            }
        }

        private bool ApplyUsbDefaults()
        {
            try
            {
                if (!IsInterfaceAvailable(2))
                {
                    return true;
                }

                // All three matching names set the same values: an empty settingInput default and
                // AutoDetect set to true. Any other name changes nothing and still returns true.
                if (string.Compare(DeviceInfo.defDeviceName, StrMsg.DEVNAME_TM_T88V) == 0)
                {
                    DeviceInfo.usbInfo.settingInput.defaultVal              = "";
                    AutoDetect                                              = true;
                }
                else if (string.Compare(DeviceInfo.defDeviceName, StrMsg.DEVNAME_TM_L90LFC) == 0)
                {
                    DeviceInfo.usbInfo.settingInput.defaultVal              = "";
                    AutoDetect                                              = true;
                }
                else if (string.Compare(DeviceInfo.defDeviceName, StrMsg.DEVNAME_TM88VII) == 0)
                {
                    DeviceInfo.usbInfo.settingInput.defaultVal              = "";
                    AutoDetect                                              = true;
                }

                return true;
            }
            catch
            {
                string StrErrMsg = string.Format(BelreNia.Properties.Resources.ERR_MSG_UNKNOWN + StrMsg.USB);
                ShowMessage(StrErrMsg, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);

                return false;
            }
        }

        private bool ApplyLanDefaults()
        {
            try
            {
                if (!IsInterfaceAvailable(1))
                {
                    return true;
                }

                // For DEVNAME_TM_T88V only AutoDetect is set, and no LAN default values change.
                if (string.Compare(DeviceInfo.defDeviceName, StrMsg.DEVNAME_TM_T88V) == 0)
                {
                    AutoDetect = true;
                }
                else if (string.Compare(DeviceInfo.defDeviceName, StrMsg.DEVNAME_TM_L90LFC) == 0)
                {
                    // For DEVNAME_TM_L90LFC the save-DHCP default becomes SW_ON and both timeouts
                    // take their StrMsg default strings.
                    DeviceInfo.lanInfo.saveDHCPinfo.defaultVal              = StrMsg.SW_ON;
                    DeviceInfo.lanInfo.DHCPTimeout.defaultVal   = StrMsg.DEF_DHCPTIMEOUT;
                    DeviceInfo.lanInfo.receiveTimeout.defaultVal            = StrMsg.DEF_RECEIVE_TIMEOUT;
                    AutoDetect                                              = true;
                }

                return true;
            }
            catch
            {
                string StrErrMsg = string.Format(BelreNia.Properties.Resources.ERR_MSG_UNKNOWN + StrMsg.LAN);
                ShowMessage(StrErrMsg, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);

                return false;
            }
        }

        #endregion
    }

}
