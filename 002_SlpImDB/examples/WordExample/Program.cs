using System;
using System.IO;
using Extensibility;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;

// Plays Word's part for the add-in, and no more: it selects a text, loads the add-in after
// startup, clicks its button and unloads it, then prints the text file that the add-in wrote and
// the calls that the stand-ins recorded.
static class Program
{
    [STAThread]
    static int Main(string[] args)
    {
        string log = Path.Combine(Path.GetTempPath(), "SlpStubCalls.log");
        File.Delete(log);
        Application word = new Application("15.0", new Selection(args.Length > 0 ? args[0] : "Label text from Word"));
        SlpImDB.Connect addIn = new SlpImDB.Connect();
        Array custom = new object[0];
        addIn.OnConnection(word, ext_ConnectMode.ext_cm_AfterStartup, null, ref custom);
        CommandBarButton button = (CommandBarButton)word.CommandBars["Standard"].FindControl(MsoControlType.msoControlButton, Type.Missing, "SlpImDB", Type.Missing, Type.Missing);
        button.Execute();
        addIn.OnDisconnection(ext_DisconnectMode.ext_dm_UserClosed, ref custom);
        Console.WriteLine("== SlpApp.txt ==");
        Console.WriteLine(File.ReadAllText(Path.Combine(Path.GetTempPath(), "SlpApp.txt")));
        Console.WriteLine("== recorded calls ==");
        Console.WriteLine(File.ReadAllText(log));
        return 0;
    }
}
