/* STAND-IN for SlpApp.exe, the label program that the SlpImDB add-ins hand the selection to. It
   records its start in SlpStubCalls.log in the temp folder (see stublog.h) and stays running for
   the number of seconds given as its argument (1 when none is given), so that an add-in can start
   it or find it running. The add-ins' WM_USER message reaches the user32 stand-in's log. */
#include <unistd.h>
#include "stublog.h"

int main(int argc, char **argv)
{
    int seconds = argc > 1 ? atoi(argv[1]) : 1;
    stub_log("SlpApp started");
    sleep(seconds);
    return 0;
}
