using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.impl.micropointip {
    /// <summary>
    /// This class represents the header of a Micropoint IP Credential List message
    /// 
    /// The class is ComVisible and can be received by a VB6 application
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("C3A6807D-82F5-43c5-AB9C-B30CFAD57829")]
    public class MicroPointIpCredentialListHeader {
        public EOperationMode OperationMode { get; set; }
        public bool HasCopyNumber { get; set; }
        public bool HasMessage { get; set; }
        public bool HasPassword { get; set; }
        public bool HasShiftTableJourneyWorking { get; set; }
        public bool HasInquiryField { get; set; }
        public ECardReader CardReaderApplies { get; set; }
        public ECardReader CardReaderPasswordApplies { get; set; }
        public EGrantType BlackListBothGrantType { get; set; }
        public int ShiftTableJourneyWorkingId { get; set; }
        public int InquiryFieldLength { get; set; }

        /// <summary>
        /// The enum properties get explicit defaults: no card reader and an undefined grant type.
        /// OperationMode keeps its enum's zero value, the flags stay false and the ints zero.
        /// </summary>
        public MicroPointIpCredentialListHeader() {
            this.BlackListBothGrantType = EGrantType.Undefined;
            this.CardReaderPasswordApplies = ECardReader.None;
            this.CardReaderApplies = ECardReader.None;
        }
    }
}
