/*
 * Loads the Word add-in through OnConnection with a chosen Office version and selection, then
 * checks the command bar, the text file it writes, the normal template, the clipboard and the
 * lines in SlpStubCalls.log. Every test constructs its own Application and Connect after the
 * constructor has cleared the shared files and SlpApp processes. Clicking is simulated by Execute
 * on the button found by tag. Disconnect is called on the same Connect that Load returned, because
 * that instance holds the button it removes.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Extensibility;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using Xunit;

// Drives the Word add-in as Word would, through the Office stand-in; the native stand-ins
// record their calls in SlpStubCalls.log in the temp folder.
public class ConnectTests
{
    /// <summary>
    /// Fixed temp-folder paths shared by every test here; the constructor resets them before each
    /// one.
    /// </summary>
    static readonly string Log = Path.Combine(Path.GetTempPath(), "SlpStubCalls.log");
    static readonly string Txt = Path.Combine(Path.GetTempPath(), "SlpApp.txt");

    public ConnectTests()
    {
        // xUnit builds a new instance per test, so these deletions make every file and log check
        // reflect only the current test.
        File.Delete(Log);
        File.Delete(Txt);
        // Ends and waits for any leftover SlpApp, so none is running when a test clicks the
        // button.
        foreach (Process running in Process.GetProcessesByName("SlpApp"))
        {
            running.Kill();
            running.WaitForExit();
        }
    }

    static string Logged()
    {
        // A missing log reads as empty: DoesNotContain passes and Contains fails.
        return File.Exists(Log) ? File.ReadAllText(Log) : "";
    }

    static CommandBarButton Button(Microsoft.Office.Interop.Word.Application word)
    {
        // Finds the add-in's control by its tag "SlpImDB". The cast yields null when it is absent,
        // as the startup and disconnect tests expect.
        return (CommandBarButton)word.CommandBars["Standard"].FindControl(MsoControlType.msoControlButton, Type.Missing, "SlpImDB", Type.Missing, Type.Missing);
    }

    static SlpImDB.Connect Load(Microsoft.Office.Interop.Word.Application word, ext_ConnectMode mode)
    {
        // A new Connect per call, with an empty custom array passed by ref as OnConnection
        // requires.
        SlpImDB.Connect addIn = new SlpImDB.Connect();
        Array custom = new object[0];
        addIn.OnConnection(word, mode, null, ref custom);
        return addIn;
    }

    [Fact]
    public void ConnectAddsTheButtonToTheNormalTemplateWhenLoadedAfterStartup()
    {
        Microsoft.Office.Interop.Word.Application atStartup = new Microsoft.Office.Interop.Word.Application("15.0", null);
        Load(atStartup, ext_ConnectMode.ext_cm_Startup);
        // A startup load logs the connect message but adds no button.
        Assert.Null(Button(atStartup));
        Assert.Contains("SlpOutputLog_WORD_INFO kInfoMessageAdWordConnect", Logged());

        Microsoft.Office.Interop.Word.Application later = new Microsoft.Office.Interop.Word.Application("15.0", null);
        Load(later, ext_ConnectMode.ext_cm_AfterStartup);
        Assert.Equal("SlpImDB", Button(later).Tag);
        // The after-startup load also points Word's customization context at the normal template,
        // so the button change is made there.
        Assert.Same(later.NormalTemplate, later.CustomizationContext);
    }

    [Fact]
    public void UnsupportedOrUnreadableVersionsAreLogged8002()
    {
        Assert.Equal(SlpImDB.Connect.OfficeVersion.Office2013, Load(new Microsoft.Office.Interop.Word.Application("15.0", null), ext_ConnectMode.ext_cm_Startup).GetOfficeVersion());
        // "14.5" still maps to Office2010, so only the major number decides the release.
        Assert.Equal(SlpImDB.Connect.OfficeVersion.Office2010, Load(new Microsoft.Office.Interop.Word.Application("14.5", null), ext_ConnectMode.ext_cm_Startup).GetOfficeVersion());
        Assert.Equal(SlpImDB.Connect.OfficeVersion.Office2007, Load(new Microsoft.Office.Interop.Word.Application("12.0", null), ext_ConnectMode.ext_cm_Startup).GetOfficeVersion());
        Assert.DoesNotContain("[8002]", Logged());
        Assert.Equal(SlpImDB.Connect.OfficeVersion.NotSupportedVersion, Load(new Microsoft.Office.Interop.Word.Application("11.0", null), ext_ConnectMode.ext_cm_Startup).GetOfficeVersion());
        // The Word add-in's entry carries 5 where Excel's carries 6. Version 11.0 is recognised
        // but rejected as NotSupportedVersion.
        Assert.Contains("SlpOutputLog_ERR_RegCheck 5 [8002] Invalid Version of Office | NotSupportedVersion", Logged());
        // Clearing the log lets the next check prove that the empty version string logs [8002]
        // itself.
        File.Delete(Log);
        // An empty version string gives None rather than NotSupportedVersion, yet still logs
        // [8002].
        Assert.Equal(SlpImDB.Connect.OfficeVersion.None, Load(new Microsoft.Office.Interop.Word.Application("", null), ext_ConnectMode.ext_cm_Startup).GetOfficeVersion());
        Assert.Contains("[8002]", Logged());
    }

    [Fact]
    public void ClickWritesTheSelectedTextAndPostsToSlpApp()
    {
        Microsoft.Office.Interop.Word.Application word = new Microsoft.Office.Interop.Word.Application("15.0", new Selection("Label ラベル\r\nline 2"));
        Load(word, ext_ConnectMode.ext_cm_AfterStartup);
        Button(word).Execute();
        // The selection is written unchanged, CRLF and non-ASCII characters included, so
        // File.ReadAllText returns exactly the selected text.
        Assert.Equal("Label ラベル\r\nline 2", File.ReadAllText(Txt));
        // SlpApp is started first, then the message is posted with wParam 3, where Excel posts 0.
        Assert.Contains("SlpApp started\nuser32 PostMessage hwnd=0 msg=1024 wParam=3 lParam=0", Logged());
    }

    [Fact]
    public void ClickOnAnEmptySelectionLogs8000AndWritesNoFile()
    {
        Microsoft.Office.Interop.Word.Application word = new Microsoft.Office.Interop.Word.Application("15.0", new Selection(""));
        Load(word, ext_ConnectMode.ext_cm_AfterStartup);
        Button(word).Execute();
        // An empty selection counts as no string, so the click stops before writing the file or
        // posting to SlpApp.
        Assert.False(File.Exists(Txt));
        Assert.Contains("SlpOutputLog_ERR_RegCheck 5 [8000] Fail to Get String", Logged());
        Assert.DoesNotContain("PostMessage", Logged());
    }

    [Fact]
    public void DisconnectRemovesTheButtonSavesTheTemplateAndClearsTheClipboard()
    {
        Microsoft.Office.Interop.Word.Application word = new Microsoft.Office.Interop.Word.Application("15.0", null);
        SlpImDB.Connect addIn = Load(word, ext_ConnectMode.ext_cm_AfterStartup);
        // Text placed on the clipboard beforehand lets the test see that disconnecting empties it.
        Clipboard.SetText("left over");
        Array custom = new object[0];
        addIn.OnDisconnection(ext_DisconnectMode.ext_dm_UserClosed, ref custom);
        Assert.Null(Button(word));
        // A SaveCount of 1 shows disconnect saves the normal template exactly once after removing
        // the button.
        Assert.Equal(1, word.NormalTemplate.SaveCount);
        Assert.False(Clipboard.ContainsText());
        Assert.Contains("kInfoMessageAdWordDisConnect", Logged());
    }
}
