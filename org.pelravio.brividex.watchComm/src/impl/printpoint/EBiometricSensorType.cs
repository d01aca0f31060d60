/*
 * Sensor kinds 0 to 5 plus Undefined 254 and None 255, so an unset field reads as 0, not None.
 */
namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    public enum EBiometricSensorType
    {
        Undefined = 254,
        
        None = 255,
        
        Sagem = 0,
        
        Suprema = 1,
        
        Fujitsu = 2,
        
        ILock = 3,

        Virdi = 4,

        Secukey = 5,
    }
}
