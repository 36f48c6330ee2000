using System;
using ALVIRIO.SDK.Slp8;

// Plays the SDK's part: it hands a status word to a FncCbStatus handler, which prints the ASB
// flags that word holds, then prints an ErrorCode by name.
static class Program
{
    static int Main(string[] args)
    {
        uint status = args.Length > 0 ? uint.Parse(args[0]) : 9u;
        FncCbStatus handler = word =>
        {
            Console.WriteLine("status " + word + ": " + (ASB)word);
            return 0;
        };
        handler(status);
        Console.WriteLine("error " + (int)ErrorCode.ERR_NOT_READY + ": " + ErrorCode.ERR_NOT_READY);
        return 0;
    }
}
