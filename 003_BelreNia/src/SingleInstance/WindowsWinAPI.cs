namespace SingleInstance
{
    /// <summary>Windows API values that SingleInstanceHelper passes to user32.</summary>
    internal static class WindowsWinAPI
    {
        /// <summary>ShowWindow's nCmdShow: RESTORE (SW_RESTORE) brings a minimized window back.</summary>
        internal enum ShowWindowCommands
        {
            RESTORE = 9,
        }
    }
}
