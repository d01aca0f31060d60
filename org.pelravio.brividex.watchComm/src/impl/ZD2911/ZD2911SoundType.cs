/*
 * Sound choice: default 0, then two user-defined sounds, 1 and 2.
 */
namespace org.pelravio.brividex.watchComm.impl.ZD2911
{
    public enum ZD2911SoundType
    {
        Default = 0,
        UserDefined1 = 1,
        UserDefined2 = 2,
    }
}
