/// <summary>
/// Codes passed to Slp6log.dll to name the component that writes a log entry.
/// </summary>
internal enum SoftwareID
{
    kIdUnkown = 0,
    kIdSmartLabelCreator = 1,
    kIdPrinterDriver = 2,
    kIdLanguageMonitor = 3,
    kIdPortMonitor = 4,
    kIdAddinWORD = 5,
    kIdAddinEXCEL = 6,
    kIdAddinACCESS = 7,
    kIdAddinOUTLOOK = 8,
    kIdCopyText = 9,
}
