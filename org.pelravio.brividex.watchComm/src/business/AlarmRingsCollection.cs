/*
 * Holds an ordered list of AbstractAlarmRings along with a Weekly or Daly mode, and exposes both
 * to COM as an auto-dual class. Callers fill it with Add, Remove and Clear and read it through the
 * non-generic enumerator.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.business
{
    [System.Runtime.InteropServices.Guid("E21378D2-FA68-4106-837E-2130AC8621E6"),
     System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class AlarmRingsCollection : IEnumerable
    {
        #region propriedades

        public enum Mode
        {
            Weekly,
            Daly
        }
        private Mode _Mode;
        public Mode ModeAlarm
        {
            get { return _Mode; }
            set { _Mode = value; }
        }

        #endregion
        /// <summary>
        /// Remove drops only the first entry equal to its argument, and enumeration yields the
        /// entries in the order they were added.
        /// </summary>
        private List<AbstractAlarmRings> myList = new List<AbstractAlarmRings>();

        public void Add(AbstractAlarmRings alarmRings)
        {
            myList.Add(alarmRings);
        }

        public int Count()
        {
            return myList.Count;
        }

        public void Remove(AbstractAlarmRings alarmRings)
        {
            myList.Remove(alarmRings);
        }

        public void Clear()
        {
            myList.Clear();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return myList.GetEnumerator();
        }
    }
}
