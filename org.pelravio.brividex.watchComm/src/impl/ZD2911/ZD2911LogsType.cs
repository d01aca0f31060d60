/*
 * Log selector: system logs 0 and register logs 1.
 */
namespace org.pelravio.brividex.watchComm.impl.ZD2911
{
    public enum ZD2911LogsType
    {
        SystemLogsSLog = 0,
        RegisterLogsGLog = 1,
    }
}
