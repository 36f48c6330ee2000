/*
 * Brings the form's settings controls in line with the capability flags held in DeviceInfo, one
 * group each for Bluetooth, LAN, USB serial number and serial port. Each setting carries an
 * itemEnabled flag that decides whether its input and label can be used. When a setting is off,
 * its value is also cleared by emptying Text, dropping the DataSource or setting SelectedIndex to
 * -1, so it does not keep showing an earlier value. UpdateControlStates sets Enabled, Visible and
 * cleared values, and uses the InterfaceMode argument and PortType to pick between showing the
 * wireless and IP fields or hiding them. BindBluetoothLists fills the Bluetooth combo boxes from
 * the same DeviceInfo item lists, and it drops the DataSource of disabled combos just as
 * UpdateControlStates does.
 */
using System.Windows.Forms;
using System.Net.Sockets;
using System.Net.NetworkInformation;

namespace BelreNia
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Reads DeviceInfo and writes control state only; the mode argument is used in one place,
        /// the wireless/IP branch further down. Each group guarded by an IFSupported flag is
        /// skipped entirely when that flag is false, so its controls keep whatever state they had
        /// before. The USB serial number group has no such guard and runs on every call.
        /// </summary>
        private void UpdateControlStates(MainForm.InterfaceMode mode)
        {
            // When Bluetooth is not supported, none of the Bluetooth controls below are touched.
            if (DeviceInfo.btInfo.IFSupported)
            {

                // The input box, its label and its note label all follow the same flag, so a
                // disabled setting greys out its caption and its hint together with the field.
                this.deviceNameBox.Enabled = DeviceInfo.btInfo.deviceName.itemEnabled;
                this.settingLabel.Enabled = DeviceInfo.btInfo.deviceName.itemEnabled;
                this.deviceNameNoteLabel.Enabled = DeviceInfo.btInfo.deviceName.itemEnabled;
                if (DeviceInfo.btInfo.deviceName.itemEnabled == false)
                {
                    // Emptying the text stops a disabled field from still showing a name from an
                    // earlier read.
                    this.deviceNameBox.Text = "";
                }
                this.securityModeCombo.Enabled = DeviceInfo.btInfo.securityMode.itemEnabled;
                this.securityModeLabel.Enabled = DeviceInfo.btInfo.securityMode.itemEnabled;
                if (DeviceInfo.btInfo.securityMode.itemEnabled == false)
                {
                    // Dropping the DataSource removes the items from the combo. BindBluetoothLists
                    // binds a fresh list only when the flag is on, so both methods leave a
                    // disabled combo empty.
                    this.securityModeCombo.DataSource = null;
                }
                this.passkeyTextBox.Enabled = DeviceInfo.btInfo.pinCode.itemEnabled;
                this.pinLabel.Enabled = DeviceInfo.btInfo.pinCode.itemEnabled;
                this.pinCodeNoteLabel.Enabled = DeviceInfo.btInfo.pinCode.itemEnabled;
                // The scan button has no flag of its own and follows the PIN code flag, so
                // scanning is available exactly when PIN entry is.
                this.deviceScanButton.Enabled = DeviceInfo.btInfo.pinCode.itemEnabled;
                if (DeviceInfo.btInfo.pinCode.itemEnabled == false)
                {
                    this.passkeyTextBox.Text = "";
                }
                // Inquiry response, iOS auto connection, profile mode and association model below
                // each repeat the same pattern: enable the combo and its label from one flag, and
                // unbind the combo when that flag is off.
                this.inquiryResponseCombo.Enabled = DeviceInfo.btInfo.inquiryResponse.itemEnabled;
                this.inquiryResponseLabel.Enabled = DeviceInfo.btInfo.inquiryResponse.itemEnabled;
                if (DeviceInfo.btInfo.inquiryResponse.itemEnabled == false)
                {
                    this.inquiryResponseCombo.DataSource = null;
                }
                this.iosAutoConnectCombo.Enabled = DeviceInfo.btInfo.iOSAutoConnection.itemEnabled;
                this.iosAutoConnectLabel.Enabled = DeviceInfo.btInfo.iOSAutoConnection.itemEnabled;
                if (DeviceInfo.btInfo.iOSAutoConnection.itemEnabled == false)
                {
                    this.iosAutoConnectCombo.DataSource = null;
                }
                this.profileModeCombo.Enabled = DeviceInfo.btInfo.profileMode.itemEnabled;
                this.profileModeLabel.Enabled = DeviceInfo.btInfo.profileMode.itemEnabled;
                if (DeviceInfo.btInfo.profileMode.itemEnabled == false)
                {
                    this.profileModeCombo.DataSource = null;
                }
                this.associationModelCombo.Enabled = DeviceInfo.btInfo.associationModel.itemEnabled;
                this.associationModelLabel.Enabled = DeviceInfo.btInfo.associationModel.itemEnabled;
                if (DeviceInfo.btInfo.associationModel.itemEnabled == false)
                {
                    this.associationModelCombo.DataSource = null;
                }
            }
            // When LAN is not supported, none of the LAN, wireless or IP address controls below
            // are touched, including the reset button.
            if (DeviceInfo.lanInfo.IFSupported)
            {

                // This combo is cleared with SelectedIndex = -1 rather than by nulling its
                // DataSource. It keeps its item list and only loses its selection, so turning the
                // flag back on brings the choices back without rebinding.
                this.SaveDhcpComboBox.Enabled = DeviceInfo.lanInfo.saveDHCPinfo.itemEnabled;
                this.saveDhcpLabel.Enabled = DeviceInfo.lanInfo.saveDHCPinfo.itemEnabled;
                if (DeviceInfo.lanInfo.saveDHCPinfo.itemEnabled == false)
                {
                    this.SaveDhcpComboBox.SelectedIndex = -1;
                }
                // The DHCP timeout and receive timeout text boxes each follow their own flag,
                // together with a caption and a note label.
                this.dhcpTimeTextBox.Enabled = DeviceInfo.lanInfo.DHCPTimeout.itemEnabled;
                this.dhcpTimeoutLabel.Enabled = DeviceInfo.lanInfo.DHCPTimeout.itemEnabled;
                this.dhcpTimeoutNoteLabel.Enabled = DeviceInfo.lanInfo.DHCPTimeout.itemEnabled;
                if (DeviceInfo.lanInfo.DHCPTimeout.itemEnabled == false)
                {
                    this.dhcpTimeTextBox.Text = "";
                }
                this.receiveTimeoutTextBox.Enabled = DeviceInfo.lanInfo.receiveTimeout.itemEnabled;
                this.receiveTimeoutLabel.Enabled = DeviceInfo.lanInfo.receiveTimeout.itemEnabled;
                this.receiveTimeoutNoteLabel.Enabled = DeviceInfo.lanInfo.receiveTimeout.itemEnabled;
                if (DeviceInfo.lanInfo.receiveTimeout.itemEnabled == false)
                {
                    this.receiveTimeoutTextBox.Text = "";
                }
                // Wireless and IP fields are shown only when PortType equals 2 and the mode is
                // anything but Disconnected. Example: PortType 2 with mode Disconnected, or any
                // other PortType in any mode, goes to the else branch, which hides and clears all
                // of them whatever the flags say.
                if (this.PortType == 2 && mode != MainForm.InterfaceMode.Disconnected)
                {
                    // A first pass sets Visible from each flag, and a second pass below sets
                    // Enabled from the same flags. A field that is shown is therefore always
                    // editable, and a hidden one is also disabled.
                    this.OperationModeComboBox.Visible = DeviceInfo.lanInfo.OperationMode.itemEnabled;
                    this.operationModeLabel.Visible = DeviceInfo.lanInfo.OperationMode.itemEnabled;
                    this.ssidTextBox.Visible = DeviceInfo.lanInfo.SSID.itemEnabled;
                    this.ssidLabel.Visible = DeviceInfo.lanInfo.SSID.itemEnabled;
                    this.GhzChannelComboBox.Visible = DeviceInfo.lanInfo.GHzChannel.itemEnabled;
                    this.ghzChannelLabel.Visible = DeviceInfo.lanInfo.GHzChannel.itemEnabled;
                    this.SecurityProtocolComboBox.Visible = DeviceInfo.lanInfo.SecurityProtocols.itemEnabled;
                    this.securityProtocolLabel.Visible = DeviceInfo.lanInfo.SecurityProtocols.itemEnabled;
                    this.cipherTypeComboBox.Visible = DeviceInfo.lanInfo.Cliphertype.itemEnabled;
                    this.cipherTypeLabel.Visible = DeviceInfo.lanInfo.Cliphertype.itemEnabled;
                    this.NetworkKeyTextBox.Visible = DeviceInfo.lanInfo.NetworkKey.itemEnabled;
                    this.networkKeyLabel.Visible = DeviceInfo.lanInfo.NetworkKey.itemEnabled;
                    this.AuthenticationComboBox.Visible = DeviceInfo.lanInfo.Authentication.itemEnabled;
                    this.authenticationLabel.Visible = DeviceInfo.lanInfo.Authentication.itemEnabled;
                    this.userTextBox.Visible = DeviceInfo.lanInfo.User.itemEnabled;
                    this.userLabel.Visible = DeviceInfo.lanInfo.User.itemEnabled;
                    this.passwordTextBox.Visible = DeviceInfo.lanInfo.Password.itemEnabled;
                    this.passwordLabel.Visible = DeviceInfo.lanInfo.Password.itemEnabled;
                    this.anonymousIdTextBox.Visible = DeviceInfo.lanInfo.AnonymousID.itemEnabled;
                    this.anonymousIdLabel.Visible = DeviceInfo.lanInfo.AnonymousID.itemEnabled;
                    this.wepTypeComboBox.Visible = DeviceInfo.lanInfo.typeWEP.itemEnabled;
                    this.wepTypeLabel.Visible = DeviceInfo.lanInfo.typeWEP.itemEnabled;
                    this.EncryptionTypeComboBox.Visible = DeviceInfo.lanInfo.typeEncord.itemEnabled;
                    this.encryptionTypeLabel.Visible = DeviceInfo.lanInfo.typeEncord.itemEnabled;
                    this.WepKeyIndexComboBox.Visible = DeviceInfo.lanInfo.WEPKeyIndex.itemEnabled;
                    this.wepKeyIndexLabel.Visible = DeviceInfo.lanInfo.WEPKeyIndex.itemEnabled;
                    this.wepKeyTextBox.Visible = DeviceInfo.lanInfo.WEPKey.itemEnabled;
                    this.wepKeyLabel.Visible = DeviceInfo.lanInfo.WEPKey.itemEnabled;
                    this.DhcpModeComboBox.Visible = DeviceInfo.lanInfo.DHCP.itemEnabled;
                    this.dhcpModeLabel.Visible = DeviceInfo.lanInfo.DHCP.itemEnabled;
                    // Visibility of the three address rows goes through helper methods, which
                    // receive the same flags used further down for those rows' Enabled state and
                    // cleared text.
                    SetIpAddressVisible(DeviceInfo.lanInfo.USBipAddress.itemEnabled);
                    SetSubnetMaskVisible(DeviceInfo.lanInfo.SubnetMask.itemEnabled);
                    SetDefaultGatewayVisible(DeviceInfo.lanInfo.DefaultGateway.itemEnabled);

                    // The reset button is hidden while the wireless fields are shown, and shown in
                    // the else branch, so only one of the two ever appears.
                    resetButton.Enabled = false;
                    resetButton.Visible = false;

                    // Enabled pass: each control and its label follow one flag, and a disabled
                    // combo is unbound or a disabled text box emptied, so hidden fields carry no
                    // stale values.
                    this.OperationModeComboBox.Enabled = DeviceInfo.lanInfo.OperationMode.itemEnabled;
                    this.operationModeLabel.Enabled = DeviceInfo.lanInfo.OperationMode.itemEnabled;
                    if (DeviceInfo.lanInfo.OperationMode.itemEnabled == false)
                    {
                        this.OperationModeComboBox.DataSource = null;
                    }
                    this.ssidTextBox.Enabled = DeviceInfo.lanInfo.SSID.itemEnabled;
                    this.ssidLabel.Enabled = DeviceInfo.lanInfo.SSID.itemEnabled;
                    if (DeviceInfo.lanInfo.SSID.itemEnabled == false)
                    {
                        this.ssidTextBox.Text = "";
                    }
                    this.GhzChannelComboBox.Enabled = DeviceInfo.lanInfo.GHzChannel.itemEnabled;
                    this.ghzChannelLabel.Enabled = DeviceInfo.lanInfo.GHzChannel.itemEnabled;
                    if (DeviceInfo.lanInfo.GHzChannel.itemEnabled == false)
                    {
                        this.GhzChannelComboBox.DataSource = null;
                    }
                    this.SecurityProtocolComboBox.Enabled = DeviceInfo.lanInfo.SecurityProtocols.itemEnabled;
                    this.securityProtocolLabel.Enabled = DeviceInfo.lanInfo.SecurityProtocols.itemEnabled;
                    if (DeviceInfo.lanInfo.SecurityProtocols.itemEnabled == false)
                    {
                        this.SecurityProtocolComboBox.DataSource = null;
                    }
                    this.cipherTypeComboBox.Enabled = DeviceInfo.lanInfo.Cliphertype.itemEnabled;
                    this.cipherTypeLabel.Enabled = DeviceInfo.lanInfo.Cliphertype.itemEnabled;
                    if (DeviceInfo.lanInfo.Cliphertype.itemEnabled == false)
                    {
                        this.cipherTypeComboBox.DataSource = null;
                    }
                    this.NetworkKeyTextBox.Enabled = DeviceInfo.lanInfo.NetworkKey.itemEnabled;
                    this.networkKeyLabel.Enabled = DeviceInfo.lanInfo.NetworkKey.itemEnabled;
                    if (DeviceInfo.lanInfo.NetworkKey.itemEnabled == false)
                    {
                        this.NetworkKeyTextBox.Text = "";
                    }
                    this.AuthenticationComboBox.Enabled = DeviceInfo.lanInfo.Authentication.itemEnabled;
                    this.authenticationLabel.Enabled = DeviceInfo.lanInfo.Authentication.itemEnabled;
                    if (DeviceInfo.lanInfo.Authentication.itemEnabled == false)
                    {
                        this.AuthenticationComboBox.DataSource = null;
                    }
                    this.userTextBox.Enabled = DeviceInfo.lanInfo.User.itemEnabled;
                    this.userLabel.Enabled = DeviceInfo.lanInfo.User.itemEnabled;
                    if (DeviceInfo.lanInfo.User.itemEnabled == false)
                    {
                        this.userTextBox.Text = "";
                    }
                    this.passwordTextBox.Enabled = DeviceInfo.lanInfo.Password.itemEnabled;
                    this.passwordLabel.Enabled = DeviceInfo.lanInfo.Password.itemEnabled;
                    if (DeviceInfo.lanInfo.Password.itemEnabled == false)
                    {
                        this.passwordTextBox.Text = "";
                    }
                    this.anonymousIdTextBox.Enabled = DeviceInfo.lanInfo.AnonymousID.itemEnabled;
                    this.anonymousIdLabel.Enabled = DeviceInfo.lanInfo.AnonymousID.itemEnabled;
                    if (DeviceInfo.lanInfo.AnonymousID.itemEnabled == false)
                    {
                        this.anonymousIdTextBox.Text = "";
                    }
                    this.wepTypeComboBox.Enabled = DeviceInfo.lanInfo.typeWEP.itemEnabled;
                    this.wepTypeLabel.Enabled = DeviceInfo.lanInfo.typeWEP.itemEnabled;
                    if (DeviceInfo.lanInfo.typeWEP.itemEnabled == false)
                    {
                        this.wepTypeComboBox.DataSource = null;
                    }
                    this.EncryptionTypeComboBox.Enabled = DeviceInfo.lanInfo.typeEncord.itemEnabled;
                    this.encryptionTypeLabel.Enabled = DeviceInfo.lanInfo.typeEncord.itemEnabled;
                    if (DeviceInfo.lanInfo.typeEncord.itemEnabled == false)
                    {
                        this.EncryptionTypeComboBox.DataSource = null;
                    }
                    this.WepKeyIndexComboBox.Enabled = DeviceInfo.lanInfo.WEPKeyIndex.itemEnabled;
                    this.wepKeyIndexLabel.Enabled = DeviceInfo.lanInfo.WEPKeyIndex.itemEnabled;
                    if (DeviceInfo.lanInfo.WEPKeyIndex.itemEnabled == false)
                    {
                        this.WepKeyIndexComboBox.DataSource = null;
                    }
                    this.wepKeyTextBox.Enabled = DeviceInfo.lanInfo.WEPKey.itemEnabled;
                    this.wepKeyLabel.Enabled = DeviceInfo.lanInfo.WEPKey.itemEnabled;
                    if (DeviceInfo.lanInfo.WEPKey.itemEnabled == false)
                    {
                        this.wepKeyTextBox.Text = "";
                    }
                    this.DhcpModeComboBox.Enabled = DeviceInfo.lanInfo.DHCP.itemEnabled;
                    this.dhcpModeLabel.Enabled = DeviceInfo.lanInfo.DHCP.itemEnabled;
                    if (DeviceInfo.lanInfo.DHCP.itemEnabled == false)
                    {
                        this.DhcpModeComboBox.DataSource = null;
                    }
                    // The IP address flag covers its caption, two dot labels, subnetMaskDotLabel1
                    // and OctetBox1 to OctetBox4, the four boxes of that row.
                    this.ipAddressLabel.Enabled = DeviceInfo.lanInfo.USBipAddress.itemEnabled;
                    this.ipAddressDotLabel1.Enabled = DeviceInfo.lanInfo.USBipAddress.itemEnabled;
                    this.ipAddressDotLabel2.Enabled = DeviceInfo.lanInfo.USBipAddress.itemEnabled;
                    this.subnetMaskDotLabel1.Enabled = DeviceInfo.lanInfo.USBipAddress.itemEnabled;
                    this.OctetBox1.Enabled = DeviceInfo.lanInfo.USBipAddress.itemEnabled;
                    this.OctetBox2.Enabled = DeviceInfo.lanInfo.USBipAddress.itemEnabled;
                    this.OctetBox3.Enabled = DeviceInfo.lanInfo.USBipAddress.itemEnabled;
                    this.OctetBox4.Enabled = DeviceInfo.lanInfo.USBipAddress.itemEnabled;
                    // All four octet boxes are emptied together, so the address is never left
                    // partly filled.
                    if (DeviceInfo.lanInfo.USBipAddress.itemEnabled == false)
                    {
                        this.OctetBox1.Text = "";
                        this.OctetBox2.Text = "";
                        this.OctetBox3.Text = "";
                        this.OctetBox4.Text = "";
                    }
                    // The subnet mask flag drives OctetBox5 to OctetBox8 and their caption and dot
                    // labels. It is set after the IP address flag, so it decides the final state
                    // of the label the two groups share.
                    this.subnetMaskLabel.Enabled = DeviceInfo.lanInfo.SubnetMask.itemEnabled;
                    // subnetMaskDotLabel1 is also set by the USBipAddress flag above. Because this line
                    // runs later, the SubnetMask flag decides its final state.
                    this.subnetMaskDotLabel1.Enabled = DeviceInfo.lanInfo.SubnetMask.itemEnabled;
                    this.subnetMaskDotLabel3.Enabled = DeviceInfo.lanInfo.SubnetMask.itemEnabled;
                    this.subnetMaskDotLabel2.Enabled = DeviceInfo.lanInfo.SubnetMask.itemEnabled;
                    this.OctetBox5.Enabled = DeviceInfo.lanInfo.SubnetMask.itemEnabled;
                    this.OctetBox6.Enabled = DeviceInfo.lanInfo.SubnetMask.itemEnabled;
                    this.OctetBox7.Enabled = DeviceInfo.lanInfo.SubnetMask.itemEnabled;
                    this.OctetBox8.Enabled = DeviceInfo.lanInfo.SubnetMask.itemEnabled;
                    // All four subnet mask octets are emptied together when the mask setting is
                    // off.
                    if (DeviceInfo.lanInfo.SubnetMask.itemEnabled == false)
                    {
                        this.OctetBox5.Text = "";
                        this.OctetBox6.Text = "";
                        this.OctetBox7.Text = "";
                        this.OctetBox8.Text = "";
                    }
                    // The default gateway flag drives OctetBox9 to OctetBox12 and their labels.
                    this.defaultGatewayLabel.Enabled = DeviceInfo.lanInfo.DefaultGateway.itemEnabled;
                    // subnetMaskDotLabel3 was already set from the SubnetMask flag above. This
                    // later line wins, so its final state follows DefaultGateway. Example:
                    // SubnetMask true and DefaultGateway false leave this label disabled.
                    this.subnetMaskDotLabel3.Enabled = DeviceInfo.lanInfo.DefaultGateway.itemEnabled;
                    this.defaultGatewayDotLabel1.Enabled = DeviceInfo.lanInfo.DefaultGateway.itemEnabled;
                    this.defaultGatewayDotLabel2.Enabled = DeviceInfo.lanInfo.DefaultGateway.itemEnabled;
                    this.OctetBox9.Enabled = DeviceInfo.lanInfo.DefaultGateway.itemEnabled;
                    this.OctetBox10.Enabled = DeviceInfo.lanInfo.DefaultGateway.itemEnabled;
                    this.OctetBox11.Enabled = DeviceInfo.lanInfo.DefaultGateway.itemEnabled;
                    this.OctetBox12.Enabled = DeviceInfo.lanInfo.DefaultGateway.itemEnabled;
                    // All four gateway octets are emptied together when the gateway setting is
                    // off.
                    if (DeviceInfo.lanInfo.DefaultGateway.itemEnabled == false)
                    {
                        this.OctetBox9.Text = "";
                        this.OctetBox10.Text = "";
                        this.OctetBox11.Text = "";
                        this.OctetBox12.Text = "";
                    }
                }
                else
                {
                    // Used when PortType is not 2 or the mode is Disconnected. Every wireless and
                    // IP control is disabled, hidden and cleared regardless of its flag, and the
                    // reset button is enabled and shown instead.
                    resetButton.Enabled = true;
                    resetButton.Visible = true;

                    // For each wireless field, the control is disabled, then hidden with Hide(),
                    // which sets Visible to false, and then its value is cleared by nulling the
                    // DataSource or emptying the text.
                    this.OperationModeComboBox.Enabled = false;
                    this.OperationModeComboBox.Hide();
                    this.operationModeLabel.Enabled = false;
                    this.operationModeLabel.Hide();
                    this.OperationModeComboBox.DataSource = null;
                    this.ssidTextBox.Enabled = false;
                    this.ssidTextBox.Hide();
                    this.ssidLabel.Enabled = false;
                    this.ssidLabel.Hide();
                    this.ssidTextBox.Text = "";
                    this.GhzChannelComboBox.Enabled = false;
                    this.GhzChannelComboBox.Hide();
                    this.ghzChannelLabel.Enabled = false;
                    this.ghzChannelLabel.Hide();
                    this.GhzChannelComboBox.DataSource = null;
                    this.SecurityProtocolComboBox.Enabled = false;
                    this.SecurityProtocolComboBox.Hide();
                    this.securityProtocolLabel.Enabled = false;
                    this.securityProtocolLabel.Hide();
                    this.SecurityProtocolComboBox.DataSource = null;
                    this.cipherTypeComboBox.Enabled = false;
                    this.cipherTypeComboBox.Hide();
                    this.cipherTypeLabel.Enabled = false;
                    this.cipherTypeLabel.Hide();
                    this.cipherTypeComboBox.DataSource = null;
                    this.NetworkKeyTextBox.Enabled = false;
                    this.NetworkKeyTextBox.Hide();
                    this.networkKeyLabel.Enabled = false;
                    this.networkKeyLabel.Hide();
                    this.NetworkKeyTextBox.Text = "";
                    this.AuthenticationComboBox.Enabled = false;
                    this.AuthenticationComboBox.Hide();
                    this.authenticationLabel.Enabled = false;
                    this.authenticationLabel.Hide();
                    this.AuthenticationComboBox.DataSource = null;
                    this.userTextBox.Enabled = false;
                    this.userTextBox.Hide();
                    this.userLabel.Enabled = false;
                    this.userLabel.Hide();
                    this.userTextBox.Text = "";
                    this.passwordTextBox.Enabled = false;
                    this.passwordTextBox.Hide();
                    this.passwordLabel.Enabled = false;
                    this.passwordLabel.Hide();
                    this.passwordTextBox.Text = "";
                    this.anonymousIdTextBox.Enabled = false;
                    this.anonymousIdTextBox.Hide();
                    this.anonymousIdLabel.Enabled = false;
                    this.anonymousIdLabel.Hide();
                    this.anonymousIdTextBox.Text = "";
                    this.wepTypeComboBox.Enabled = false;
                    this.wepTypeComboBox.Hide();
                    this.wepTypeLabel.Enabled = false;
                    this.wepTypeLabel.Hide();
                    this.wepTypeComboBox.DataSource = null;
                    this.EncryptionTypeComboBox.Enabled = false;
                    this.EncryptionTypeComboBox.Hide();
                    this.encryptionTypeLabel.Enabled = false;
                    this.encryptionTypeLabel.Hide();
                    this.EncryptionTypeComboBox.DataSource = null;
                    this.WepKeyIndexComboBox.Enabled = false;
                    this.WepKeyIndexComboBox.Hide();
                    this.wepKeyIndexLabel.Enabled = false;
                    this.wepKeyIndexLabel.Hide();
                    this.WepKeyIndexComboBox.DataSource = null;
                    this.wepKeyTextBox.Enabled = false;
                    this.wepKeyTextBox.Hide();
                    this.wepKeyLabel.Enabled = false;
                    this.wepKeyLabel.Hide();
                    this.wepKeyTextBox.Text = "";
                    this.DhcpModeComboBox.Enabled = false;
                    this.DhcpModeComboBox.Hide();
                    this.dhcpModeLabel.Enabled = false;
                    this.dhcpModeLabel.Hide();
                    this.DhcpModeComboBox.DataSource = null;
                    // The address rows are disabled and their octets emptied here. Hiding them is
                    // left to the same helper methods the visible branch uses, called with false.
                    this.ipAddressLabel.Enabled = false;
                    this.ipAddressDotLabel1.Enabled = false;
                    this.ipAddressDotLabel2.Enabled = false;
                    this.subnetMaskDotLabel1.Enabled = false;
                    this.OctetBox1.Enabled = false;
                    this.OctetBox2.Enabled = false;
                    this.OctetBox3.Enabled = false;
                    this.OctetBox4.Enabled = false;
                    this.OctetBox1.Text = "";
                    this.OctetBox2.Text = "";
                    this.OctetBox3.Text = "";
                    this.OctetBox4.Text = "";
                    this.SetIpAddressVisible(false);
                    this.subnetMaskLabel.Enabled = false;
                    this.subnetMaskDotLabel1.Enabled = false;
                    this.subnetMaskDotLabel3.Enabled = false;
                    this.subnetMaskDotLabel2.Enabled = false;
                    this.OctetBox5.Enabled = false;
                    this.OctetBox6.Enabled = false;
                    this.OctetBox7.Enabled = false;
                    this.OctetBox8.Enabled = false;
                    this.OctetBox5.Text = "";
                    this.OctetBox6.Text = "";
                    this.OctetBox7.Text = "";
                    this.OctetBox8.Text = "";
                    // As in the visible branch, subnetMaskDotLabel3 is set by both the subnet mask
                    // and gateway steps. Both set it to false here, so the order makes no
                    // difference in this branch.
                    this.SetSubnetMaskVisible(false);
                    this.defaultGatewayLabel.Enabled = false;
                    this.subnetMaskDotLabel3.Enabled = false;
                    this.defaultGatewayDotLabel1.Enabled = false;
                    this.defaultGatewayDotLabel2.Enabled = false;
                    this.OctetBox9.Enabled = false;
                    this.OctetBox10.Enabled = false;
                    this.OctetBox11.Enabled = false;
                    this.OctetBox12.Enabled = false;
                    this.OctetBox9.Text = "";
                    this.OctetBox10.Text = "";
                    this.OctetBox11.Text = "";
                    this.OctetBox12.Text = "";
                    this.SetDefaultGatewayVisible(false);
                }

            }
            // The serial number group and each of its four option radios are enabled from separate
            // USB items, so a single option can be greyed out while the group stays usable.
            this.iSerialGroup.Enabled = DeviceInfo.usbInfo.iSerialNumber.itemEnabled;
            this.currentSerialRadio.Enabled = DeviceInfo.usbInfo.settingCurrent.itemEnabled;
            this.printerSerialRadio.Enabled = DeviceInfo.usbInfo.settingUsePrinterSerialNum.itemEnabled;
            this.inputSerialRadio.Enabled = DeviceInfo.usbInfo.settingInput.itemEnabled;
            // The input box is emptied, and pre-filled with the device default only when the
            // manual input option is enabled.
            this.inputSerialTextBox.Text = "";
            if (DeviceInfo.usbInfo.settingInput.itemEnabled == true)
            {
                this.inputSerialTextBox.Text = DeviceInfo.usbInfo.settingInput.defaultVal;
            }
            // The clear option follows its own flag like the other radios.
            this.clearSerialRadio.Enabled = DeviceInfo.usbInfo.settingClear.itemEnabled;
            // All four radios are unchecked on every call, so no option stays selected from an
            // earlier state. The user or later code has to pick one again.
            this.clearSerialRadio.Checked = false;
            this.currentSerialRadio.Checked = false;
            this.inputSerialRadio.Checked = false;
            this.printerSerialRadio.Checked = false;
            // Both serial number display labels are emptied here. Nothing in this method fills
            // them again.
            this.currentSerialLabel.Text = "";
            this.printerSerialNumberLabel.Text = "";

            // When the serial interface is not supported, none of the serial port controls below
            // are touched.
            if (DeviceInfo.serialInfo.IFSupported)
            {

                this.BaudRateComboBox.Enabled = DeviceInfo.serialInfo.baudRate.itemEnabled;
                this.baudRateLabel.Enabled = DeviceInfo.serialInfo.baudRate.itemEnabled;
                // The second clause can only hold when the first already does. The selection is
                // therefore cleared exactly when the baud rate item is disabled, whatever the item
                // count.
                if ((DeviceInfo.serialInfo.baudRate.itemEnabled == false) ||
                    ((DeviceInfo.serialInfo.baudRate.itemEnabled == false) && (DeviceInfo.serialInfo.baudRate.items.Count == 0)))
                {
                    // SelectedIndex = -1 clears only the selection. The combo's items stay in
                    // place, as with the other serial port combos below.
                    this.BaudRateComboBox.SelectedIndex = -1;
                }
                this.ParityComboBox.Enabled = DeviceInfo.serialInfo.parity.itemEnabled;
                this.parityLabel.Enabled = DeviceInfo.serialInfo.parity.itemEnabled;
                // Same shape as the baud rate check: the parity selection is cleared exactly when
                // the parity item is disabled.
                if ((DeviceInfo.serialInfo.parity.itemEnabled == false)
                    || ((DeviceInfo.serialInfo.parity.itemEnabled == false) && (DeviceInfo.serialInfo.parity.items.Count == 0)))
                {
                    this.ParityComboBox.SelectedIndex = -1;
                }
                // Busy conditions, flow control, printer busy, host busy, break and busy threshold
                // below each repeat the same steps: enable the combo and its label from one flag,
                // and clear the selection when that flag is off.
                this.BusyConditionsComboBox.Enabled = DeviceInfo.serialInfo.busyConditions.itemEnabled;
                this.busyConditionsLabel.Enabled = DeviceInfo.serialInfo.busyConditions.itemEnabled;
                if (DeviceInfo.serialInfo.busyConditions.itemEnabled == false)
                {
                    this.BusyConditionsComboBox.SelectedIndex = -1;
                }
                this.FlowControlComboBox.Enabled = DeviceInfo.serialInfo.flowControl.itemEnabled;
                this.flowControlLabel.Enabled = DeviceInfo.serialInfo.flowControl.itemEnabled;
                if (DeviceInfo.serialInfo.flowControl.itemEnabled == false)
                {
                    this.FlowControlComboBox.SelectedIndex = -1;
                }
                this.PrinterBusyComboBox.Enabled = DeviceInfo.serialInfo.printerBusy.itemEnabled;
                this.printerBusyLabel.Enabled = DeviceInfo.serialInfo.printerBusy.itemEnabled;
                if (DeviceInfo.serialInfo.printerBusy.itemEnabled == false)
                {
                    this.PrinterBusyComboBox.SelectedIndex = -1;
                }
                this.HostBusyComboBox.Enabled = DeviceInfo.serialInfo.hostBusy.itemEnabled;
                this.hostBusyLabel.Enabled = DeviceInfo.serialInfo.hostBusy.itemEnabled;
                if (DeviceInfo.serialInfo.hostBusy.itemEnabled == false)
                {
                    this.HostBusyComboBox.SelectedIndex = -1;
                }
                this.BreakComboBox.Enabled = DeviceInfo.serialInfo.Break.itemEnabled;
                this.breakLabel.Enabled = DeviceInfo.serialInfo.Break.itemEnabled;
                if (DeviceInfo.serialInfo.Break.itemEnabled == false)
                {
                    this.BreakComboBox.SelectedIndex = -1;
                }
                this.BusyThresholdComboBox.Enabled = DeviceInfo.serialInfo.busyThreshold.itemEnabled;
                this.busyThresholdLabel.Enabled = DeviceInfo.serialInfo.busyThreshold.itemEnabled;
                if (DeviceInfo.serialInfo.busyThreshold.itemEnabled == false)
                {
                    this.BusyThresholdComboBox.SelectedIndex = -1;
                }
            }
        }
        /// <summary>
        /// Fills the five Bluetooth combo boxes from DeviceInfo item lists. Each enabled combo is
        /// bound to its list and shows its first entry, and each disabled one is unbound. The
        /// device name and PIN are text boxes and are not bound here. Nothing happens when
        /// Bluetooth is not supported.
        /// </summary>
        private void BindBluetoothLists()
        {
            if (DeviceInfo.btInfo.IFSupported)
            {
                // An enabled setting needs at least one item, because setting SelectedIndex to 0
                // on a ComboBox with no items throws ArgumentOutOfRangeException.
                if (DeviceInfo.btInfo.securityMode.itemEnabled)
                {
                    // A new BindingSource wraps the item list with a null data member, so the list
                    // itself is the source and its entries become the combo's items.
                    this.securityModeCombo.DataSource = new BindingSource(DeviceInfo.btInfo.securityMode.items, null);
                    // The display member name comes from the resource string lookup. The same id
                    // is used for all five combos, so each item type is shown through the same
                    // member name.
                    this.securityModeCombo.DisplayMember = TextLookup.ResourceStrings.GetString(996);
                    // Selecting index 0 makes the combo start on the first entry of the list
                    // rather than on no selection.
                    this.securityModeCombo.SelectedIndex = 0;
                }
                else
                {
                    // Unbinding leaves the combo with no items, matching what UpdateControlStates
                    // does for a disabled security mode.
                    this.securityModeCombo.DataSource = null;
                }

                // Inquiry response uses the same bind-or-clear steps as security mode.
                if (DeviceInfo.btInfo.inquiryResponse.itemEnabled)
                {
                    this.inquiryResponseCombo.DataSource = new BindingSource(DeviceInfo.btInfo.inquiryResponse.items, null);
                    this.inquiryResponseCombo.DisplayMember = TextLookup.ResourceStrings.GetString(996);
                    this.inquiryResponseCombo.SelectedIndex = 0;
                }
                else
                {
                    this.inquiryResponseCombo.DataSource = null;
                }


                // iOS auto connection uses the same bind-or-clear steps as the combos above.
                if (DeviceInfo.btInfo.iOSAutoConnection.itemEnabled)
                {
                    this.iosAutoConnectCombo.DataSource = new BindingSource(DeviceInfo.btInfo.iOSAutoConnection.items, null);
                    this.iosAutoConnectCombo.DisplayMember = TextLookup.ResourceStrings.GetString(996);
                    this.iosAutoConnectCombo.SelectedIndex = 0;
                }
                else
                {
                    this.iosAutoConnectCombo.DataSource = null;
                }

                // Profile mode uses the same steps, binding a new BindingSource on every call.
                if (DeviceInfo.btInfo.profileMode.itemEnabled)
                {
                    this.profileModeCombo.DataSource = new BindingSource(DeviceInfo.btInfo.profileMode.items, null);
                    this.profileModeCombo.DisplayMember = TextLookup.ResourceStrings.GetString(996);
                    this.profileModeCombo.SelectedIndex = 0;
                }
                else
                {
                    this.profileModeCombo.DataSource = null;
                }
                // Association model is the last of the five combos and uses the same steps.
                if (DeviceInfo.btInfo.associationModel.itemEnabled)
                {
                    this.associationModelCombo.DataSource = new BindingSource(DeviceInfo.btInfo.associationModel.items, null);
                    this.associationModelCombo.DisplayMember = TextLookup.ResourceStrings.GetString(996);
                    this.associationModelCombo.SelectedIndex = 0;
                }
                else
                {
                    this.associationModelCombo.DataSource = null;
                }
            }

        }
    }
}
