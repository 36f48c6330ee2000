/// <summary>
/// IDs passed to the native logging DLL. This add-in always logs as kIdAddinWORD (5).
/// </summary>
enum SoftwareID
{
    kIdUnkown = 0,		// なし
    kIdSmartLabelCreator = 1,
    kIdPrinterDriver = 2,
    kIdLanguageMonitor = 3,
    kIdPortMonitor = 4,
    kIdAddinWORD = 5,
    kIdAddinEXCEL = 6,
    kIdAddinACCESS = 7,
    kIdAddinOUTLOOK = 8,
    kIdCopyText = 9
};
