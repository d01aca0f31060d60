/*
 * Anti-pass record states, where Output is 3 and no member has the value 2.
 */
namespace org.pelravio.brividex.watchComm.impl.NU1100
{
    public enum AntiPassStatusRecordTypeEnum
    {
        None = 0,
        Input = 1,
        Output = 3,
    }
}
