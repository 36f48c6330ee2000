using System;

namespace ALVIRIO.SDK.Slp8
{
    // 
    // 概要:
    //     Flags.
    [Flags]
    public enum ASB : uint
    {
        // 
        // 概要:
        //     The paper is empty
        ASB_PAPER_END = 1u,
        // 
        // 概要:
        //     Error of mark paper jam
        ASB_MARK_PAPER_JAM_ERR = 2u,
        // 
        // 概要:
        //     Hardware error (Recommend stop to continue to print)
        ASB_HARDWARE_ERR = 4u,
        // 
        // 概要:
        //     Time out occurred in communication with the printer
        ASB_COMM_ERR = 8u,
        // 
        // 概要:
        //     Idle
        ASB_IDLE_STATUS = 16u,
        // 
        // 概要:
        //     No response
        ASB_NO_RESPONSE = 2147483648u
    }

    // 
    // 概要:
    //     ResultCode.
    public enum ErrorCode
    {
        // 
        // 概要:
        //     Printer not ready
        ERR_NOT_READY = -1110,
        // 
        // 概要:
        //     Unknown device control
        ERR_UNKNOWN_FEATURE = -1100,
        // 
        // 概要:
        //     Operating environment is abnormal
        ERR_BAD_ENVIRONMENT = -1090,
        // 
        // 概要:
        //     Printer state is abnormal
        ERR_INVALID_PRINTER_STATE = -1080,
        // 
        // 概要:
        //     Unknown port
        ERR_UNKNOWN_PORT = -1070,
        // 
        // 概要:
        //     Jobs in printer queue
        ERR_PRINTER_HAS_JOBS_QUEUED = -1060,
        // 
        // 概要:
        //     Printing was cancelled by one of the software such as the Task Manager
        ERR_CANCELLED = -1050,
        // 
        // 概要:
        //     Write error
        ERR_WRITE_FAULT = -1040,
        // 
        // 概要:
        //     Read failure
        ERR_READ_FAULT = -1030,
        // 
        // 概要:
        //     Invalid data
        ERR_INVALID_DATA = -1020,
        // 
        // 概要:
        //     Was set to access the data could not it unlock
        ERR_UNLOCKED = -1010,
        // 
        // 概要:
        //     Was set to access the data could not be locked, it is busy
        ERR_LOCKED = -1000,
        // 
        // 概要:
        //     Printing last paper, it can not cut, and in any operation other than complete
        //     job
        ERR_NOT_EXEC = -470,
        // 
        // 概要:
        //     Given data long exceeds the limit of the printable area
        ERR_LINE_OVERFLOW = -460,
        // 
        // 概要:
        //     It is been scanning
        ERR_SCAN = -450,
        // 
        // 概要:
        //     It is been MICR check
        ERR_MICR = -440,
        // 
        // 概要:
        //     Abort processing was performed
        ERR_ABORT = -430,
        // 
        // 概要:
        //     Thread execution started failure (task error)
        ERR_THREAD = -420,
        // 
        // 概要:
        //     Reset of the driver is being processed
        ERR_RESET = -400,
        // 
        // 概要:
        //     Will not succeed because the print spool is suspended
        ERR_SPL_PAUSED = -370,
        // 
        // 概要:
        //     Was just process done could not find the target variables (such as continue to
        //     read storage data)
        ERR_SPL_NOT_EXIST = -350,
        // 
        // 概要:
        //     Specified area number was not registered
        ERR_SS_NOT_EXIST = -340,
        // 
        // 概要:
        //     Specified print head number was not registered
        ERR_PH_NOT_EXIST = -340,
        // 
        // 概要:
        //     Attempt to execute a scan image processing failed during
        ERR_EXEC_SCAN = -330,
        // 
        // 概要:
        //     Attempt to execute a MICR processing failed during
        ERR_EXEC_MICR = -320,
        // 
        // 概要:
        //     Could not execute the function designated during the execution of the impress
        //     function
        ERR_EXEC_FUNCTION = -310,
        // 
        // 概要:
        //     Impression of stored image, waiting for paramater for paper jam
        ERR_PAPERINSERT_TIMEOUT = -300,
        // 
        // 概要:
        //     Failed to read image file
        ERR_IMAGE_FILEREAD = -290,
        // 
        // 概要:
        //     Failed to work area setting
        ERR_WORKAREA_FAILED = -280,
        // 
        // 概要:
        //     Work area error = the target file format is not supported
        ERR_WORKAREA_UNKNOWNFORMAT = -270,
        // 
        // 概要:
        //     Work area error = not enough memory
        ERR_WORKAREA_NO_MEMORY = -260,
        // 
        // 概要:
        //     Image processing way failure
        ERR_IMAGE_FAILED = -250,
        // 
        // 概要:
        //     Is a file format that you are trying to impress the image data file is not supported
        ERR_IMAGE_UNKNOWNFORMAT = -240,
        // 
        // 概要:
        //     Failed to open image file
        ERR_IMAGE_FILEOPEN = -230,
        // 
        // 概要:
        //     I was just trying to acquire files / directories were not going
        ERR_NOT_FOUND = -220,
        // 
        // 概要:
        //     Just now trying to register directory / file has already been registered
        ERR_EXIST = -210,
        // 
        // 概要:
        //     Errors in the designation of printing area ID
        ERR_CROPAREAID = -200,
        // 
        // 概要:
        //     Just trying to register no more directory / file can not be registered
        ERR_ENTRY_OVER = -190,
        // 
        // 概要:
        //     No image data in the storage
        ERR_NO_IMAGE = -180,
        // 
        // 概要:
        //     No space left on the hard disk
        ERR_DISK_FULL = -170,
        // 
        // 概要:
        //     Function Enable
        ERR_ENABLE = -160,
        // 
        // 概要:
        //     Registry access failure
        ERR_REGISTRY = -150,
        // 
        // 概要:
        //     Spool data overflow
        ERR_BUFFER_OVER_FLOW = -140,
        // 
        // 概要:
        //     Is a callback function registered
        ERR_WITHOUT_CB = -130,
        // 
        // 概要:
        //     If the link is not specific to the printer driver, it is blocked
        ERR_NON_TARGETTED_DRIVER = -120,
        // 
        // 概要:
        //     The printer is in Off-Line it is blocked
        ERR_OFFLINE = -110,
        // 
        // 概要:
        //     The specified feature is not supported
        ERR_NOT_SUPPORT = -100,
        // 
        // 概要:
        //     The specified parameter is an error
        ERR_PARAM = -90,
        // 
        // 概要:
        //     Access is denied
        ERR_ACCESS = -80,
        // 
        // 概要:
        //     Detected a timeout
        ERR_TIMEOUT = -70,
        // 
        // 概要:
        //     An invalid handle
        ERR_HANDLE = -60,
        // 
        // 概要:
        //     Out of memory
        ERR_NO_MEMORY = -50,
        // 
        // 概要:
        //     Printer that do not have the configuration module installed
        ERR_NO_TARGET = -40,
        // 
        // 概要:
        //     No printer available
        ERR_NO_PRINTER = -30,
        // 
        // 概要:
        //     It is already open
        ERR_OPENED = -20,
        // 
        // 概要:
        //     Type error
        ERR_TYPE = -10,
        // 
        // 概要:
        //     Normal
        SUCCESS = 0
    }

