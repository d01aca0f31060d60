/*
 * Reader selection where Both, 3, equals CardReader1 plus CardReader2, 1 + 2.
 */
namespace org.pelravio.brividex.watchComm.impl.micropointip
{
    public enum ECardReader
    {
        None = 0,

        CardReader1 = 1,

        CardReader2 = 2,

        Both = 3,
    }
}
