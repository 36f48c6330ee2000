/*
 * Loads the Excel add-in through its OnConnection entry point with a chosen Office version and
 * cell range, then checks what it did through the command bar, the CSV it writes and the lines in
 * SlpStubCalls.log. Each test builds its own Application and Connect. The constructor first clears
 * the shared files and any SlpApp processes, so every assertion sees only what the current test
 * caused. A click is simulated by calling Execute on the button found by its tag.
 */
using System;
using System.Diagnostics;
using System.IO;
using Extensibility;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using Xunit;

// Drives the Excel add-in as Excel would, through the Office stand-in; the native stand-ins
// record their calls in SlpStubCalls.log in the temp folder.
public class ConnectTests
{
    /// <summary>
    /// Fixed paths in the temp folder, shared by every test in the class and reset by the
    /// constructor.
    /// </summary>
    static readonly string Log = Path.Combine(Path.GetTempPath(), "SlpStubCalls.log");
    static readonly string Csv = Path.Combine(Path.GetTempPath(), "SlpApp.csv");

    /// <summary>
    /// xUnit runs the constructor before each test, so a missing file or absent log line proves the
    /// current test did not produce it. File.Delete does nothing when the file is absent.
    /// </summary>
    public ConnectTests()
    {
        File.Delete(Log);
        File.Delete(Csv);
        // Ends any SlpApp left running and waits for each to exit, so none is running when a test
        // clicks the button.
        foreach (Process running in Process.GetProcessesByName("SlpApp"))
        {
            running.Kill();
            running.WaitForExit();
        }
    }

    static string Logged()
    {
        // An absent log reads as empty, so DoesNotContain passes and Contains fails when nothing
        // was logged.
        return File.Exists(Log) ? File.ReadAllText(Log) : "";
    }

    static CommandBarButton Button(Application excel)
    {
        // Looks the button up on the Standard bar by its tag "SlpImDB". The cast yields null when
        // no such control exists, which the startup and disconnect tests assert.
        return (CommandBarButton)excel.CommandBars["Standard"].FindControl(MsoControlType.msoControlButton, Type.Missing, "SlpImDB", Type.Missing, Type.Missing);
    }

    static SlpImDB.Connect Load(Application excel, ext_ConnectMode mode)
    {
        // A fresh Connect per call keeps state from one load out of the next. The empty custom
        // array is passed by ref as OnConnection's signature requires.
        SlpImDB.Connect addIn = new SlpImDB.Connect();
        Array custom = new object[0];
        addIn.OnConnection(excel, mode, null, ref custom);
        return addIn;
    }

    [Fact]
    public void ConnectLogsAndAddsTheButtonOnlyWhenLoadedAfterStartup()
    {
        Application atStartup = new Application("15.0", null);
        Load(atStartup, ext_ConnectMode.ext_cm_Startup);
        // Loaded at startup, the add-in logs its connect message but adds no button; only
        // ext_cm_AfterStartup adds it.
        Assert.Null(Button(atStartup));
        Assert.Contains("SlpOutputLog_EXCEL_INFO kInfoMessageAdExcelConnect", Logged());
        Assert.DoesNotContain("[8002]", Logged());

        Application later = new Application("15.0", null);
        Load(later, ext_ConnectMode.ext_cm_AfterStartup);
        Assert.Equal("SlpImDB", Button(later).Tag);
    }

    [Fact]
    public void OfficeVersionsMapToTheirReleases()
    {
        // Version strings map by major number: "16.0" still gives Office2013, and none of these
        // three supported versions logs [8002].
        Assert.Equal(SlpImDB.Connect.OfficeVersion.Office2013, Load(new Application("16.0", null), ext_ConnectMode.ext_cm_Startup).GetOfficeVersion());
        Assert.Equal(SlpImDB.Connect.OfficeVersion.Office2010, Load(new Application("14.0", null), ext_ConnectMode.ext_cm_Startup).GetOfficeVersion());
        Assert.Equal(SlpImDB.Connect.OfficeVersion.Office2007, Load(new Application("12.0", null), ext_ConnectMode.ext_cm_Startup).GetOfficeVersion());
        Assert.DoesNotContain("[8002]", Logged());
        Assert.Equal(SlpImDB.Connect.OfficeVersion.NotSupportedVersion, Load(new Application("11.0", null), ext_ConnectMode.ext_cm_Startup).GetOfficeVersion());
        Assert.Contains("SlpOutputLog_ERR_RegCheck 6 [8002] Invalid Version of Office | NotSupportedVersion", Logged());
        // Clearing the log makes the next [8002] check prove that the unparsable "x" logs its own
        // error, rather than matching the 11.0 entry.
        File.Delete(Log);
        Assert.Equal(SlpImDB.Connect.OfficeVersion.None, Load(new Application("x", null), ext_ConnectMode.ext_cm_Startup).GetOfficeVersion());
        Assert.Contains("[8002]", Logged());
    }

    [Fact]
    public void ClickWritesTheCellsAsCsvAndSignalsSlpApp()
    {
        Application excel = new Application("15.0", new Range(new object[,] { { "a", "b\"q" }, { "c", "d" } }));
        Load(excel, ext_ConnectMode.ext_cm_AfterStartup);
        Button(excel).Execute();
        // Each cell is quoted and an inner double quote is dropped ("b\"q" becomes "bq"). Cells
        // join with commas, and every row, the last included, ends in CRLF.
        Assert.Equal("\"a\",\"bq\"\r\n\"c\",\"d\"\r\n", File.ReadAllText(Csv));
        // The newline between the entries shows SlpApp was started before the message was posted.
        // Excel posts wParam 0, where the Word add-in posts 3.
        Assert.Contains("SlpApp started\nuser32 PostMessage hwnd=0 msg=1024 wParam=0 lParam=0", Logged());
    }

    [Fact]
    public void ClickOnEmptyCellsLogs8000AndWritesNoFile()
    {
        Application excel = new Application("15.0", new Range(new object[,] { { null, null } }));
        Load(excel, ext_ConnectMode.ext_cm_AfterStartup);
        Button(excel).Execute();
        // Cells that are all null yield no string, so the click stops before writing the CSV or
        // posting to SlpApp.
        Assert.False(File.Exists(Csv));
        Assert.Contains("[8000] Fail to Get String", Logged());
        Assert.DoesNotContain("PostMessage", Logged());
    }

    [Fact]
    public void DisconnectRemovesTheButtonAndLogs()
    {
        Application excel = new Application("15.0", null);
        SlpImDB.Connect addIn = Load(excel, ext_ConnectMode.ext_cm_AfterStartup);
        Array custom = new object[0];
        addIn.OnDisconnection(ext_DisconnectMode.ext_dm_UserClosed, ref custom);
        // Disconnecting takes the button off the Standard bar, so the tag lookup finds nothing.
        Assert.Null(Button(excel));
        Assert.Contains("kInfoMessageAdExcelDisConnect", Logged());
    }
}
