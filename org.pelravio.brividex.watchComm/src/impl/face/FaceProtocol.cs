/*
 * Adapts the ConcreteProtocol contract to face terminals without talking to the device after
 * construction. The constructor stores the link and address and switches the link to its
 * Zkemkeeper mode. Each write or control operation hits a guard that is always true and throws a
 * generic Exception. Queries return a new default or empty result on every call, and
 * HandlesCardList returns without acting.
 */
using System;
using System.Collections; // ArrayList
using System.Collections.Generic; // List

using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;
using org.pelravio.brividex.watchComm.impl.printpoint;

namespace org.pelravio.brividex.watchComm.impl.face
{
    /// <summary>
    /// Face terminal stub: most write operations throw, and queries return empty results.
    /// </summary>
    internal class FaceProtocol : ConcreteProtocol
    {
        const Int16 SET_DEVICE_INFO_1_TO_1 = 35;

        /// <summary>
        /// Comm, watchAddress and type are not declared here, so they are inherited members that
        /// this constructor fills for the base class.
        /// </summary>
        public FaceProtocol(IComm comm, int address)
        {
            Comm = comm;

            // Set before any call so the link uses the Zkemkeeper path.
            Comm.Zkemkeeper = true;

            // The address is stored as given, with no range check.
            watchAddress = address;

            type = WatchProtocolType.Face;
        }

        public override void SetDateTime(DateTime? date, string responsibleCPF)
        {
            // Throws if date is null, before reaching the general error.
            DateTime toSet = date.Value;

            // lExecute starts false and is never changed, so the guard below is always taken and
            // this method never returns normally.
            bool lExecute = false;

            if (lExecute == false)
            {
                // Callers catching this see only the base Exception type and this fixed message,
                // with no device detail.
                throw new Exception("An unexpected error occurred.");
            }
        }

        /// <summary>
        /// Neither date is read, so the same exception is raised even when dstEnd precedes
        /// dstBegin.
        /// </summary>
        public override void SetDST(DateTime dstBegin, DateTime dstEnd)
        {
            bool lExecute = false;

            if (lExecute == false)
            {
                throw new Exception("An unexpected error occurred.");
            }
        }

        public override void RemoveDST()
        {
            bool lExecute = false;

            if (lExecute == false)
            {
                throw new Exception("An unexpected error occurred.");
            }
        }

        /// <summary>
        /// Same always-taken guard: the device mode is not changed.
        /// </summary>
        public override void Set1ToN()
        {
            bool lExecute = false;

            if (lExecute == false)
            {
                throw new Exception("An unexpected error occurred.");
            }
        }

        /// <summary>
        /// As with Set1ToN, nothing is sent before the throw.
        /// </summary>
        public override void Set1To1()
        {
            bool lExecute = false;

            if (lExecute == false)
            {
                throw new Exception("An unexpected error occurred.");
            }
        }

        /// <summary>
        /// The master list on the device is left as it was.
        /// </summary>
        public override void CleanMasterList()
        {
            bool lExecute = false;

            if (lExecute == false)
            {
                throw new Exception("An unexpected error occurred.");
            }
        }

        /// <summary>
        /// Returns a status with every field at its default; nothing is read from the device.
        /// </summary>
        public override FaceStatus GetFaceStatus()
        {
            // A new instance on each call, so a caller changing it does not affect later results.
            FaceStatus retFaceStatus = new FaceStatus();

            return retFaceStatus;
        }

        const int MASTER_EMPLOYEE = 2;
        const int COMMOM_EMPLOYEE = 0;

        /// <summary>
        /// Does nothing, so the given queue is left untouched.
        /// </summary>
        public override void HandlesCardList(EmployeeListActionType employeeListActionType, Queue<FaceEmployee> cardQueue)
        {
        }

        public override List<FaceEmployee> InquiryFaceEmployeeList()
        {
            // Returns a new list with a count of zero, never null.
            List<FaceEmployee> faceEmployees = new List<FaceEmployee>();

            return faceEmployees;
        }

        /// <summary>
        /// None of the four arguments is checked, so a null fingerPrint gets the same exception as
        /// a valid one.
        /// </summary>
        public override void HandlesFingerPrint(CredentialListActionType fingerPrintHandlesType, int employeeID, EFingerPrintType fingerPrintType, string fingerPrint)
        {
            bool lExecute = false;

            if (lExecute == false)
            {
                throw new Exception("An unexpected error occurred.");
            }
        }

        public override List<FaceFingerPrint> InquiryFaceFingerPrint(long employeeID)
        {
            // employeeID is ignored; the result is empty for any id.
            List<FaceFingerPrint> faceFingerPrints = new List<FaceFingerPrint>();

            return faceFingerPrints;
        }

        public override FaceLogRecord[] InquiryFaceLogRecords()
        {
            // ToArray on the empty list yields a zero-length array, not null, so callers can loop
            // over it without a null check.
            List<FaceLogRecord> faceLogRecords = new List<FaceLogRecord>();

            return faceLogRecords.ToArray();
        }

        public override void DeleteFaceLogRecords()
        {
            // No records are deleted before the throw.
            bool lExecute = false;

            if (lExecute == false)
            {
                throw new Exception("An unexpected error occurred.");
            }
        }

        /// <summary>
        /// Always returns an empty template, whatever the employee id.
        /// </summary>
        public override string InquiryFaceTemplate(long employeeID)
        {
            string faceTemplate = "";

            // The result is the empty string, never null.
            return faceTemplate.ToString();
        }

        /// <summary>
        /// The template is not sent; the exception comes whatever employeeID and faceTemplate hold.
        /// </summary>
        public override void IncludeFaceTemplate(long employeeID, string faceTemplate)
        {
            bool lExecute = false;

            if (lExecute == false)
            {
                throw new Exception("An unexpected error occurred.");
            }
        }

        /// <summary>
        /// Nothing is removed from the device.
        /// </summary>
        public override void ExcludeFaceTemplate(long employeeID)
        {
            bool lExecute = false;

            if (lExecute == false)
            {
                throw new Exception("An unexpected error occurred.");
            }
        }
        
        /// <summary>
        /// The device is not restarted; callers get the same generic exception.
        /// </summary>
        public override void RestartDevice()
        {
            bool lExecute = false;

            if (lExecute == false)
            {
                throw new Exception("An unexpected error occurred.");
            }
        }
    }
}
