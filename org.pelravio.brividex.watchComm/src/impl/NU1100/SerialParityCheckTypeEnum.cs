/*
 * Serial parity settings coded 0 to 2, with None as the default.
 */
namespace org.pelravio.brividex.watchComm.impl.NU1100
{
    public enum SerialParityCheckTypeEnum
    {
        None = 0,
        Even = 1,
        Old = 2,
    }
}
