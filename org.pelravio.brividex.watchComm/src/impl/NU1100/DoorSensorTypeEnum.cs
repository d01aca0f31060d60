/*
 * Door sensor codes 0 to 2 under the same name as the InBio enum, so code importing both
 * namespaces must qualify it.
 */
namespace org.pelravio.brividex.watchComm.impl.NU1100
{
    public enum DoorSensorTypeEnum
    {
        None = 0,
        AlwayOpen = 1,
        AlwayClose = 2,
    }
}
