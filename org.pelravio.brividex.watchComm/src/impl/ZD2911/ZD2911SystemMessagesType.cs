/*
 * Which system message is meant: title 0 or standby title 1.
 */
namespace org.pelravio.brividex.watchComm.impl.ZD2911
{
    public enum ZD2911SystemMessagesType
    {
        Title = 0,
        DeviceStandbyTitle = 1,
    }
}
