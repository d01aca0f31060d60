/*
 * Message target scope: all 0, single user 1, group 2.
 */
namespace org.pelravio.brividex.watchComm.impl.ZD2911
{
    public enum ZD2911MessageType
    {
        All = 0,
        User = 1,
        Group = 2,        
    }
}
