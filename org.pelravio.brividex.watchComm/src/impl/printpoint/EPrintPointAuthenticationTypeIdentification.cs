/*
 * Reduced authentication choice that keeps only the first two codes and names of
 * EPrintPointAuthenticationType.
 */
namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    public enum EPrintPointAuthenticationTypeIdentification
    {
        NoAuthentication = 0,

        OnlyPassword = 1,
    }
}
