/*
 * Tests MainForm's parsing and validation rules directly. QuietForm builds one shared form with an
 * empty port list. Each test sets private fields through the harness, calls a private method by
 * reflection on the UI thread and reads the result back. The constructor clears the collected
 * messages, so each test sees only its own boxes.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using BelreNia;
using Xunit;

/// <summary>One form for the rule tests; its port list stays empty.</summary>
public sealed class QuietForm : IDisposable
{
    public readonly FormHarness Harness = new FormHarness();

    public QuietForm()
    {
        // The no-port message marks that start-up has finished; waiting for it keeps it from
        // appearing during a test, since the constructor below clears it.
        FormHarness.WaitFor(() => Harness.MessagesShown().Length > 0);
    }

    public void Dispose()
    {
        Harness.Dispose();
    }
}

/// <summary>A printer profile with every interface and item as BaseInfo sets them.</summary>
public class FullProfile : BaseInfo
{
}

// The rules the jobs rest on: reply framing and decoding, and the limits checked before a write.
public class RuleTests : IClassFixture<QuietForm>
{
    readonly FormHarness h;

    public RuleTests(QuietForm form)
    {
        h = form.Harness;
        // Messages is locked because the watcher thread adds to it while tests run.
        lock (h.Messages)
        {
            h.Messages.Clear();
        }
    }

    /// <summary>Hands a received buffer to ParseReceivedBuffer as ReadResponse leaves it.</summary>
    bool Parse(byte[] buffer, params string[] commandIds)
    {
        Type commandId = typeof(MainForm).GetNestedType("CommandId", BindingFlags.NonPublic);
        // CommandChannels holds the replies the form expects. Its first slots are filled with the
        // named CommandId values in order, and CommandCount tells the parser how many to read.
        Array channels = (Array)h.Field<object>("CommandChannels");
        for (int i = 0; i < commandIds.Length; i++)
        {
            channels.SetValue(Enum.Parse(commandId, commandIds[i]), i);
        }
        h.SetField("ResponseBuffer", buffer);
        h.SetField("ResponseLength", (uint)buffer.Length);
        h.SetField("CommandCount", commandIds.Length);
        // A fresh ReceivedData keeps values decoded by an earlier parse out of this result.
        h.SetField("receivedData", new ReceivedData());
        return (bool)h.Call("ParseReceivedBuffer");
    }

    [Fact]
    public void FramesAreDecodedInOrderAsAsciiOrNibblePairs()
    {
        // Three frames answer the three channels in order: ASCII "26", the nibble-coded type
        // giving "1a", then ASCII "1.1".
        byte[] reply = { 0x41, 0x00, 0x02, (byte)'2', (byte)'6', 0x00, 0x0E, 0xEA, 0xE1, 0x00, 0x02, (byte)'1', (byte)'.', (byte)'1', 0x00 };
        Assert.True(Parse(reply, "PrinterId", "TypeId", "FirmwareVersion"));
        ReceivedData received = h.Field<ReceivedData>("receivedData");
        Assert.Equal("26", received.printerID);
        Assert.Equal("1a", received.typeID);
        Assert.Equal("1.1", received.FWVersion);
        Assert.Empty(h.MessagesShown());

        // An SLP printer's Bluetooth flags follow their frame: bit 0x04 is the inquiry response,
        // bit 0x02 the association model.
        Assert.True(Parse(new byte[] { 0x02, (byte)'0', 0x00, 0x04 }, "BtSettingFlags"));
        Assert.Equal("On", h.Field<ReceivedData>("receivedData").inquiryReponse);
        Assert.Equal("Off", h.Field<ReceivedData>("receivedData").associationModel);
    }

    [Fact]
    public void APortsListTextGivesItsNameWithoutParentheses()
    {
        // Everything from the tab on is dropped and the parentheses are stripped, so
        // "(COM3)\t(Serial)" gives "COM3".
        Assert.Equal("COM3", h.Call("TrimPortSuffix", "(COM3)\t(Serial)"));
        Assert.Equal("USB001", h.Call("TrimPortSuffix", "USB001\t(USB printer port)"));
    }

    [Fact]
    public void AMissingFrameOrAnotherPrinterFailsTheParse()
    {
        // Two channels are expected but the buffer holds one frame, so the parse fails and shows
        // the program's error box.
        Assert.False(Parse(new byte[] { 0x02, (byte)'2', (byte)'6', 0x00 }, "PrinterId", "TypeId"));
        Assert.Equal(new[] { "An unexpected error occurred. fF2SJYeMGb6R8hjluh" }, h.MessagesShown());
        // CheckPrinterId compares the frame with the PrinterId field: "26" matches and passes,
        // while "27" fails.
        h.SetField("PrinterId", "26");
        Assert.True(Parse(new byte[] { 0x02, (byte)'2', (byte)'6', 0x00 }, "CheckPrinterId"));
        Assert.False(Parse(new byte[] { 0x02, (byte)'2', (byte)'7', 0x00 }, "CheckPrinterId"));
    }

    /// <summary>The box that ValidateSettings names first for these entries, or null when all pass.</summary>
    string FirstInvalid(string deviceName, string pin, string dhcpTimeout, string receiveTimeout, bool checkPin = true)
    {
        // FullProfile carries every interface and item, so all four boxes are subject to their
        // checks.
        h.SetField("DeviceInfo", new FullProfile());
        h.OnUi(() =>
        {
            h.Field<TextBox>("deviceNameBox").Text = deviceName;
            h.Field<TextBox>("passkeyTextBox").Text = pin;
            h.Field<TextBox>("dhcpTimeTextBox").Text = dhcpTimeout;
            h.Field<TextBox>("receiveTimeoutTextBox").Text = receiveTimeout;
        });
        // After checkPin and a second flag come two by-reference outputs; ValidateSettings writes
        // the first invalid box into args[2].
        object[] args = { checkPin, false, null, null };
        bool valid = (bool)h.Call("ValidateSettings", args);
        Assert.Equal(valid, args[2] == null);
        return valid ? null : h.OnUi(() => ((TextBox)args[2]).Name);
    }

    [Fact]
    public void ValidateSettingsKeepsNamesAndTimeoutsWithinTheirLimits()
    {
        // These are the Name values the form gives the name, PIN, DHCP and receive-timeout boxes.
        string name = "3896", pin = "3810", dhcp = "5520", receive = "5588";
        // Worked limits: "A" and "A B" fail as names while "AB" passes, and "123" fails as a PIN
        // only when checkPin is set. DHCP values 0 and 301 fail while 1 and 300 pass, and receive
        // timeouts 59 and 301 fail while 60 and 300 pass. All-empty boxes pass.
        Assert.Null(FirstInvalid("AB", "1234", "300", "60"));
        Assert.Null(FirstInvalid("", "", "", ""));
        Assert.Equal(name, FirstInvalid("A", "1234", "1", "300"));
        Assert.Equal(name, FirstInvalid("A B", "1234", "1", "300"));
        Assert.Equal(pin, FirstInvalid("AB", "123", "1", "300"));
        Assert.Null(FirstInvalid("AB", "123", "1", "300", checkPin: false));
        Assert.Equal(dhcp, FirstInvalid("AB", "1234", "0", "300"));
        Assert.Equal(dhcp, FirstInvalid("AB", "1234", "301", "300"));
        Assert.Equal(receive, FirstInvalid("AB", "1234", "1", "59"));
        Assert.Equal(receive, FirstInvalid("AB", "1234", "1", "301"));
    }
}
