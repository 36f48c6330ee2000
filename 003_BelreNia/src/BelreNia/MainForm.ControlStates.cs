using System.Windows.Forms;
using System.Net.Sockets;
using System.Net.NetworkInformation;

namespace BelreNia
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// This method brings every setting control into line with what the connected device
        /// supports. For each item, itemEnabled sets Enabled, and for some items Visible too. When
        /// an item is unsupported, its stored value is cleared: text boxes get an empty string,
        /// bound combo boxes lose their DataSource, and fixed-list combo boxes get SelectedIndex
        /// -1. A field the device cannot take is therefore left empty rather than holding a value
        /// from a previous device. Interfaces whose IFSupported flag is false are left untouched,
        /// except for the USB block.
        /// </summary>
        private void UpdateControlStates(MainForm.InterfaceMode mode)
        {
            // The Bluetooth controls are only touched when the device has a Bluetooth interface.
            // Otherwise they keep whatever state they already had.
            if (DeviceInfo.btInfo.IFSupported)
            {

                // The label controls share their field's flag, so a label never looks active next
                // to a disabled input.
                this.deviceNameBox.Enabled = DeviceInfo.btInfo.deviceName.itemEnabled;
                this.settingLabel.Enabled = DeviceInfo.btInfo.deviceName.itemEnabled;
                this.protocolLabel.Enabled = DeviceInfo.btInfo.deviceName.itemEnabled;
                if (DeviceInfo.btInfo.deviceName.itemEnabled == false)
                {
                    this.deviceNameBox.Text = "";
                }
                this.securityModeCombo.Enabled = DeviceInfo.btInfo.securityMode.itemEnabled;
                this.keyIndexLabel.Enabled = DeviceInfo.btInfo.securityMode.itemEnabled;
                if (DeviceInfo.btInfo.securityMode.itemEnabled == false)
                {
                    // Setting DataSource to null empties the list. BindBluetoothLists rebinds it
                    // when the item becomes enabled again.
                    this.securityModeCombo.DataSource = null;
                }
                this.passkeyTextBox.Enabled = DeviceInfo.btInfo.pinCode.itemEnabled;
                this.pinLabel.Enabled = DeviceInfo.btInfo.pinCode.itemEnabled;
                this.deviceNameLabel.Enabled = DeviceInfo.btInfo.pinCode.itemEnabled;
                this.scanButton.Enabled = DeviceInfo.btInfo.pinCode.itemEnabled;
                if (DeviceInfo.btInfo.pinCode.itemEnabled == false)
                {
                    this.passkeyTextBox.Text = "";
                }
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
                this.hostLabel.Enabled = DeviceInfo.btInfo.profileMode.itemEnabled;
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
            // The wired and wireless network controls are only updated when the device reports
            // network support.
            if (DeviceInfo.lanInfo.IFSupported)
            {

                this.SaveDhcpComboBox.Enabled = DeviceInfo.lanInfo.saveDHCPinfo.itemEnabled;
                this.dhcpLabel.Enabled = DeviceInfo.lanInfo.saveDHCPinfo.itemEnabled;
                if (DeviceInfo.lanInfo.saveDHCPinfo.itemEnabled == false)
                {
                    // SelectedIndex -1 leaves the combo box with no selection while keeping its
                    // items in place. The other LAN fields, by contrast, clear their text or
                    // unbind their data.
                    this.SaveDhcpComboBox.SelectedIndex = -1;
                }
                this.dhcpTimeTextBox.Enabled = DeviceInfo.lanInfo.DHCPTimeout.itemEnabled;
                this.dhcpTimeoutLabel.Enabled = DeviceInfo.lanInfo.DHCPTimeout.itemEnabled;
                this.dhcpLabel2.Enabled = DeviceInfo.lanInfo.DHCPTimeout.itemEnabled;
                if (DeviceInfo.lanInfo.DHCPTimeout.itemEnabled == false)
                {
                    this.dhcpTimeTextBox.Text = "";
                }
                this.receiveTimeoutTextBox.Enabled = DeviceInfo.lanInfo.receiveTimeout.itemEnabled;
                this.channelLabel.Enabled = DeviceInfo.lanInfo.receiveTimeout.itemEnabled;
                this.securityLabel.Enabled = DeviceInfo.lanInfo.receiveTimeout.itemEnabled;
                if (DeviceInfo.lanInfo.receiveTimeout.itemEnabled == false)
                {
                    this.receiveTimeoutTextBox.Text = "";
                }
                // The network fields are only shown and enabled when the third tab is active and a
                // device is connected. In every other case the else branch hides, disables and
                // clears all of them, so no stale values from an earlier device stay on screen.
                if (this.PortType == 2 && mode != MainForm.InterfaceMode.Disconnected)
                {
                    // Visibility is set before Enabled. A field the device does not support is
                    // therefore hidden as well as greyed out, and each label follows the same flag
                    // as its input.
                    this.OperationModeComboBox.Visible = DeviceInfo.lanInfo.OperationMode.itemEnabled;
                    this.logLabel.Visible = DeviceInfo.lanInfo.OperationMode.itemEnabled;
                    this.networkNameTextBox.Visible = DeviceInfo.lanInfo.SSID.itemEnabled;
                    this.passphraseLabel.Visible = DeviceInfo.lanInfo.SSID.itemEnabled;
                    this.GhzChannelComboBox.Visible = DeviceInfo.lanInfo.GHzChannel.itemEnabled;
                    this.accessKeyLabel.Visible = DeviceInfo.lanInfo.GHzChannel.itemEnabled;
                    this.SecurityProtocolComboBox.Visible = DeviceInfo.lanInfo.SecurityProtocols.itemEnabled;
                    this.networkNameLabel.Visible = DeviceInfo.lanInfo.SecurityProtocols.itemEnabled;
                    this.optionCombo.Visible = DeviceInfo.lanInfo.Cliphertype.itemEnabled;
                    this.optionLabel.Visible = DeviceInfo.lanInfo.Cliphertype.itemEnabled;
                    this.ConfigValueBox.Visible = DeviceInfo.lanInfo.NetworkKey.itemEnabled;
                    this.configValueLabel.Visible = DeviceInfo.lanInfo.NetworkKey.itemEnabled;
                    this.AuthenticationComboBox.Visible = DeviceInfo.lanInfo.Authentication.itemEnabled;
                    this.portFieldLabel.Visible = DeviceInfo.lanInfo.Authentication.itemEnabled;
                    this.gatewayTextBox.Visible = DeviceInfo.lanInfo.User.itemEnabled;
                    this.dnsFieldLabel.Visible = DeviceInfo.lanInfo.User.itemEnabled;
                    this.netmaskTextBox.Visible = DeviceInfo.lanInfo.Password.itemEnabled;
                    this.gatewayFieldLabel.Visible = DeviceInfo.lanInfo.Password.itemEnabled;
                    this.ipAddressTextBox.Visible = DeviceInfo.lanInfo.AnonymousID.itemEnabled;
                    this.ipAddressLabel.Visible = DeviceInfo.lanInfo.AnonymousID.itemEnabled;
                    this.securityTypeComboBox.Visible = DeviceInfo.lanInfo.typeWEP.itemEnabled;
                    this.baudLabel.Visible = DeviceInfo.lanInfo.typeWEP.itemEnabled;
                    this.EncryptionTypeComboBox.Visible = DeviceInfo.lanInfo.typeEncord.itemEnabled;
                    this.stopBitsLabel.Visible = DeviceInfo.lanInfo.typeEncord.itemEnabled;
                    this.WepKeyIndexComboBox.Visible = DeviceInfo.lanInfo.WEPKeyIndex.itemEnabled;
                    this.parityLabel.Visible = DeviceInfo.lanInfo.WEPKeyIndex.itemEnabled;
                    this.dnsTextBox.Visible = DeviceInfo.lanInfo.WEPKey.itemEnabled;
                    this.dataBitsLabel.Visible = DeviceInfo.lanInfo.WEPKey.itemEnabled;
                    this.DhcpModeComboBox.Visible = DeviceInfo.lanInfo.DHCP.itemEnabled;
                    this.securityTypeLabel.Visible = DeviceInfo.lanInfo.DHCP.itemEnabled;
                    // Each of the three octet groups is shown or hidden as a whole by its own
                    // helper. The Enabled and Text changes for the four boxes in each group follow
                    // further down.
                    SetFirstGroupVisible(DeviceInfo.lanInfo.USBipAddress.itemEnabled);
                    SetSecondGroupVisible(DeviceInfo.lanInfo.SubnetMask.itemEnabled);
                    SetThirdGroupVisible(DeviceInfo.lanInfo.DefaultGateway.itemEnabled);

                    // While the detailed network fields are active the reset button is both
                    // disabled and hidden. The else branch shows it again, so only one of the two
                    // sets is ever usable at a time.
                    resetButton.Enabled = false;
                    resetButton.Visible = false;

                    this.OperationModeComboBox.Enabled = DeviceInfo.lanInfo.OperationMode.itemEnabled;
                    this.logLabel.Enabled = DeviceInfo.lanInfo.OperationMode.itemEnabled;
                    if (DeviceInfo.lanInfo.OperationMode.itemEnabled == false)
                    {
                        this.OperationModeComboBox.DataSource = null;
                    }
                    this.networkNameTextBox.Enabled = DeviceInfo.lanInfo.SSID.itemEnabled;
                    this.passphraseLabel.Enabled = DeviceInfo.lanInfo.SSID.itemEnabled;
                    if (DeviceInfo.lanInfo.SSID.itemEnabled == false)
                    {
                        this.networkNameTextBox.Text = "";
                    }
                    this.GhzChannelComboBox.Enabled = DeviceInfo.lanInfo.GHzChannel.itemEnabled;
                    this.accessKeyLabel.Enabled = DeviceInfo.lanInfo.GHzChannel.itemEnabled;
                    if (DeviceInfo.lanInfo.GHzChannel.itemEnabled == false)
                    {
                        this.GhzChannelComboBox.DataSource = null;
                    }
                    this.SecurityProtocolComboBox.Enabled = DeviceInfo.lanInfo.SecurityProtocols.itemEnabled;
                    this.networkNameLabel.Enabled = DeviceInfo.lanInfo.SecurityProtocols.itemEnabled;
                    if (DeviceInfo.lanInfo.SecurityProtocols.itemEnabled == false)
                    {
                        this.SecurityProtocolComboBox.DataSource = null;
                    }
                    this.optionCombo.Enabled = DeviceInfo.lanInfo.Cliphertype.itemEnabled;
                    this.optionLabel.Enabled = DeviceInfo.lanInfo.Cliphertype.itemEnabled;
                    if (DeviceInfo.lanInfo.Cliphertype.itemEnabled == false)
                    {
                        this.optionCombo.DataSource = null;
                    }
                    this.ConfigValueBox.Enabled = DeviceInfo.lanInfo.NetworkKey.itemEnabled;
                    this.configValueLabel.Enabled = DeviceInfo.lanInfo.NetworkKey.itemEnabled;
                    if (DeviceInfo.lanInfo.NetworkKey.itemEnabled == false)
                    {
                        this.ConfigValueBox.Text = "";
                    }
                    this.AuthenticationComboBox.Enabled = DeviceInfo.lanInfo.Authentication.itemEnabled;
                    this.portFieldLabel.Enabled = DeviceInfo.lanInfo.Authentication.itemEnabled;
                    if (DeviceInfo.lanInfo.Authentication.itemEnabled == false)
                    {
                        this.AuthenticationComboBox.DataSource = null;
                    }
                    this.gatewayTextBox.Enabled = DeviceInfo.lanInfo.User.itemEnabled;
                    this.dnsFieldLabel.Enabled = DeviceInfo.lanInfo.User.itemEnabled;
                    if (DeviceInfo.lanInfo.User.itemEnabled == false)
                    {
                        this.gatewayTextBox.Text = "";
                    }
                    this.netmaskTextBox.Enabled = DeviceInfo.lanInfo.Password.itemEnabled;
                    this.gatewayFieldLabel.Enabled = DeviceInfo.lanInfo.Password.itemEnabled;
                    if (DeviceInfo.lanInfo.Password.itemEnabled == false)
                    {
                        this.netmaskTextBox.Text = "";
                    }
                    this.ipAddressTextBox.Enabled = DeviceInfo.lanInfo.AnonymousID.itemEnabled;
                    this.ipAddressLabel.Enabled = DeviceInfo.lanInfo.AnonymousID.itemEnabled;
                    if (DeviceInfo.lanInfo.AnonymousID.itemEnabled == false)
                    {
                        this.ipAddressTextBox.Text = "";
                    }
                    this.securityTypeComboBox.Enabled = DeviceInfo.lanInfo.typeWEP.itemEnabled;
                    this.baudLabel.Enabled = DeviceInfo.lanInfo.typeWEP.itemEnabled;
                    if (DeviceInfo.lanInfo.typeWEP.itemEnabled == false)
                    {
                        this.securityTypeComboBox.DataSource = null;
                    }
                    this.EncryptionTypeComboBox.Enabled = DeviceInfo.lanInfo.typeEncord.itemEnabled;
                    this.stopBitsLabel.Enabled = DeviceInfo.lanInfo.typeEncord.itemEnabled;
                    if (DeviceInfo.lanInfo.typeEncord.itemEnabled == false)
                    {
                        this.EncryptionTypeComboBox.DataSource = null;
                    }
                    this.WepKeyIndexComboBox.Enabled = DeviceInfo.lanInfo.WEPKeyIndex.itemEnabled;
                    this.parityLabel.Enabled = DeviceInfo.lanInfo.WEPKeyIndex.itemEnabled;
                    if (DeviceInfo.lanInfo.WEPKeyIndex.itemEnabled == false)
                    {
                        this.WepKeyIndexComboBox.DataSource = null;
                    }
                    this.dnsTextBox.Enabled = DeviceInfo.lanInfo.WEPKey.itemEnabled;
                    this.dataBitsLabel.Enabled = DeviceInfo.lanInfo.WEPKey.itemEnabled;
                    if (DeviceInfo.lanInfo.WEPKey.itemEnabled == false)
                    {
                        this.dnsTextBox.Text = "";
                    }
                    this.DhcpModeComboBox.Enabled = DeviceInfo.lanInfo.DHCP.itemEnabled;
                    this.securityTypeLabel.Enabled = DeviceInfo.lanInfo.DHCP.itemEnabled;
                    if (DeviceInfo.lanInfo.DHCP.itemEnabled == false)
                    {
                        this.DhcpModeComboBox.DataSource = null;
                    }
                    this.versionFieldLabel.Enabled = DeviceInfo.lanInfo.USBipAddress.itemEnabled;
                    this.countryFieldLabel.Enabled = DeviceInfo.lanInfo.USBipAddress.itemEnabled;
                    this.regionFieldLabel.Enabled = DeviceInfo.lanInfo.USBipAddress.itemEnabled;
                    this.rateFieldLabel.Enabled = DeviceInfo.lanInfo.USBipAddress.itemEnabled;
                    this.OctetBox1.Enabled = DeviceInfo.lanInfo.USBipAddress.itemEnabled;
                    this.OctetBox2.Enabled = DeviceInfo.lanInfo.USBipAddress.itemEnabled;
                    this.OctetBox3.Enabled = DeviceInfo.lanInfo.USBipAddress.itemEnabled;
                    this.OctetBox4.Enabled = DeviceInfo.lanInfo.USBipAddress.itemEnabled;
                    if (DeviceInfo.lanInfo.USBipAddress.itemEnabled == false)
                    {
                        this.OctetBox1.Text = "";
                        this.OctetBox2.Text = "";
                        this.OctetBox3.Text = "";
                        this.OctetBox4.Text = "";
                    }
                    this.bandFieldLabel.Enabled = DeviceInfo.lanInfo.SubnetMask.itemEnabled;
                    // rateFieldLabel is also set by the USBipAddress flag above. Because this line
                    // runs later, the SubnetMask flag decides its final state.
                    this.rateFieldLabel.Enabled = DeviceInfo.lanInfo.SubnetMask.itemEnabled;
                    this.speedFieldLabel.Enabled = DeviceInfo.lanInfo.SubnetMask.itemEnabled;
                    this.timeoutFieldLabel.Enabled = DeviceInfo.lanInfo.SubnetMask.itemEnabled;
                    this.OctetBox5.Enabled = DeviceInfo.lanInfo.SubnetMask.itemEnabled;
                    this.OctetBox6.Enabled = DeviceInfo.lanInfo.SubnetMask.itemEnabled;
                    this.OctetBox7.Enabled = DeviceInfo.lanInfo.SubnetMask.itemEnabled;
                    this.OctetBox8.Enabled = DeviceInfo.lanInfo.SubnetMask.itemEnabled;
                    if (DeviceInfo.lanInfo.SubnetMask.itemEnabled == false)
                    {
                        this.OctetBox5.Text = "";
                        this.OctetBox6.Text = "";
                        this.OctetBox7.Text = "";
                        this.OctetBox8.Text = "";
                    }
                    this.powerLabel.Enabled = DeviceInfo.lanInfo.DefaultGateway.itemEnabled;
                    this.speedFieldLabel.Enabled = DeviceInfo.lanInfo.DefaultGateway.itemEnabled;
                    this.pinFieldLabel.Enabled = DeviceInfo.lanInfo.DefaultGateway.itemEnabled;
                    this.wepKeyFieldLabel.Enabled = DeviceInfo.lanInfo.DefaultGateway.itemEnabled;
                    this.OctetBox9.Enabled = DeviceInfo.lanInfo.DefaultGateway.itemEnabled;
                    this.OctetBox10.Enabled = DeviceInfo.lanInfo.DefaultGateway.itemEnabled;
                    this.OctetBox11.Enabled = DeviceInfo.lanInfo.DefaultGateway.itemEnabled;
                    this.OctetBox12.Enabled = DeviceInfo.lanInfo.DefaultGateway.itemEnabled;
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
                    // This branch is reached when another tab is active or no device is connected.
                    // It undoes everything the branch above may have set, because controls left
                    // from an earlier connection would otherwise stay visible and editable.
                    resetButton.Enabled = true;
                    resetButton.Visible = true;

                    this.OperationModeComboBox.Enabled = false;
                    this.OperationModeComboBox.Hide();
                    this.logLabel.Enabled = false;
                    this.logLabel.Hide();
                    this.OperationModeComboBox.DataSource = null;
                    this.networkNameTextBox.Enabled = false;
                    this.networkNameTextBox.Hide();
                    this.passphraseLabel.Enabled = false;
                    this.passphraseLabel.Hide();
                    this.networkNameTextBox.Text = "";
                    this.GhzChannelComboBox.Enabled = false;
                    this.GhzChannelComboBox.Hide();
                    this.accessKeyLabel.Enabled = false;
                    this.accessKeyLabel.Hide();
                    this.GhzChannelComboBox.DataSource = null;
                    this.SecurityProtocolComboBox.Enabled = false;
                    this.SecurityProtocolComboBox.Hide();
                    this.networkNameLabel.Enabled = false;
                    this.networkNameLabel.Hide();
                    this.SecurityProtocolComboBox.DataSource = null;
                    this.optionCombo.Enabled = false;
                    this.optionCombo.Hide();
                    this.optionLabel.Enabled = false;
                    this.optionLabel.Hide();
                    this.optionCombo.DataSource = null;
                    this.ConfigValueBox.Enabled = false;
                    this.ConfigValueBox.Hide();
                    this.configValueLabel.Enabled = false;
                    this.configValueLabel.Hide();
                    this.ConfigValueBox.Text = "";
                    this.AuthenticationComboBox.Enabled = false;
                    this.AuthenticationComboBox.Hide();
                    this.portFieldLabel.Enabled = false;
                    this.portFieldLabel.Hide();
                    this.AuthenticationComboBox.DataSource = null;
                    this.gatewayTextBox.Enabled = false;
                    this.gatewayTextBox.Hide();
                    this.dnsFieldLabel.Enabled = false;
                    this.dnsFieldLabel.Hide();
                    this.gatewayTextBox.Text = "";
                    this.netmaskTextBox.Enabled = false;
                    this.netmaskTextBox.Hide();
                    this.gatewayFieldLabel.Enabled = false;
                    this.gatewayFieldLabel.Hide();
                    this.netmaskTextBox.Text = "";
                    this.ipAddressTextBox.Enabled = false;
                    this.ipAddressTextBox.Hide();
                    this.ipAddressLabel.Enabled = false;
                    this.ipAddressLabel.Hide();
                    this.ipAddressTextBox.Text = "";
                    this.securityTypeComboBox.Enabled = false;
                    this.securityTypeComboBox.Hide();
                    this.baudLabel.Enabled = false;
                    this.baudLabel.Hide();
                    this.securityTypeComboBox.DataSource = null;
                    this.EncryptionTypeComboBox.Enabled = false;
                    this.EncryptionTypeComboBox.Hide();
                    this.stopBitsLabel.Enabled = false;
                    this.stopBitsLabel.Hide();
                    this.EncryptionTypeComboBox.DataSource = null;
                    this.WepKeyIndexComboBox.Enabled = false;
                    this.WepKeyIndexComboBox.Hide();
                    this.parityLabel.Enabled = false;
                    this.parityLabel.Hide();
                    this.WepKeyIndexComboBox.DataSource = null;
                    this.dnsTextBox.Enabled = false;
                    this.dnsTextBox.Hide();
                    this.dataBitsLabel.Enabled = false;
                    this.dataBitsLabel.Hide();
                    this.dnsTextBox.Text = "";
                    this.DhcpModeComboBox.Enabled = false;
                    this.DhcpModeComboBox.Hide();
                    this.securityTypeLabel.Enabled = false;
                    this.securityTypeLabel.Hide();
                    this.DhcpModeComboBox.DataSource = null;
                    this.versionFieldLabel.Enabled = false;
                    this.countryFieldLabel.Enabled = false;
                    this.regionFieldLabel.Enabled = false;
                    this.rateFieldLabel.Enabled = false;
                    this.OctetBox1.Enabled = false;
                    this.OctetBox2.Enabled = false;
                    this.OctetBox3.Enabled = false;
                    this.OctetBox4.Enabled = false;
                    this.OctetBox1.Text = "";
                    this.OctetBox2.Text = "";
                    this.OctetBox3.Text = "";
                    this.OctetBox4.Text = "";
                    // This hides the first octet group after its boxes have been disabled and
                    // cleared. The second and third groups follow the same pattern.
                    this.SetFirstGroupVisible(false);
                    this.bandFieldLabel.Enabled = false;
                    this.rateFieldLabel.Enabled = false;
                    this.speedFieldLabel.Enabled = false;
                    this.timeoutFieldLabel.Enabled = false;
                    this.OctetBox5.Enabled = false;
                    this.OctetBox6.Enabled = false;
                    this.OctetBox7.Enabled = false;
                    this.OctetBox8.Enabled = false;
                    this.OctetBox5.Text = "";
                    this.OctetBox6.Text = "";
                    this.OctetBox7.Text = "";
                    this.OctetBox8.Text = "";
                    this.SetSecondGroupVisible(false);
                    this.powerLabel.Enabled = false;
                    this.speedFieldLabel.Enabled = false;
                    this.pinFieldLabel.Enabled = false;
                    this.wepKeyFieldLabel.Enabled = false;
                    this.OctetBox9.Enabled = false;
                    this.OctetBox10.Enabled = false;
                    this.OctetBox11.Enabled = false;
                    this.OctetBox12.Enabled = false;
                    this.OctetBox9.Text = "";
                    this.OctetBox10.Text = "";
                    this.OctetBox11.Text = "";
                    this.OctetBox12.Text = "";
                    this.SetThirdGroupVisible(false);
                }

            }
            // The USB settings are applied whether or not the device reports USB support, because
            // this block sits outside any IFSupported check.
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
            this.clearSerialRadio.Enabled = DeviceInfo.usbInfo.settingClear.itemEnabled;
            // All four serial-number radio buttons start unchecked, so no USB serial-number action
            // is selected after a refresh until the user picks one.
            this.clearSerialRadio.Checked = false;
            this.currentSerialRadio.Checked = false;
            this.inputSerialRadio.Checked = false;
            this.printerSerialRadio.Checked = false;
            this.currentSerialLabel.Text = "";
            this.keyLabel.Text = "";

            // The serial controls change only if the device has a serial interface. These combo
            // boxes are cleared through SelectedIndex rather than DataSource, so their item lists
            // survive being disabled.
            if (DeviceInfo.serialInfo.IFSupported)
            {

                this.BaudRateComboBox.Enabled = DeviceInfo.serialInfo.baudRate.itemEnabled;
                this.baudRateLabel.Enabled = DeviceInfo.serialInfo.baudRate.itemEnabled;
                // When the item is disabled, the selection is cleared whether the item list is
                // empty or not.
                if ((DeviceInfo.serialInfo.baudRate.itemEnabled == false) ||
                    ((DeviceInfo.serialInfo.baudRate.itemEnabled == false) && (DeviceInfo.serialInfo.baudRate.items.Count == 0)))
                {
                    this.BaudRateComboBox.SelectedIndex = -1;
                }
                this.DataLengthComboBox.Enabled = DeviceInfo.serialInfo.parity.itemEnabled;
                this.parityLabel2.Enabled = DeviceInfo.serialInfo.parity.itemEnabled;
                if ((DeviceInfo.serialInfo.parity.itemEnabled == false)
                    || ((DeviceInfo.serialInfo.parity.itemEnabled == false) && (DeviceInfo.serialInfo.parity.items.Count == 0)))
                {
                    this.DataLengthComboBox.SelectedIndex = -1;
                }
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
                this.breakLabel.Enabled = DeviceInfo.serialInfo.hostBusy.itemEnabled;
                if (DeviceInfo.serialInfo.hostBusy.itemEnabled == false)
                {
                    this.HostBusyComboBox.SelectedIndex = -1;
                }
                this.BreakComboBox.Enabled = DeviceInfo.serialInfo.Break.itemEnabled;
                this.bandLabel.Enabled = DeviceInfo.serialInfo.Break.itemEnabled;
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
        /// This fills each enabled Bluetooth combo box from the device's own item list and selects
        /// the first entry. Disabled items have their list unbound instead. Nothing happens when
        /// the device has no Bluetooth interface.
        /// </summary>
        private void BindBluetoothLists()
        {
            if (DeviceInfo.btInfo.IFSupported)
            {
                if (DeviceInfo.btInfo.securityMode.itemEnabled)
                {
                    // The BindingSource wraps the device's item list, so the combo box shows that
                    // list's entries. DisplayMember chooses which property of each entry is
                    // displayed.
                    this.securityModeCombo.DataSource = new BindingSource(DeviceInfo.btInfo.securityMode.items, null);
                    this.securityModeCombo.DisplayMember = TextLookup.ResourceStrings.GetString(996);
                    // SelectedIndex 0 assumes the list has at least one entry. On an empty list
                    // this would throw ArgumentOutOfRangeException.
                    this.securityModeCombo.SelectedIndex = 0;
                }
                else
                {
                    // The list is unbound so the disabled combo box shows no options. This matches
                    // how UpdateControlStates clears the same field.
                    this.securityModeCombo.DataSource = null;
                }

                if (DeviceInfo.btInfo.inquiryResponse.itemEnabled)
                {
                    // The same pattern as the security mode list: bind, set the display property,
                    // then select the first entry.
                    this.inquiryResponseCombo.DataSource = new BindingSource(DeviceInfo.btInfo.inquiryResponse.items, null);
                    this.inquiryResponseCombo.DisplayMember = TextLookup.ResourceStrings.GetString(996);
                    this.inquiryResponseCombo.SelectedIndex = 0;
                }
                else
                {
                    this.inquiryResponseCombo.DataSource = null;
                }


                // The iOS auto-connection list follows the same bind-or-clear rule as the lists
                // above.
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

                // The profile mode list follows the same bind-or-clear rule.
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
                // The association model list follows the same bind-or-clear rule.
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
