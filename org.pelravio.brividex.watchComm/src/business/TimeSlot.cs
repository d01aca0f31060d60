/*
 * Plain COM-visible pair of start and end times. Nothing checks that FinalTime comes after
 * InitialTime, and both stay DateTime.MinValue until they are set.
 */
using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{
    [Guid("D8F4AB59-2E7C-4ef2-97E1-3394A1D5FC2F")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class TimeSlot
    {
        private DateTime _initialTime;
        public DateTime InitialTime
        {
            get { return _initialTime; }
            set { _initialTime = value; }
        }

        private DateTime _finalTime;
        public DateTime FinalTime
        {
            get { return _finalTime; }
            set { _finalTime = value; }
        }
    }
}
