/*
 * Drives BelreNia's form end to end. Each test builds a FormHarness from port lines and waits
 * until ScanButton is enabled again after the port search. It then clicks controls as a user would
 * and checks three things: the message boxes the harness answered, the form's private fields, and
 * the call log. Read also clicks ScanButton, so a printer profile is loaded before the test acts;
 * Listed leaves a second serial port in the list and reads nothing. Deleting the log just before a
 * click lets a test prove that the click sent nothing.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BelreNia;
using Xunit;

// The jobs after the port list, each from its control as a user starts it, on the stand-ins.
public class JobTests
{
    /// <summary>
    /// Lists two ports with the given one first; since the selector starts at index 0, a later
    /// ScanButton click reads firstPort.
    /// </summary>
    static FormHarness Listed(string firstPort)
    {
        FormHarness h = new FormHarness(firstPort, "0x10002 | COM1 | - | 30 | 64 | 1.10 | S0000001 | ok");
        // ScanButton becomes enabled once the port search has filled the selector, so waiting on
        // it keeps the test from clicking during the search.
        FormHarness.WaitFor(() => h.OnUi(() => h.Field<Button>("ScanButton").Enabled));
        return h;
    }

    /// <summary>A form whose only port is this printer, read as a user reads it.</summary>
    static FormHarness Read(string port)
    {
        // The form holds this port alone, so the read can only go to it.
        FormHarness h = new FormHarness(port);
        FormHarness.WaitFor(() => h.OnUi(() => h.Field<Button>("ScanButton").Enabled));
        // Click runs PerformClick through Invoke. The read has therefore finished, and any message
        // box has been answered, by the time Read returns.
        h.Click("ScanButton");
        return h;
    }

    static string Text(FormHarness h, string control)
    {
        // Controls belong to the UI thread, so their text is read and written through OnUi.
        return h.OnUi(() => h.Field<Control>(control).Text);
    }

    static void Type(FormHarness h, string control, string text)
    {
        // Setting Text raises the box's change handlers on the UI thread, as typing would.
        h.OnUi(() => h.Field<Control>(control).Text = text);
    }

    // Printer IDs as the catalog rows of DeviceApi.LabelCatalog give them: 64 Default, 65 Mpb30_BT,
    // 66 Mpb30_WL, 67 Mpb30C_BT. The last field holds the printer stand-in's factory settings.
    [Theory]
    [InlineData("1 | USB001 | USB printer port | 64 | 0 | 2.50 | A1B2C3D4 | ok", "DefaultPrinterInfo", "printerSerialNumberLabel", "A1B2C3D4")]
    [InlineData("8 | LAN001 | WLAN printer | 66 | 0 | 2.50 | A1B2C3D4 | ok | WL68=30 WL70=90", "Mpb30_WL", "receiveTimeoutTextBox", "90")]
    [InlineData("4 | BT001 | BT printer | 65 | 0 | 2.50 | A1B2C3D4 | ok | BT35=Lobby", "Mpb30_BT", "deviceNameBox", "Lobby")]
    [InlineData("0x10002 | COM1 | - | 67 | 64 | 1.10 | S0000001 | ok | SC1=1", "FullInterfaceDeviceInfo", "FlowControlComboBox", "Hardware (DTR/DSR)")]
    [InlineData("0x10002 | COM1 | - | 64 | 64 | 1.10 | S0000001 | ok | SC8=132", "DefaultPrinterInfo", "dipBaudrateLabel", "DIP switch: 19200 bps")]
    public void ReadingAPrinterShowsWhatItAnsweredInItsModelsTabs(string port, string profile, string control, string shown)
    {
        // Each row gives a port line, the profile class the read should pick, and a control whose
        // text comes from the line's last field; for example, WL70=90 must show as "90" in
        // receiveTimeoutTextBox.
        using (FormHarness h = Read(port))
        {
            // A good read shows no message box at all, so any error text would appear in Messages.
            Assert.Empty(h.MessagesShown());
            // The runtime type of DeviceInfo is the profile chosen for the printer ID in the port
            // line.
            Assert.Equal(profile, h.Field<BaseInfo>("DeviceInfo").GetType().Name);
            Assert.Equal(shown, Text(h, control));
            // Apply is enabled after a profile is loaded; the next test shows it stays disabled
            // when no profile is chosen.
            Assert.True(h.OnUi(() => h.Field<Button>("applyButton").Enabled));
        }
    }

    [Fact]
    public void APrinterIdThatNoCatalogRowHoldsEndsInTheModelIdMessage()
    {
        // Printer ID 26 is in none of the catalog rows listed above, so the read cannot pick a
        // profile.
        using (FormHarness h = Listed("1 | USB001 | USB printer port | 26 | 64 | 2.50 | A1B2C3D4 | ok"))
        {
            h.Click("ScanButton");
            // The model-ID message is a hidden format string, so the stand-in shows its id.
            Assert.Equal(new[] { "1280" }, h.MessagesShown());
            // The open call is logged with its port and result. The ID queries must follow in
            // exactly this order with nothing between them, because the expected text spans three
            // log lines.
            Assert.Contains("SPSWL_API OpenMonPrinterW 145 USB001 -> 1", FormHarness.Logged());
            Assert.Contains("SPSWL_API id query 1\nSPSWL_API id query 2\nSPSWL_API id query 65\n", FormHarness.Logged());
            // A failed read leaves DeviceInfo null and apply disabled, so nothing can be written
            // for an unknown model.
            Assert.Null(h.Field<BaseInfo>("DeviceInfo"));
            Assert.False(h.OnUi(() => h.Field<Button>("applyButton").Enabled));
        }
    }

    [Fact]
    public void ApplyChecksTheFieldsThenWritesAndResetsAndARereadShowsTheNewValues()
    {
        // The last field seeds the printer's values: WL68 feeds the DHCP timeout box, WL70 the
        // receive timeout and WL35 the SSID box.
        using (FormHarness h = Read("1 | USB001 | USB printer port | 66 | 0 | 2.50 | A1B2C3D4 | ok | WL68=30 WL70=60 WL35=Office"))
        {
            // Over USB the WLAN tab shows the wireless fields, their lists among them.
            h.OnUi(() => h.Field<TabControl>("InterfaceTabControl").SelectedIndex = 1);
            Type(h, "ssidTextBox", "Warehouse");
            // 301 is one past the DHCP range of 1 to 300 traced in RuleTests, so the first apply
            // must stop at validation.
            Type(h, "dhcpTimeTextBox", "301");
            // Deleting the log here lets the empty-log check below prove that validation stopped
            // the write.
            File.Delete(FormHarness.Log);
            h.Click("applyButton");
            Assert.Equal(new[] { "Invalid input: DHCP timeout" }, h.MessagesShown());
            Assert.Equal("", FormHarness.Logged());

            Type(h, "dhcpTimeTextBox", "45");
            h.Click("applyButton");
            // Skip(1) drops the earlier invalid-input message. The confirmation is answered Yes
            // because Answers is empty, and the success box follows.
            Assert.Equal(new[] { "The settings will be written to the printer. The printer will be reset. Continue?", "The settings were written to the printer." },
                h.MessagesShown().Skip(1));
            // The pattern needs the SSID (WL 35) set before the DHCP timeout (WL 68), and the
            // reset after both, with any lines between them.
            Assert.Matches("set WL 35 = Warehouse\n(.*\n)*.*set WL 68 = 45\n(.*\n)*.*reset command\n", FormHarness.Logged());

            // Blanking both boxes before the reread proves the values come back from the printer
            // rather than staying in the form.
            Type(h, "ssidTextBox", "");
            Type(h, "dhcpTimeTextBox", "");
            h.Click("ScanButton");
            Assert.Equal("Warehouse", Text(h, "ssidTextBox"));
            Assert.Equal("45", Text(h, "dhcpTimeTextBox"));
            // Skip(3) passes over the three earlier messages, so the reread must add none.
            Assert.Equal(new string[0], h.MessagesShown().Skip(3));
        }
    }

    [Fact]
    public void ApplyRefusesAListWithNoChoiceAndSendsNothing()
    {
        using (FormHarness h = Read("0x10002 | COM1 | - | 67 | 64 | 1.10 | S0000001 | ok"))
        {
            // Index -1 leaves the flow-control list with no choice, which apply must reject by the
            // list's name.
            h.OnUi(() => h.Field<ComboBox>("FlowControlComboBox").SelectedIndex = -1);
            File.Delete(FormHarness.Log);
            h.Click("applyButton");
            Assert.Equal(new[] { "Invalid input: Flow control" }, h.MessagesShown());
            Assert.Equal("", FormHarness.Logged());
        }
    }

    [Fact]
    public void ASavedFileLoadsBackWithItsModelAndValues()
    {
        // A unique file name keeps runs from reading each other's files.
        string file = Path.Combine(Path.GetTempPath(), "belrenia-saved-" + Guid.NewGuid().ToString("N") + ".bin");
        const string printer = "0x10002 | COM1 | - | 67 | 64 | 1.10 | S0000001 | ok";
        using (FormHarness h = Read(printer))
        {
            // Index 1 is the entry shown as "Hardware (DTR/DSR)", the text checked after loading.
            h.OnUi(() => h.Field<ComboBox>("FlowControlComboBox").SelectedIndex = 1);
            // The save dialog's filter is a hidden string, which the stand-in makes "1680", no valid
            // filter: saveButton ends in the program's error message. The file is then written by
            // the steps that follow the dialog in ExportSettingsToFile.
            h.Click("saveButton");
            Assert.Equal(new[] { "An unexpected error occurred. 1718" }, h.MessagesShown());
            // Call picks each private method by name and argument count and runs it on the UI
            // thread.
            h.SetField("FileCommandData", new FileStruct());
            h.Call("BuildForCreateFile", 0);
            h.Call("SaveFile", file);
        }
        // 390 bytes is the size the current parser accepts; the file-check test below treats 346
        // as the legacy size and rejects 100.
        Assert.Equal(390, new FileInfo(file).Length);
        // A second form on the same printer line, with nothing read, shows that the profile and
        // values come from the file alone.
        using (FormHarness h = new FormHarness(printer))
        {
            FormHarness.WaitFor(() => h.OnUi(() => h.Field<Button>("ScanButton").Enabled));
            // The harness watcher types this path into the next file dialog, presses its open
            // button and clears FileToOpen.
            h.FileToOpen = file;
            h.Click("searchButton");
            Assert.Empty(h.MessagesShown());
            Assert.Equal("FullInterfaceDeviceInfo", h.Field<BaseInfo>("DeviceInfo").GetType().Name);
            Assert.Equal("Hardware (DTR/DSR)", Text(h, "FlowControlComboBox"));
        }
    }

    [Fact]
    public void DefaultPutsThePrintersDefaultsInTheForm()
    {
        using (FormHarness h = Read("8 | LAN001 | WLAN printer | 66 | 0 | 2.50 | A1B2C3D4 | ok | WL68=30 WL70=60"))
        {
            // 45 differs from the printer default of 30 given by WL68=30, so a return to the
            // default is visible.
            Type(h, "dhcpTimeTextBox", "45");
            h.Click("resetButton");
            Assert.Equal("30", Text(h, "dhcpTimeTextBox"));
            Assert.Empty(h.MessagesShown());
        }
    }

    [Fact]
    public void DefaultPinPutsThePrintersDefaultPinInThePinBox()
    {
        using (FormHarness h = Read("4 | BT001 | BT printer | 65 | 0 | 2.50 | A1B2C3D4 | ok | BT128=4321"))
        {
            // 9999 differs from the default PIN BT128=4321, which deviceScanButton must put back.
            Type(h, "passkeyTextBox", "9999");
            h.Click("deviceScanButton");
            Assert.Equal("4321", Text(h, "passkeyTextBox"));
            Assert.Empty(h.MessagesShown());
        }
    }

    [Fact]
    public void APortThatDoesNotOpenShowsItsCode()
    {
        // The last field, -20, is the result the open returns; the message carries it in brackets
        // on a new line.
        using (FormHarness h = Listed("1 | USB001 | USB printer port | 26 | 0 | 2.50 | A1B2C3D4 | -20"))
        {
            h.Click("ScanButton");
            Assert.Equal(new[] { "The printer could not be opened.\r\n[-20]" }, h.MessagesShown());
        }
    }

    [Fact]
    public void APrinterThatNeverAnswersFailsAfterTheBackOff()
    {
        using (FormHarness h = Listed("1 | USB001 | USB printer port | 26 | 0 | 2.50 | A1B2C3D4 | silent"))
        {
            // The click is timed to check that the failure comes only after waiting, between 3.5
            // and 20 seconds, and not at once.
            Stopwatch watch = Stopwatch.StartNew();
            h.Click("ScanButton");
            Assert.InRange(watch.ElapsedMilliseconds, 3500, 20000);
            Assert.Equal(new[] { "1196" }, h.MessagesShown());
            Assert.Contains("SPSWL_API Reset 1", FormHarness.Logged());
        }
    }

    /// <summary>A settings file: header, version, size and printer ID as nibbles, the rest zero.</summary>
    static string SettingsFile(int size, int version, int printerId)
    {
        // Bytes 0 and 1 hold the header. The version and the printer ID each spread over four
        // bytes, one nibble per byte, highest nibble first. For example, version 272 (0x0110)
        // becomes 0,1,1,0 at bytes 2 to 5, and ID 26 (0x001A) becomes 0,0,1,10 at bytes 10 to 13.
        byte[] data = new byte[size];
        data[0] = 0x13;
        data[1] = 0x28;
        // The loop writes four nibbles of each value; every file built here has at least 100
        // bytes, so both ranges fit.
        for (int i = 0; i < 4 && 2 + i < size; i++)
        {
            data[2 + i] = (byte)((version >> (12 - 4 * i)) & 0xF);
            data[10 + i] = (byte)((printerId >> (12 - 4 * i)) & 0xF);
        }
        string file = Path.Combine(Path.GetTempPath(), "belrenia-settings-" + Guid.NewGuid().ToString("N") + ".bin");
        File.WriteAllBytes(file, data);
        return file;
    }

    [Fact]
    public void LoadingAFileEndsInTheMessageOfItsFirstFailingCheck()
    {
        using (FormHarness h = Listed("1 | USB001 | USB printer port | 26 | 0 | 2.50 | A1B2C3D4 | ok"))
        {
            // Each file fails a different check. The first has the wrong size and the second has
            // version 0. The third is full size but has the unsupported ID 26. The last two have
            // the legacy size 346: version 16 (0x010) has bit 0x100 clear, and version 272 (0x110)
            // has it set, passes and reaches the printer-ID check.
            string[] files =
            {
                SettingsFile(100, 16, 26),
                SettingsFile(390, 0, 26),
                SettingsFile(390, 16, 26),
                SettingsFile(346, 16, 26),
                SettingsFile(346, 272, 26),
            };
            foreach (string file in files)
            {
                // Each click opens one file dialog, which the watcher fills with this path. The
                // error box is answered before Click returns, so the messages line up with the
                // files.
                h.FileToOpen = file;
                h.Click("searchButton");
            }
            Assert.Equal(new[]
            {
                "The file size is not valid.",
                "The file does not hold valid settings data.",
                "This file is for a printer that BelreNia does not support.",
                // A legacy-size file goes to the legacy parser, which wants version bit 0x100.
                "The file does not hold valid settings data.",
                "This file is for a printer that BelreNia does not support.",
            }, h.MessagesShown());
        }
    }

    [Fact]
    public void SavingBeforeAnyPrinterWasReadEndsInTheProgramsMessage()
    {
        using (FormHarness h = Listed("1 | USB001 | USB printer port | 26 | 0 | 2.50 | A1B2C3D4 | ok"))
        {
            // The same error follows as after a read, so this outcome does not depend on a loaded
            // profile.
            h.Click("saveButton");
            Assert.Equal(new[] { "An unexpected error occurred. 1718" }, h.MessagesShown());
            // Apply, the printer's defaults and the default PIN act on a read printer: until one is read
            // the apply button and the settings tabs that hold the other two are disabled.
            Assert.False(h.OnUi(() => h.Field<Button>("applyButton").Enabled));
            Assert.False(h.OnUi(() => h.Field<TabControl>("InterfaceTabControl").Enabled));
            // The buttons sit in the disabled tab control, so neither can take focus.
            Assert.False(h.OnUi(() => h.Field<Button>("resetButton").CanSelect || h.Field<Button>("deviceScanButton").CanSelect));
        }
    }

    static bool Refused(FormHarness h, string box, char key)
    {
        // OnKeyPress is protected, so it is called by reflection; it raises KeyPress, and the
        // form's handler sets Handled to refuse the key.
        KeyPressEventArgs press = new KeyPressEventArgs(key);
        MethodInfo onKeyPress = typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance);
        h.OnUi(() => onKeyPress.Invoke(h.Field<TextBox>(box), new object[] { press }));
        // True means the key was refused; false means it would be typed.
        return press.Handled;
    }

    [Fact]
    public void KeyFiltersAndOctetClamp()
    {
        using (FormHarness h = new FormHarness())
        {
            // DeviceInfo is set directly to a Bluetooth profile instead of reading a printer.
            h.SetField("DeviceInfo", new Mpb30_BT());
            // Worked cases: the PIN box takes a letter but not a space, the name box refuses 'é'
            // but lets backspace through, and the timeout boxes take digits only. An octet box
            // refuses '.', and the serial input box takes '@' but not '['.
            Assert.False(Refused(h, "passkeyTextBox", 'a'));
            Assert.True(Refused(h, "passkeyTextBox", ' '));
            Assert.True(Refused(h, "deviceNameBox", 'é'));
            Assert.False(Refused(h, "deviceNameBox", '\b'));
            Assert.False(Refused(h, "dhcpTimeTextBox", '7'));
            Assert.True(Refused(h, "receiveTimeoutTextBox", 'x'));
            Assert.True(Refused(h, "OctetBox5", '.'));
            Assert.False(Refused(h, "inputSerialTextBox", '@'));
            Assert.True(Refused(h, "inputSerialTextBox", '['));
            // "300" in an octet box is clamped to 255, while "254" is kept as typed.
            h.OnUi(() => h.Field<TextBox>("OctetBox1").Text = "300");
            Assert.Equal("255", h.OnUi(() => h.Field<TextBox>("OctetBox1").Text));
            h.OnUi(() => h.Field<TextBox>("OctetBox12").Text = "254");
            Assert.Equal("254", h.OnUi(() => h.Field<TextBox>("OctetBox12").Text));
        }
    }

    [Fact]
    public void ASecondCopyExitsOnlyWhenTheRuntimeReportsTheFirst()
    {
        // With no ports the program searches without a printer, and the log is cleared so
        // registration lines can be counted.
        FormHarness.UsePorts();
        File.Delete(FormHarness.Log);
        string program = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BelreNia.exe");
        using (Process first = Process.Start(new ProcessStartInfo("mono", "\"" + program + "\"") { UseShellExecute = false }))
        {
            try
            {
                // The callback registration line shows that the first copy has started its port
                // search.
                FormHarness.WaitFor(() => FormHarness.Logged().Contains("SetCallbackFoundAllDeviceList 15 callback"));
                Assert.False(first.HasExited);
                // The second copy looks for its own process name, which Mono gives as the assembly's.
                bool reported = Process.GetProcessesByName("BelreNia").Length > 0;
                // If the runtime lists the first copy, the second must exit within five seconds;
                // otherwise it keeps running and is killed once its own registration is logged.
                using (Process second = Process.Start(new ProcessStartInfo("mono", "\"" + program + "\"") { UseShellExecute = false }))
                {
                    Assert.Equal(reported, second.WaitForExit(5000));
                    if (!reported)
                    {
                        FormHarness.WaitFor(() => FormHarness.Logged().Split('\n').Count(l => l.Contains("SetCallbackFoundAllDeviceList 15 callback")) == 2);
                        second.Kill();
                    }
                }
                // SetForegroundWindow is logged exactly when the second copy found the first.
                Assert.Equal(reported, FormHarness.Logged().Contains("user32 SetForegroundWindow"));
                Assert.False(first.HasExited);
            }
            finally
            {
                // Killing the first copy in finally keeps a failed assertion from leaving it
                // running.
                first.Kill();
                first.WaitForExit();
            }
        }
    }
}
