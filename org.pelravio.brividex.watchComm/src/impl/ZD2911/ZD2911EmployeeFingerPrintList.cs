/*
 * Extends an employee record with an enroll type and a list of fingerprints. The constructor
 * starts with an empty list, so FingerPrintList is non-null unless a caller assigns null. The
 * setter stores the given list itself.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.impl.ZD2911
{
    [Guid("C83B4098-81EF-43d8-A346-1FCAE8458B56")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class Zd2911EmployeeFingerPrintList : Zd2911Employee
    {
        private List<Zd2911FingerPrint> _zd2911FingerPrintList;
        public Zd2911EmployeeFingerPrintList()
        {
            _zd2911FingerPrintList = new List<Zd2911FingerPrint>();            
        }

        public List<Zd2911FingerPrint> FingerPrintList
        {
            set
            {
                _zd2911FingerPrintList = value;
            }
            get
            {
                return _zd2911FingerPrintList;
            }
        }

        public Int32 EnrollType { get; set; }

    }

}
