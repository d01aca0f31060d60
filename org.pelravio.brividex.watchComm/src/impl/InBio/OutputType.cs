/*
 * Output kinds numbered from 1, so a default zero matches no named member.
 */
namespace org.pelravio.brividex.watchComm.impl.InBio
{
    public enum OutputType
    {
        Lock = 1,
        Aux = 2,
    }
}
