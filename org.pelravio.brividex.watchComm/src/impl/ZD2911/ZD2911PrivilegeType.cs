/*
 * Privilege values are distinct powers of two from 1 to 16, and zero is unnamed.
 */
namespace org.pelravio.brividex.watchComm.impl.ZD2911
{
    public enum ZD2911PrivilegeType
    {
        User = 1,
        OnlyEnroll = 2,
        OnlyView = 4,
        Super = 8,
        Customer = 16,
    }
}
