/* STAND-IN for Windows' user32.dll: the window calls that the add-ins and BelreNia make. There are no
   windows of other programs on this machine, so each call is recorded as a line in
   SlpStubCalls.log in the temp folder (see stublog.h) and answers as if it found none. */
#include "stublog.h"

int PostMessage(intptr_t window, unsigned message, intptr_t wParam, intptr_t lParam)
{
    stub_log("user32 PostMessage hwnd=%ld msg=%u wParam=%ld lParam=%ld", (long)window, message, (long)wParam, (long)lParam);
    return 1;
}

intptr_t FindWindow(const uint16_t *className, const uint16_t *windowName)
{
    char name1[512], name2[512];
    stub_log("user32 FindWindow %s %s", stub_utf8(className, name1, sizeof name1), stub_utf8(windowName, name2, sizeof name2));
    return 0;
}

int IsIconic(intptr_t window)
{
    stub_log("user32 IsIconic hwnd=%ld", (long)window);
    return 0;
}

int ShowWindowAsync(intptr_t window, int command)
{
    stub_log("user32 ShowWindowAsync hwnd=%ld cmd=%d", (long)window, command);
    return 1;
}

int SetForegroundWindow(intptr_t window)
{
    stub_log("user32 SetForegroundWindow hwnd=%ld", (long)window);
    return 1;
}
