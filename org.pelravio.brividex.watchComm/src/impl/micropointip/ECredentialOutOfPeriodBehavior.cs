/*
 * Out-of-period choice numbered from 1, so zero, the unset default, is unnamed.
 */
namespace org.pelravio.brividex.watchComm.impl.micropointip
{
    public enum ECredentialOutOfPeriodBehavior
    {
        NotGrant = 1,

        Grant = 2,
    }
}
