/*
 * MiniPoint message codes, where Punch, StatusResponse and StatusOrPuchMessage share 0, three
 * names share 15 and two share 14, so looking up a name by value is ambiguous.
 */
namespace org.pelravio.brividex.watchComm.impl.minipoint
{
    public enum MiniPointMessageType
    {
        InquiryStatus = 31,

        Punch = 0,

        StatusResponse = 0,

        StatusOrPuchMessage = 0,

        SetDateTime = 5,

        SetDST = 30,

        OK = 15,

        Invalid = 14,

        CollectRemoving = 15,

        CollectWithoutRemoving = 14,

        Empty = 15,

        ConfigureCard = 32,
    }
}
