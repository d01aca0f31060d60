/*
 * Door sensor kinds, with zero, the default of any unset field, meaning NotAvaliable.
 */
namespace org.pelravio.brividex.watchComm.impl.InBio
{
    public enum DoorSensorTypeEnum
    {
        NotAvaliable = 0,
        NormalOpen = 1,
        NormalClosed = 2,
    }
}
