/*
 * Each value is a code, not the rate in its name: B9600 is 3 and B115200 is 7.
 */
namespace org.pelravio.brividex.watchComm.impl.NU1100
{
    public enum SerialBaudRateTypeEnum
    {
        B9600 = 3,
        B19200 = 4,
        B38400 = 5,
        B57600 = 6,
        B115200 = 7,
    }
}
