/*
 * Holds one employee record with ID, password, card, name, permission, fingerprints and two time
 * zone week numbers. SetPermissionByPrivilege converts a numeric privilege into the permission
 * enum.
 */
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.impl.NU1100 {
  [GuidAttribute("B3369EBA-5CB2-4ade-9A49-3BCD2BEEA92B")]
  [ClassInterface(ClassInterfaceType.AutoDual)]
  public class NU1100Employee {

    public int Id {
      get;
      set;
    }
    public string Password {
      get;
      set;
    }
    public string CardNumber {
      get;
      set;
    }
    public string Name {
      get;
      set;
    }
    public PermissionTypeEnum Permission {
      get;
      set;
    }
    public NU1100FingerPrint[] FingerPrints {
      get;
      set;
    }

    /// <summary>
    /// Only privilege 1 gives Supervisor. Privilege 0, and any other value such as 2 or -1, gives
    /// Employee.
    /// </summary>
    public void SetPermissionByPrivilege(int privilege) {
      switch (privilege) {
        case 0:
          this.Permission = PermissionTypeEnum.Employee;
          break;
        case 1:
          this.Permission = PermissionTypeEnum.Supervisor;
          break;
        default:
          this.Permission = PermissionTypeEnum.Employee;
          break;
      }
    }

    public int TimeZoneAccess1NumberOfWeek {
      get;
      set;
    }
    public int TimeZoneAccess2NumberOfWeek {
      get;
      set;
    }
  }
}
