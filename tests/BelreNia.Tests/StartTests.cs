/*
 * Covers MainForm's start-up and port list through FormHarness and PortDiscoveryRule. The form
 * registers its port search at start, the ports found fill the selector, ConnectButton repeats the
 * search, and closing the form ends it. Tests set the ports file with UsePorts before starting or
 * refreshing. They then check the call log, the selector entries and which controls are enabled.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

// Start, the port list, its refresh and closing, through MainForm as the program runs it.
public class StartTests
{
    /// <summary>
    /// Two port lines that open without error: a USB port (status 1) and a serial port (status
    /// 0x10002).
    /// </summary>
    const string Usb = "1 | USB001 | USB printer port | 26 | 0 | 2.50 | A1B2C3D4 | ok";
    const string Serial = "0x10002 | COM1 | - | 30 | 64 | 1.10 | S0000001 | ok";

    [Fact]
    public void StartBuildsTheFormFromItsResourcesAndStartsThePortSearch()
    {
        using (FormHarness h = new FormHarness(Usb))
        {
            Assert.Equal("7690", h.OnUi(() => h.Field<ComboBox>("ItemSelector").Name));
            Assert.Equal(new System.Drawing.Size(980, 640), h.OnUi(() => h.Form.ClientSize));
            Assert.True(h.OnUi(() => h.Field<Button>("applyButton").Visible));
            // The log line shows that the port search callback was registered during start.
            Assert.Contains("SPSWE_GUL SetCallbackFoundAllDeviceList 15 callback 0x10000 0", FormHarness.Logged());
        }
    }

    [Fact]
    public void AfterTheScanTheSelectorHoldsEveryReportedPortInItsFormat()
    {
        using (FormHarness h = new FormHarness(Usb, Serial))
        {
            FormHarness.WaitFor(() => h.OnUi(() => h.Field<Button>("ScanButton").Enabled));
            // A USB port shows its model in parentheses after a tab, while a serial port shows
            // "(Serial)" instead of its "-" model; their interface codes are 2 and 3.
            Assert.Equal(new[] { "USB001\t(USB printer port)", "COM1\t(Serial)" }, h.Ports().Select(p => p.Key));
            Assert.Equal(new[] { 2, 3 }, h.Ports().Select(p => p.Value));
            Assert.Equal(0, h.OnUi(() => h.Field<ComboBox>("ItemSelector").SelectedIndex));
            Assert.Empty(h.MessagesShown());
        }
    }

    [Fact]
    public void EachPortStatusGivesItsInterfaceCodeAndText()
    {
        // The status decides code and text: 1 gives USB code 2, 0x20002 gives serial code 3, 4
        // gives Bluetooth code 0 with " iSerial" after the model, and 8 gives LAN code 1. Status
        // 16, an empty name or a nonzero error code drops the port.
        Assert.Equal(new object[] { "USB001", "USB001\t(USB printer port)", 2 }, PortDiscoveryRule.Found(1, "USB001", "USB printer port"));
        Assert.Equal(new object[] { "COM1", "COM1\t(Serial)", 3 }, PortDiscoveryRule.Found(0x20002, "COM1", "-"));
        Assert.Equal(new object[] { "BT0001", "BT0001\t(SLP-BT iSerial)", 0 }, PortDiscoveryRule.Found(4, "BT0001", "SLP-BT"));
        Assert.Equal(new object[] { "LAN001", "LAN001\t(SLP-LAN)", 1 }, PortDiscoveryRule.Found(8, "LAN001", "SLP-LAN"));
        Assert.Null(PortDiscoveryRule.Found(16, "OTHER", "dropped"));
        Assert.Null(PortDiscoveryRule.Found(1, "", "no name"));
        Assert.Null(PortDiscoveryRule.Found(1, "USB002", "failed", errorCode: 5));
    }

    [Fact]
    public void WithNoPortTheNoPortMessageShowsAndTheControlsAreDisabled()
    {
        using (FormHarness h = new FormHarness())
        {
            // With no port the selector never fills, so the test waits for the message box
            // instead.
            FormHarness.WaitFor(() => h.MessagesShown().Length > 0);
            Assert.Equal(new[] { "No printer port was found." }, h.MessagesShown());
            Assert.False(h.OnUi(() => h.Field<Button>("ScanButton").Enabled));
            Assert.False(h.OnUi(() => h.Field<Button>("saveButton").Enabled));
            Assert.False(h.OnUi(() => h.Field<TabControl>("InterfaceTabControl").Enabled));
            // ConnectButton stays enabled so the list can still be refreshed.
            Assert.True(h.OnUi(() => h.Field<Button>("ConnectButton").Enabled));
        }
    }

    [Fact]
    public void TheConnectButtonRefreshesTheList()
    {
        using (FormHarness h = new FormHarness(Usb))
        {
            FormHarness.WaitFor(() => h.OnUi(() => h.Field<Button>("ScanButton").Enabled));
            // The new ports file takes effect at the next search, which ConnectButton starts.
            FormHarness.UsePorts(Usb, Serial);
            h.OnUi(() => h.Field<Button>("ConnectButton").PerformClick());
            // ScanButton is disabled at once while the refresh runs.
            Assert.False(h.OnUi(() => h.Field<Button>("ScanButton").Enabled));
            FormHarness.WaitFor(() => h.OnUi(() => h.Field<Button>("ScanButton").Enabled), 25000);
            Assert.Equal(new[] { "USB001\t(USB printer port)", "COM1\t(Serial)" }, h.Ports().Select(p => p.Key));
        }
    }

    [Fact]
    public void ARefreshThatFindsNoPortLeavesNoPrinterDetected()
    {
        using (FormHarness h = new FormHarness("4 | BT001 | BT printer | 65 | 0 | 2.50 | A1B2C3D4 | ok"))
        {
            FormHarness.WaitFor(() => h.OnUi(() => h.Field<Button>("ScanButton").Enabled));
            // Reading the Bluetooth printer sets AutoDetect, which a refresh that finds no port
            // must clear.
            h.Click("ScanButton");
            Assert.True(h.Field<bool>("AutoDetect"));
            FormHarness.UsePorts();
            h.OnUi(() => h.Field<Button>("ConnectButton").PerformClick());
            FormHarness.WaitFor(() => h.MessagesShown().Length > 0, 25000);
            Assert.Equal(new[] { "No printer port was found." }, h.MessagesShown());
            // The flag is polled rather than read once.
            FormHarness.WaitFor(() => !h.Field<bool>("AutoDetect"));
        }
    }

    [Fact]
    public void ClosingTheFormStopsTheSearchOnce()
    {
        // Dispose closes the form on its UI thread and joins that thread, so the log is complete
        // when read.
        FormHarness h = new FormHarness(Usb);
        h.Dispose();
        string log = FormHarness.Logged();
        // Closing must clear the callback, cancel the search and close the port manager in this
        // order, and close it only once.
        Assert.Contains("SPSWE_GUL SetCallbackFoundAllDeviceList 15 NULL 0x10 0\nSPSWE_GUL CancelFoundDevice\nSPSWE_GUL PortManageClose", log);
        Assert.Equal(1, log.Split('\n').Count(line => line == "SPSWE_GUL PortManageClose"));
    }
}
