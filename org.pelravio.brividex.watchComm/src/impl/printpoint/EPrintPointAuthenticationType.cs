/*
 * Authentication requirements 0 to 4, from none, through password or biometrics alone, to either
 * or both.
 */
namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    public enum EPrintPointAuthenticationType
    {
        NoAuthentication = 0,
        
        OnlyPassword = 1,
        
        OnlyBiometrics = 2,
        
        BiometricOrPassword = 3,
        
        BiometricAndPassword = 4,
    }
}
