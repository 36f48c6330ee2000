/* STAND-IN for Slp6log.dll, the maker's logger that the SlpImDB add-ins write to. It records
   each call as a line in SlpStubCalls.log in the temp folder (see stublog.h). */
#include "stublog.h"

int SlpOutputLog_EXCEL_INFO(const uint16_t *message)
{
    char text[1024];
    stub_log("Slp6log SlpOutputLog_EXCEL_INFO %s", stub_utf8(message, text, sizeof text));
    return 1;
}

int SlpOutputLog_WORD_INFO(const uint16_t *message)
{
    char text[1024];
    stub_log("Slp6log SlpOutputLog_WORD_INFO %s", stub_utf8(message, text, sizeof text));
    return 1;
}

int SlpOutputLog_ERR_RegCheck(int softwareId, const uint16_t *message, const uint16_t *subMessage,
                              const uint16_t *file, int lineNo, int errorCode, int isSystem,
                              int isFatal, int isLast)
{
    char text[4096], sub[1024], name[1024];
    stub_log("Slp6log SlpOutputLog_ERR_RegCheck %d %s | %s | %s:%d error=%d system=%d fatal=%d last=%d",
             softwareId, stub_utf8(message, text, sizeof text), stub_utf8(subMessage, sub, sizeof sub),
             stub_utf8(file, name, sizeof name), lineNo, errorCode, isSystem, isFatal, isLast);
    return 1;
}
