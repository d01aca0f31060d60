/*
 * Access type values come from declaration order (Credential 0, PIS 1, CPF 2), so reordering
 * members changes them; the internal class enum has SendMessage 0 and ReceiveMessage 1.
 */
namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    public enum EPrintPointAccessType
    {
        Credential,

        PIS,

        CPF,
    }

    enum EPrintPointAccessTypeClass
    {
        SendMessage,

        ReceiveMessage,
    }
}
