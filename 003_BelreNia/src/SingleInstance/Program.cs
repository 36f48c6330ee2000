/*
 * Starts the application at most once per executable path. Main looks for another running process
 * with the same name and the same main module file. If it finds one, it brings that process's
 * window to the front; otherwise it creates MainForm and runs the message loop. Any exception
 * thrown during startup or while the form runs ends in a generic warning box.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using BelreNia;
using BelreNia.Properties;

namespace SingleInstance
{
    internal static class SingleInstanceHelper
    {
        [DllImport("user32.dll", SetLastError = true)]
        static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);
        [DllImport("user32.dll", SetLastError = true)]
        static extern bool IsIconic(IntPtr hWnd);

        [DllImport("user32.dll", SetLastError = true)]
        static extern bool SetForegroundWindow(IntPtr hWnd);
        
        /// <summary>
        /// Holds the form for the life of the message loop; Main sets it once.
        /// </summary>
        private static MainForm _MainForm;

        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            try
            {
                // プロセスの二重起動確認
                Process pr = FindExistingProcess();
                if (pr != null)
                {
                    // The other process's MainWindowHandle is used as it is, and this process then
                    // exits without creating any window.
                    ActivateWindow(pr.MainWindowHandle);
                    return;
                }

                // Visual styles and text rendering are set before the first form is created, as
                // WinForms requires for them to take effect.
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                _MainForm = new MainForm();
                Application.Run(_MainForm);
            }
            catch (Exception)
            {
                MessageBox.Show(string.Format(Resources.ERR_MSG_UNKNOWN), "",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);

            }
        }

        /// <summary>
        /// 二重起動を確認します
        /// </summary>
        public static Process FindExistingProcess()
        {
            Process current = Process.GetCurrentProcess();

            // Candidates are found by process name first, and comparing Id leaves out the current
            // process itself.
            foreach (Process process in Process.GetProcessesByName(current.ProcessName))
            {
                if (process.Id != current.Id)
                {
                    // Reading MainModule of another process throws if access is denied (another
                    // user or bitness); such a process is not this copy and is skipped.
                    try
                    {
                        // Full paths are compared ignoring case, so a copy of the program started
                        // from another folder does not count as a duplicate.
                        if (String.Compare(process.MainModule.FileName, current.MainModule.FileName, true) == 0)
                        {
                            return process;
                        }
                    }
                    catch (System.ComponentModel.Win32Exception)
                    {
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// アクティブ化
        /// </summary>
        public static void ActivateWindow(IntPtr hWnd)
        {
            // A minimized window is restored first, because bringing it to the foreground alone
            // would leave it minimized. ShowWindowAsync posts the request without waiting on the
            // other process's thread.
            if (IsIconic(hWnd))
            {
                ShowWindowAsync(hWnd, (int)WindowsWinAPI.ShowWindowCommands.RESTORE);
            }
            SetForegroundWindow(hWnd);
        }
    }
}
