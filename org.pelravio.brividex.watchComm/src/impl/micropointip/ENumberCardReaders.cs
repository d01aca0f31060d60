/*
 * Reader count where each member's value equals the count it names.
 */
namespace org.pelravio.brividex.watchComm.impl.micropointip
{
    public enum ENumberCardReaders
    {
        None = 0,

        One = 1,

        Two = 2,
    }
}
