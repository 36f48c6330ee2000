/*
 * Adds an SlpImDB button to the host's Standard command bar when the add-in starts, and removes it
 * on shutdown. A click copies the current selection and reads the copied text back from the
 * clipboard, trying up to ten times. It then turns the tab-separated rows into quoted
 * comma-separated text and writes it as SlpApp.csv in the temp folder. Next it starts SlpApp.exe
 * from the add-in's folder unless a process of that name is already running, and posts WM_USER to
 * that process's main window. Connection, disconnection, clicks, click failures and unrecognised
 * host versions are logged through Slp6log.dll.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Globalization;
using System.Reflection;

namespace SlpImDB
{
    [GuidAttribute("E41DD9DC-D7F5-4A23-837A-25527A0BB245"), ProgIdAttribute("SlpImDB_Excel.Connect")]
    public partial class Connect : Extensibility.IDTExtensibility2
    {
        /// <summary>
        /// Created in OnStartupComplete and deleted in OnBeginShutdown, so OnBeginShutdown relies
        /// on OnStartupComplete having run first.
        /// </summary>
        private Microsoft.Office.Core.CommandBarButton MyButton;
        /// <summary>
        /// Host application set in OnConnection and cleared on disconnection; it is cast to the
        /// Excel Application for the command bar, selection and version lookups.
        /// </summary>
        private object applicationObject;
        private object addInInstance;
        public enum OfficeVersion { None, NotSupportedVersion, Office2007, Office2010, Office2013 }
        /// <summary>
        /// Base value of application-defined window messages; posted with empty parameters to
        /// SlpApp after the CSV file is written.
        /// </summary>
        static uint WM_USER = 0x0400;

        //リンカーエラー類を検出するためのDLL参照情報の定義
        [DllImport("Slp6log.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool SlpOutputLog_EXCEL_INFO([MarshalAs(UnmanagedType.LPWStr)] string softwareID);
        /// <summary>
        /// Writes an error entry; every call in this class passes kIdAddinEXCEL, the file name
        /// Connect.cs and the same three flags, with a message that carries its own bracketed code.
        /// </summary>
        [DllImport("Slp6log.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool SlpOutputLog_ERR_RegCheck(SoftwareID softwareID, [MarshalAs(UnmanagedType.LPWStr)] string errMessageID, [MarshalAs(UnmanagedType.LPWStr)] string subMessage, [MarshalAs(UnmanagedType.LPWStr)] string file, int lineNo, int errorCode, bool bIsSystem, bool bIsFATAL, bool bIsLast);
        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool PostMessage(HandleRef hWnd, UInt32 Msg, IntPtr wParam, IntPtr lParam);
        [DllImport("user32.dll")]
        static extern IntPtr FindWindow([MarshalAs(UnmanagedType.LPWStr)] String lpClassName, [MarshalAs(UnmanagedType.LPWStr)] String lpWindowName);

        public Connect()
        {
        }

        // オブジェクトの生成、フックの登録
        public void OnConnection(object application, 
        Extensibility.ext_ConnectMode connectMode, 
        object addInInst, ref System.Array custom)
        {
            applicationObject = application;
            addInInstance = addInInst;
            // Recognised versions only return; only an unrecognised one leads to a log entry, and
            // the result is not kept.
            GetAppVer();
            SlpOutputLog_EXCEL_INFO("kInfoMessageAdExcelConnect");

            // On any load other than host startup, the button is added at once rather than waiting
            // for the host to report that startup is complete.
            if (connectMode != Extensibility.ext_ConnectMode.ext_cm_Startup)
            {
                this.OnStartupComplete(ref custom);
            }
        }

        // オブジェクトの解放、フックの解除
        public void OnDisconnection(Extensibility.ext_DisconnectMode disconnectMode, ref System.Array custom)
        {
            // On host shutdown the button is not deleted here; when the add-in is switched off, it
            // is removed before the application reference is cleared.
            if (disconnectMode != Extensibility.ext_DisconnectMode.ext_dm_HostShutdown)
            {
                // アドインを OFF にしたとき
                this.OnBeginShutdown(ref custom);
            }

            applicationObject = null;
            SlpOutputLog_EXCEL_INFO("kInfoMessageAdExcelDisConnect");
        }

        // アドインがインストールまたはアンインストールされたときの動作
        public void OnAddInsUpdate(ref System.Array custom)
        {
        }

        // ホストの起動完了時、ツールバーにボタンを追加
        public void OnStartupComplete(ref System.Array custom)
        {
            Object Missing = Type.Missing;
            Microsoft.Office.Core.CommandBar oStandardBar = ((Microsoft.Office.Interop.Excel.Application)applicationObject).CommandBars["Standard"];
            // The fifth argument, true, adds the button as temporary, so the host does not keep it
            // in the bar after the session.
            MyButton = (Microsoft.Office.Core.CommandBarButton)oStandardBar.Controls.Add(Microsoft.Office.Core.MsoControlType.msoControlButton, Missing, Missing, Missing, true);
            MyButton.Caption = "SlpImDB";
            MyButton.Tag = "SlpImDB";
            MyButton.Click += new Microsoft.Office.Core._CommandBarButtonEvents_ClickEventHandler(MyButton_Click);
        }

        public void OnBeginShutdown(ref System.Array custom)
        {
            Object Missing = Type.Missing;
            // One parameter is optional, but you have to send an empty one.
            MyButton.Delete(Missing);
            MyButton = null;
        }

        private void MyButton_Click(Microsoft.Office.Core.CommandBarButton cmdBarbutton, ref bool cancel)
        {
            SlpOutputLog_EXCEL_INFO("kInfoMessageAdExcelClick ");
            Microsoft.Office.Interop.Excel.Range SelectedCell = (Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Application)applicationObject).Selection;
            bool CellsHaveValue = false;
            string strTemp = null;
            int RepeatNum = 0;
            int tableBorderCut = 0;
            // Repeats the copy and the clipboard read, pausing 20 ms between tries, until text is
            // read or ten tries have failed.
            do
            {
                try
                {
                    // Stops at the first non-null cell; if every cell is empty the loop is left
                    // with strTemp null, which ends in the [8000] log below.
                    foreach (Microsoft.Office.Interop.Excel.Range cellTemp in SelectedCell)
                    {
                        if (cellTemp.Value2 != null)
                        {
                            CellsHaveValue = true;
                            break;
                        }
                    }
                    if (!CellsHaveValue)
                    {
                        break;
                    }
                    // Copy with no destination puts the range on the clipboard, where its text
                    // form has cells separated by tabs and rows ending in CRLF.
                    SelectedCell.Copy(System.Reflection.Missing.Value);
                }
                catch (Exception ex)
                {
                    SlpOutputLog_ERR_RegCheck(SoftwareID.kIdAddinEXCEL, "[8003] Detect exception: " + ex.ToString(), "", "Connect.cs", 0, 0, false, false, true);
                    return;
                }
                // strTemp only tests that text is present; the CSV is built from the Unicode text
                // read next into the shared static field.
                strTemp = (string)Clipboard.GetDataObject().GetData(DataFormats.Text);
                clipboardText = Clipboard.GetText(TextDataFormat.UnicodeText);

                // The result is tested before the limit, so text that arrives on the tenth read is
                // still used. Only a tenth read without text returns with [8004].
                if (strTemp != null)
                {
                    break;
                }
                RepeatNum += 1;
                if (RepeatNum >= 10)
                {
                    SlpOutputLog_ERR_RegCheck(SoftwareID.kIdAddinEXCEL, "[8004] Fail to access clipboard", "", "Connect.cs", 0, 0, false, false, true);
                    return;
                }
                System.Threading.Thread.Sleep(20);
            } while (CellsHaveValue && strTemp == null);

            if (strTemp == null)
            {
                SlpOutputLog_ERR_RegCheck(SoftwareID.kIdAddinEXCEL, "[8000] Fail to Get String", "", "Connect.cs", 0, 0, false, false, true);
                return;
            }

            // Clean up of Data from Clipboard for Create CSV File - START
            clipboardText = clipboardText.Replace("\"", "");
            // Quotes already in the cells are removed first so that only the quotes added here
            // remain; each cell is then wrapped by opening the first cell and turning every tab
            // and CRLF into a close-and-open pair.
            clipboardText = "\"" + clipboardText;
            clipboardText = clipboardText.Replace("\t", "\",\"");
            clipboardText = clipboardText.Replace("\r\n", "\"\r\n\"");
            // For a TAB b CRLF c TAB d CRLF the text is now "a","b" CRLF "c","d" CRLF followed by
            // a lone quote, and that last quote is the dangling opener which Substring drops.
            tableBorderCut = clipboardText.LastIndexOf('\"');
            // Index 0 means only the quote prepended above exists, as for text abc with no tab or
            // CRLF; removing it leaves abc.
            if ( tableBorderCut == 0 )
            {
                clipboardText = clipboardText.Replace("\"", "");
            }
            else
            {
                clipboardText = clipboardText.Substring(0, tableBorderCut);
            }
            // Clean up of Data from Clipboard for Create CSV File - END

            //Execl Import File Output
            StreamWriter srTempWrite = new StreamWriter(System.IO.Path.GetTempPath() + @"SlpApp.csv", false, Encoding.GetEncoding("utf-8"));  // Output of CSV
            // The temp file is overwritten on each click and closed before SlpApp is messaged, so
            // its contents are complete when the message arrives.
            srTempWrite.Write(clipboardText);
            srTempWrite.Close();
            // SlpApp.exe is looked for in the same folder as this add-in's assembly.
            string strFilePath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);

            // A running SlpApp is reused instead of started; if several run, only the first in the
            // returned array is messaged.
            Process[] targetProcesses = Process.GetProcessesByName("SlpApp");
            HandleRef hwnd;
            if (targetProcesses.Length == 0)
            {
                Process pro = new Process();
                pro.StartInfo.FileName = strFilePath + @"\SlpApp.exe";
                pro.StartInfo.Arguments = "";
                pro.StartInfo.UseShellExecute = false;
                try
                {
                    pro.Start();
                    pro.WaitForInputIdle();
                    // This waits until the new process has a main window with a title, or has
                    // exited, checking once a second. DoEvents keeps Excel's UI pumping while it waits.
                    while ((pro.MainWindowHandle == IntPtr.Zero || pro.MainWindowTitle == "") && !pro.HasExited)
                    {
                        System.Windows.Forms.Application.DoEvents();
                        System.Threading.Thread.Sleep(1000);
                        pro.Refresh();
                    }
                }
                catch (Exception excptn)
                {
                    // The last space-separated token of the stack trace is taken as the line
                    // number. If it does not parse, lineNo stays 0.
                    string[] tokens = excptn.StackTrace.Split(' ');
                    int lineNo;
                    int.TryParse(tokens[tokens.Length - 1], out lineNo);
                    SlpOutputLog_ERR_RegCheck(SoftwareID.kIdAddinEXCEL, "[8001] Failed to Launch App", "", "Connect.cs", lineNo, 0, false, false, true);
                    return;
                }

                // HandleRef keeps the Process object reachable until PostMessage has used the
                // window handle.
                hwnd = new HandleRef(pro, pro.MainWindowHandle);
            }
            else
            {
                hwnd = new HandleRef(targetProcesses[0], targetProcesses[0].MainWindowHandle);
            }

            // Both message parameters are zero, and the return value is not checked.
            PostMessage(hwnd, WM_USER, IntPtr.Zero, IntPtr.Zero);
        }

        /// <summary>
        /// Static, so it is shared by every Connect instance and every click; each click overwrites
        /// it from the clipboard before using it.
        /// </summary>
        private static string clipboardText = "\"";

        /// <summary>
        /// Both None and NotSupportedVersion fall to the default case and produce the [8002] entry,
        /// with NotSupportedVersion as its sub-message.
        /// </summary>
        private void GetAppVer()
        {
            OfficeVersion result = this.GetOfficeVersion();
            string pMessage = null;
            switch (result)
            {
                case OfficeVersion.Office2007:
                    pMessage = "Office2007";
		            return;
                case OfficeVersion.Office2010:
                    pMessage = "Office2010";
		            return;
                case OfficeVersion.Office2013:
                    pMessage = "Office2013";
		            return;
                default:
                    pMessage = "NotSupportedVersion";
		            SlpOutputLog_ERR_RegCheck(SoftwareID.kIdAddinEXCEL, "[8002] Invalid Version of Office", pMessage, "Connect.cs", 0, 0, false, false, true);
		            return;
            }
        }
        /// <summary>
        /// Reads the host's Version property by late binding and parses it with the invariant
        /// culture, so "14.0" gives 14 and Office2010; 15 or more maps to Office2013, 12 up to 14
        /// to Office2007, below 12 to NotSupportedVersion, and unparsable text to None.
        /// </summary>
        public OfficeVersion GetOfficeVersion()
        {
	        double d;
	        string pStrVer = applicationObject.GetType().InvokeMember("Version", BindingFlags.GetProperty, null,applicationObject, null).ToString();
	        if (!Double.TryParse(pStrVer, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out d))
	        {
		        return OfficeVersion.None;
	        }
	
	        if (15 <= d)
	        {
		        return OfficeVersion.Office2013;
	        }
	        else if (14 <= d)
	        {
		        return OfficeVersion.Office2010;
	        }
	        else if (12 <= d)
	        {
		        return OfficeVersion.Office2007;
	        }
	
            return OfficeVersion.NotSupportedVersion;
        }
    }
}
