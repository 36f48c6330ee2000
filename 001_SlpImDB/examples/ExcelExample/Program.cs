using System;
using System.IO;
using Extensibility;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;

// Plays Excel's part for the add-in, and no more: it selects the cells a, b / c, d, loads the
// add-in after startup, clicks its button and unloads it, then prints the CSV that the add-in
// wrote and the calls that the stand-ins recorded.
static class Program
{
    [STAThread]
    static int Main()
    {
        string log = Path.Combine(Path.GetTempPath(), "SlpStubCalls.log");
        File.Delete(log);
        Application excel = new Application("15.0", new Range(new object[,] { { "a", "b" }, { "c", "d" } }));
        SlpImDB.Connect addIn = new SlpImDB.Connect();
        Array custom = new object[0];
        addIn.OnConnection(excel, ext_ConnectMode.ext_cm_AfterStartup, null, ref custom);
        CommandBarButton button = (CommandBarButton)excel.CommandBars["Standard"].FindControl(MsoControlType.msoControlButton, Type.Missing, "SlpImDB", Type.Missing, Type.Missing);
        button.Execute();
        addIn.OnDisconnection(ext_DisconnectMode.ext_dm_UserClosed, ref custom);
        Console.WriteLine("== SlpApp.csv ==");
        Console.WriteLine(File.ReadAllText(Path.Combine(Path.GetTempPath(), "SlpApp.csv")));
        Console.WriteLine("== recorded calls ==");
        Console.WriteLine(File.ReadAllText(log));
        return 0;
    }
}
