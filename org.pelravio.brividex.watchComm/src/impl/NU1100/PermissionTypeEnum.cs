/*
 * User permission levels: Employee 0, the unset default, and Supervisor 1.
 */
namespace org.pelravio.brividex.watchComm.impl.NU1100
{
    public enum PermissionTypeEnum
    {
        Employee = 0,
        Supervisor = 1,
    }
}
