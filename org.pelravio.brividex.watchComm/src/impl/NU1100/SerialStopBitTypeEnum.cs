/*
 * Stop-bit settings whose code is one less than the bit count they name.
 */
namespace org.pelravio.brividex.watchComm.impl.NU1100
{
    public enum SerialStopBitTypeEnum
    {
        StopBit1 = 0,
        StopBit2 = 1,
    }
}
