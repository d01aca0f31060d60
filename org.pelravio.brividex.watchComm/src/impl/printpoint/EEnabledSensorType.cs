/*
 * Sensor state where 0 means not configured, which differs from Disabled, 2.
 */
namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    public enum EEnabledSensorType
    {
        NotConfigured = 0,

        Enabled = 1,

        Disabled = 2,
    }
}
