/*
 * Word COM add-in that adds an "SlpImDB" button to Word's Standard toolbar and uses it to hand the
 * selected text to a separate SlpApp program. OnConnection stores the host's Application object,
 * which every later method reads, checks and logs the Office version, and adds the button at once
 * when the add-in is not loaded at startup. A click copies the selection through the clipboard and
 * writes the Unicode text to SlpApp.txt in the temp folder. It then finds a running SlpApp or
 * launches SlpApp.exe from the add-in's folder, and posts it a WM_USER message. On shutdown the
 * button is found by its tag and deleted, the Normal template is saved and the clipboard is
 * cleared.
 */
using System;
using System.Globalization;
using System.Reflection;
using Extensibility;
using Microsoft.Office.Core;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SlpImDB
{
    [ProgId("SlpImDB_Word.Connect")]
    [Guid("93095B8F-B03B-448F-858D-0685D906EEA4")]
    public partial class Connect:IDTExtensibility2
    {
        /// <summary>
        /// Result of GetOfficeVersion: None when the Version string does not parse as a number,
        /// NotSupportedVersion when it is below 12.
        /// </summary>
        public enum OfficeVersion
        {
            None,
            NotSupportedVersion,
            Office2007,
            Office2010,
            Office2013
        }
        /// <summary>
        /// Set to the new button in OnStartupComplete. OnBeginShutdown replaces it with a lookup by
        /// tag and then nulls it.
        /// </summary>
        private CommandBarButton MyButton;
        /// <summary>
        /// Word Application object from the host, cast or read by reflection in every other method.
        /// It must be set before GetAppVer runs, and it is null after disconnection.
        /// </summary>
        private object applicationObject;
        private object addInInstance;
        [DllImport("Slp6log.dll", EntryPoint = "SlpOutputLog_WORD_INFO", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern bool SlpOutputLog_WORD_INFO([MarshalAs(UnmanagedType.LPWStr)]string softwareID);
        [DllImport("Slp6log.dll", EntryPoint = "SlpOutputLog_ERR_RegCheck", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        extern static bool SlpOutputLog_ERR_RegCheck(SoftwareID softwareID, [MarshalAs(UnmanagedType.LPWStr)]string errMessageID, [MarshalAs(UnmanagedType.LPWStr)]string subMessage, [MarshalAs(UnmanagedType.LPWStr)]string file, int lineNo, int errorCode, bool bIsSystem, bool bIsFATAL, bool bIsLast);
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "PostMessage", SetLastError = true)]
        private static extern bool PostMessage(HandleRef hWnd, UInt32 Msg, IntPtr wParam, IntPtr lParam);
        [DllImport("user32.dll", EntryPoint = "FindWindow")]
        private static extern IntPtr FindWindow([MarshalAs(UnmanagedType.LPWStr)]string lpClassName, [MarshalAs(UnmanagedType.LPWStr)]string lpWindowName);
        /// <summary>
        /// First value of the private window-message range. The click handler posts it to SlpApp
        /// with wParam 3.
        /// </summary>
        static UInt32 WM_USER = 0x0400;

        public Connect()
        {
        }
        /// <summary>
        /// The host calls OnStartupComplete itself only for a startup load. For any other connect
        /// mode it is called here so the button still appears.
        /// </summary>
        public void OnConnection(object application, Extensibility.ext_ConnectMode connectMode, object addInInst, ref System.Array custom)
        {
            applicationObject = application;
            addInInstance = addInInst;
            GetAppVer();
            SlpOutputLog_WORD_INFO("kInfoMessageAdWordConnect");
            if (connectMode != Extensibility.ext_ConnectMode.ext_cm_Startup)
            {
                this.OnStartupComplete(ref custom);
            }
        }
        /// <summary>
        /// On host shutdown the host calls OnBeginShutdown itself. Otherwise it is called here so
        /// the button is removed before the Application reference is dropped.
        /// </summary>
        public void OnDisconnection(Extensibility.ext_DisconnectMode disconnectMode,ref System.Array custom)
        {
            if (disconnectMode != Extensibility.ext_DisconnectMode.ext_dm_HostShutdown)
            {
                this.OnBeginShutdown(ref custom);
            }
            applicationObject = null;
            SlpOutputLog_WORD_INFO("kInfoMessageAdWordDisConnect");
        }
        public void OnAddInsUpdate(ref System.Array custom)
        {
        }
        /// <summary>
        /// 起動完了時、Standard ツールバーにボタンを追加。
        /// </summary>
        public void OnStartupComplete(ref System.Array custom)
        {
            Microsoft.Office.Interop.Word.Application _WordApplication = (Microsoft.Office.Interop.Word.Application)applicationObject;
            // The button goes into the Normal template, where OnBeginShutdown removes it again.
            _WordApplication.CustomizationContext = _WordApplication.NormalTemplate;
            CommandBar myCmdBar = _WordApplication.CommandBars["Standard"];
            object Missing = System.Reflection.Missing.Value;
            // The final true adds the control as temporary.
            MyButton = (CommandBarButton)myCmdBar.Controls.Add(MsoControlType.msoControlButton, Missing, Missing, Missing, true);
            MyButton.Caption = "SlpImDB";
            // FindControl in OnBeginShutdown searches for this tag, so both strings must stay
            // equal.
            MyButton.Tag = "SlpImDB";
            MyButton.Click += new _CommandBarButtonEvents_ClickEventHandler(MyButton_Click);
        }
        public void OnBeginShutdown(ref System.Array custom)
        {
            // Reads the Application property by late binding rather than casting applicationObject
            // directly.
            Microsoft.Office.Interop.Word.Application _WordApplication = (Microsoft.Office.Interop.Word.Application)applicationObject.GetType().InvokeMember(
            "Application",                                //プロパティ名
            BindingFlags.GetProperty,                     //取得
            null,
            applicationObject,                            //プロパティを取得するオブジェクト
            null);

            CommandBar myCmdBar = _WordApplication.CommandBars["Standard"];
            object Missing = System.Reflection.Missing.Value;
            // The button is looked up in the "Standard" bar by its tag "SlpImDB". When the user
            // already removed it, the lookup finds nothing and there is nothing to delete.
            MyButton = myCmdBar.FindControl(MsoControlType.msoControlButton, Missing, "SlpImDB", Missing, Missing) as CommandBarButton;
            MyButton?.Delete(Missing);
            MyButton = null;
            // Saving the Normal template keeps the button's removal in the customization context
            // the button was added to.
            _WordApplication.NormalTemplate.Save();

            Clipboard.Clear();
        }
        /// <summary>
        /// ボタンがタッチされたときの処理。
        /// </summary>
        private void MyButton_Click(CommandBarButton cmdBarbutton, ref bool cancel)
        {
            SlpOutputLog_WORD_INFO("kInfoMessageAdWordClick");
            // Clearing first means that a null read in the loop below shows the copy has not
            // arrived yet, rather than returning older clipboard text.
            Clipboard.Clear();

            Microsoft.Office.Interop.Word.Selection _selectedText = ((Microsoft.Office.Interop.Word.Application)(applicationObject)).Selection;
            string clipboardStr = null;
            int counter = 0;
            do
            {
                // An empty selection is not copied and leaves clipboardStr null, so the click ends
                // with the 8000 log below.
                if (_selectedText.Text == "")
                    break;
                _selectedText.Copy();

                // The Text-format read is only the success test for the loop. The Unicode read
                // into the static clipboardText is what gets written to the file.
                clipboardStr = (string)Clipboard.GetDataObject().GetData(System.Windows.Forms.DataFormats.Text);
                clipboardText = Clipboard.GetText(System.Windows.Forms.TextDataFormat.UnicodeText);

                // Up to 10 copy attempts, 20 ms apart. The success test comes before the count,
                // so only a tenth pass that read no text logs 8004 and leaves the loop.
                if (clipboardStr != null)
                    break;

                counter++;
                if (counter >= 10)
                {
                    SlpOutputLog_ERR_RegCheck(SoftwareID.kIdAddinWORD, "[8004] Fail to access clipboard", "", "Connect.cs", 0, 0, false, false, true);
                    break;
                }

                System.Threading.Thread.Sleep(20);
            }
            while (clipboardStr == null);

            //Get Clipboard，文字列が取得できない場合はエラーログ出力し、return。
            if (clipboardStr == null)
            {
                SlpOutputLog_ERR_RegCheck(SoftwareID.kIdAddinWORD, "[8000] Fail to Get String", "", "Connect.cs", 0, 0, false, false, true);
                return;
            }

            //Clipboradの内容をファイルに保存。
         
            System.IO.StreamWriter sw = new System.IO.StreamWriter(System.IO.Path.GetTempPath() + "SlpApp.txt", false, System.Text.Encoding.GetEncoding("utf-8"));
            // The file is overwritten on each click (append is false) and written as UTF-8.
            sw.Write(clipboardText);
            sw.Close();
            
            // SlpApp.exe is expected in the same folder as this add-in's assembly.
            string dllLocation = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                
            HandleRef WindowHandle;
            // When several SlpApp processes run, the first one returned receives the message.
            System.Diagnostics.Process[] processes = System.Diagnostics.Process.GetProcessesByName("SlpApp");
            if (processes.Length != 0)
            {
                WindowHandle = new HandleRef(processes[0], processes[0].MainWindowHandle);
            }
            else
            {
                
                // Launch process
                System.Diagnostics.Process SlpApp = new System.Diagnostics.Process();
                SlpApp.StartInfo.FileName = dllLocation + "\\" + "SlpApp.exe";
                SlpApp.StartInfo.Arguments = "";
                SlpApp.StartInfo.UseShellExecute = false;
                // Run process
                try
                {
                    SlpApp.Start();
                    // Waits until the new process's message loop is idle before polling for its
                    // window.
                    SlpApp.WaitForInputIdle();

                    // Poll once a second until the new process has a main window with a non-empty
                    // title. DoEvents keeps Word's own messages pumping during the wait. The wait
                    // ends too once the process has exited.
                    while ((SlpApp.MainWindowHandle == IntPtr.Zero || SlpApp.MainWindowTitle == "") && !SlpApp.HasExited)
                    {
                        System.Windows.Forms.Application.DoEvents();
                        System.Threading.Thread.Sleep(1000);
                        SlpApp.Refresh();
                    }
                }
                catch (Exception ex)
                {
                    string[] tokens = (ex.StackTrace ?? "").Split(' ');
                    int lineNo;
                    if (!int.TryParse(tokens[tokens.Length - 1], out lineNo))
                        lineNo = 0;
                    SlpOutputLog_ERR_RegCheck(SoftwareID.kIdAddinWORD, "[8001] Failed to Launch App", "", "Connect.cs", lineNo, 0, false, false, true);
                    return;
                }

                // If the process exited during the wait, this handle may be zero.
                WindowHandle = new HandleRef(SlpApp, SlpApp.MainWindowHandle);
            }

            // PostMessage queues the message and returns without waiting for SlpApp to handle it.
            PostMessage(WindowHandle, WM_USER, new IntPtr(3), IntPtr.Zero);

          
        }
        /// <summary>
        /// WordのVersion取得。VersionコードからOfficeのVersionに変換。
        /// </summary>
        private void GetAppVer()
        {
            // Only unsupported or unparsable versions produce output: an 8002 error log with
            // "NotSupportedVersion" as its sub-message. Supported versions do nothing further.
            OfficeVersion version = GetOfficeVersion();
            string errMessage;
            switch (version)
            {
                case OfficeVersion.Office2007:
                    errMessage = "Office2007";
                    break;
                case OfficeVersion.Office2010:
                    errMessage = "Office2010";
                    break;
                case OfficeVersion.Office2013:
                    errMessage = "Office2013";
                    break;
                default:
                    errMessage = "NotSupportedVersion";
                    SlpOutputLog_ERR_RegCheck(SoftwareID.kIdAddinWORD, "[8002] Invalid Version of Office", errMessage, "Connect.cs", 0, 0, false, false, true);
                    break;
            }
        }
        /// <summary>
        /// Maps Word's Version property to a release. For example, "15.0" gives 15 and Office2013,
        /// "14.0" gives Office2010, "12.0" gives Office2007, and "11.0" gives NotSupportedVersion.
        /// </summary>
        public OfficeVersion GetOfficeVersion()
        {
            double officeVersion;

            string strOfficeVersion = applicationObject.GetType().InvokeMember(
           "Version",                                //プロパティ名
           BindingFlags.GetProperty,                     //取得
           null,
           applicationObject,                            //プロパティを取得するオブジェクト
           null).ToString();

            // Invariant culture makes "14.0" parse as 14 even when the user's locale uses a
            // decimal comma.
            bool isDoubleType = Double.TryParse(strOfficeVersion, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out officeVersion);
            if (!isDoubleType)
            {
                return OfficeVersion.None;
            }

            // Any version of 15 or above, such as 16, is reported as Office2013.
            if(officeVersion >= 15)
            {
                return OfficeVersion.Office2013;
            }
            else if(officeVersion >= 14)
            {
                return OfficeVersion.Office2010;
            }
            else if(officeVersion >= 12)
            {
                return OfficeVersion.Office2007;
            }
            return OfficeVersion.NotSupportedVersion;
        }
        /// <summary>
        /// Static, so it is shared by all instances. It holds the last Unicode clipboard read,
        /// which becomes the content of SlpApp.txt.
        /// </summary>
        static string clipboardText = "\"";
    }
}
