/*
 * Holds a monthly work schedule: the constructor marks it as Monthly in the base type and starts
 * an empty, replaceable list of short shift values.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business {
  [Guid("66256A35-652D-444d-90D7-6DCBCFEA633C")]
  [ClassInterface(ClassInterfaceType.AutoDual)]
  public class MonthlyJourneyWorking : JourneyWorking {

    private List<short> turno;

    public MonthlyJourneyWorking() {
      base.TypeWorking = TypeWorking.Monthly;
      this.turno = new List<short>();
    }
    public List<short> Turno {
      get { return this.turno; }
      set { this.turno = value; }
    }

  }
}
