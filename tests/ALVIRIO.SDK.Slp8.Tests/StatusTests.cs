/*
 * Checks that a status word passed through an FncCbStatus callback casts to ASB flags, with 9
 * giving ASB_PAPER_END plus ASB_COMM_ERR, and that ASB and ErrorCode values print as their names.
 */
using ALVIRIO.SDK.Slp8;
using Xunit;

public class StatusTests
{
    [Fact]
    public void StatusCallbackReceivesTheFlagsOfTheWord()
    {
        ASB seen = 0;
        FncCbStatus handler = word => { seen = (ASB)word; return 0; };
        handler(9u);
        Assert.Equal(ASB.ASB_PAPER_END | ASB.ASB_COMM_ERR, seen);
        Assert.Equal("ASB_PAPER_END, ASB_COMM_ERR", seen.ToString());
        Assert.Equal(ASB.ASB_NO_RESPONSE, (ASB)0x80000000u);
        Assert.Equal("ERR_NOT_READY", ErrorCode.ERR_NOT_READY.ToString());
    }
}