    /// <summary>
    /// Callback invoked with the printer status as a raw uint rather than as ASB, though ASB shares
    /// the same underlying type, so the value can be cast to ASB and tested with HasFlag or a
    /// bitwise AND. Several bits can be set in one call, for example 1u | 8u = 9u for paper end
    /// together with a communication time-out, so a switch on whole values would miss such
    /// combinations. ASB_NO_RESPONSE is 2147483648u, which is the top bit (0x80000000) and does not
    /// fit in a signed int, so the parameter must stay unsigned. Narrowing it to int would turn
    /// that bit into a negative number. The meaning of the int returned by the handler is not fixed
    /// by these definitions, so keep it consistent with whatever code invokes the callback.
    /// </summary>
    public delegate int FncCbStatus(uint status);

    // 
    // 概要:
    //     OpenType.
    public enum OpenType
    {
        // 
        // 概要:
        //     Printer Driver
        TYPE_PRINTER = 2
    }

    // 
    // 概要:
    //     PrintSmartLabelMode.
    public enum PrintSmartLabelMode
    {
        // 
        // 概要:
        //     Move to the mark position.
        MODE_MARK,
        // 
        // 概要:
        //     Move to the next page.
        MODE_NONE_MARK
    }

    // 
    // 概要:
    //     PropertyId.
    public enum PropertyId
    {
        // 
        // 概要:
        //     Print the thermal head print quality.
        QUALITY = 2,
        // 
        // 概要:
        //     Print the thermal head temperature.
        DENSITY = 4,
        // 
        // 概要:
        //     Reset the feed position to a predefined mark position.
        MARK_FEED = 8
    }
}
