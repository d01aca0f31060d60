using System;
using System.Collections.Generic;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;
using org.pelravio.brividex.watchComm.impl.printpoint;

namespace org.pelravio.brividex.watchComm.impl.printpointli
{
    /// <summary>
    /// Nearly every operation here is an empty body or returns an empty or default result, so calls
    /// succeed without touching the clock.
    /// </summary>
    internal class PrintPointLiProtocol : ConcreteProtocol
    {
        #region Constants

        private const short CONNECTION_ERROR = -2;

        private const short MRP_WRITE_ERROR = 102;
        private const short INVALID_UNLOCK_PASSWORD = 103;
        private const short WITHOUT_PASSWORD = 104;

        private const short SET_DEVICE_INFO_1_TO_1 = 35;

        #endregion

        #region Employee Type

        private const int MASTER_EMPLOYEE = 2;
        private const int COMMOM_EMPLOYEE = 0;

        #endregion

        #region Constructor

        public PrintPointLiProtocol(IComm comm, int address, WatchProtocolType protocolType)
        {
            Comm = comm;

            // Define Comm interface by PrintPoint LI model.
            switch (protocolType)
            {
                case WatchProtocolType.PrintPointLi:
                    Comm.Zkemkeeper = true;
                    Comm.Zkemkeeperbz900 = false;
                    break;

                case WatchProtocolType.PrintPointLiINMETRO:
                    Comm.Zkemkeeper = false;
                    Comm.Zkemkeeperbz900 = true;
                    break;
            }

            watchAddress = address;
            type = protocolType;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Retrieves the unlock code, based on lock code.
        /// </summary>
        /// <param name="lockCode">The lock code to be used to retrieve the unlock code.</param>
        /// <returns>Retrieves the unlock code.</returns>
        public override String GetUnlockCode(String lockCode)
        {
            return "";
        }

        /// <summary>
        /// Activate or deactivate watch.
        /// </summary>
        public override void Activation()
        {
        }
        
        /// <summary>
        /// Send serial number to watch.
        /// </summary>
        /// <param name="serialNumber">Serial Number.</param>
        public override void SendSerialNumber(String serialNumber)
        {
        }

        /// <summary>
        /// Retrieves the serial number.
        /// </summary>
        /// <returns>Serial Number.</returns>
        public override String InquirySerialNumber()
        {
            return "";
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="employerType"></param>
        /// <param name="cpf_cnpj"></param>
        /// <param name="cei"></param>
        /// <param name="name"></param>
        /// <param name="address"></param>
        /// <param name="responsibleCPF"></param>
        public override void ChangeEmployer(EmployeerType employerType, String cpf_cnpj, String cei, String name, String address, String responsibleCPF)
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public override PrintPointEmployerMessage InquiryEmployeer()
        {
            // The employer message is always created as PrintPointLi, even for the INMETRO model.
            return new PrintPointEmployerMessage(WatchProtocolType.PrintPointLi);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="dstBegin"></param>
        /// <param name="dstEnd"></param>
        public override void SetDST(DateTime dstBegin, DateTime dstEnd)
        {
        }

        /// <summary>
        /// 
        /// </summary>
        public override void RemoveDST()
        {
        }

        /// <summary>
        /// Set the date and hour and responsible cpf.
        /// </summary>
        /// <param name="date">Date to set</param>
        /// <param name="responsibleCPF"></param>
        public override void SetDateTime(DateTime? date, String responsibleCPF)
        {
        }
        
        /// <summary>
        /// Set 1 To N.
        /// </summary>
        public override void Set1ToN()
        {
        }
       
        /// <summary>
        /// Clean Master List.
        /// </summary>
        public override void CleanMasterList()
        {
        }

        /// <summary>
        /// Set 1 to 1
        /// </summary>
        public override void Set1To1()
        {
        }

        /// <summary>
        /// Request the printPoint LI status.
        /// </summary>
        /// <returns>An instance of PrintPointLiStatus</returns>
        public override PrintPointLiStatus GetPrintPointLiStatus()
        {
            PrintPointLiStatus status = new PrintPointLiStatus();

            return status;
        }

        /// <summary>
        /// Always returns an empty array and leaves errorOccurredInProcess unchanged.
        /// </summary>
        public override MRPRecord_RegistrationMarkingPoint[] InquiryMRPRecords(String startNSR, ref Boolean errorOccurredInProcess)
        {
            List<MRPRecord_RegistrationMarkingPoint> mrpList = new List<MRPRecord_RegistrationMarkingPoint>();
            return mrpList.ToArray();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="fingerPrintHandlesType"></param>
        /// <param name="employeeID"></param>
        /// <param name="fingerPrintType"></param>
        /// <param name="fingerPrint"></param>
        public override void HandlesFingerPrint(CredentialListActionType fingerPrintHandlesType, Int32 employeeID, EFingerPrintType fingerPrintType, String fingerPrint)
        {
            
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="employeeID"></param>
        /// <returns></returns>
        public override List<PrintPointLiFingerPrint> InquiryFingerPrint(Int32 employeeID)
        {
            return new List<PrintPointLiFingerPrint>();
        }

        /// <summary>
        /// Retrieves employee list on memory
        /// </summary>
        /// <returns></returns>
        public override List<PrintPointEmployee> InquiryEmployeeList()
        {
            return new List<PrintPointEmployee>();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="employeeListActionType"></param>
        /// <param name="cardQueue"></param>
        public override void HandlesCardList(EmployeeListActionType employeeListActionType, Queue<PrintPointLiEmployee> cardQueue)
        {
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Reconnect the watch.
        /// </summary>
        private void Reconnect()
        {
        }

        /// <summary>
        /// Gets the last error code.
        /// </summary>
        /// <returns>Error code.</returns>
        private Int32 GetErrorCode()
        {
            return 0;
        }

        /// <summary>
        /// Verifies an error.
        /// </summary>
        private void VerifyError()
        {
        }
        #endregion
    }
}
