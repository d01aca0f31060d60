/*
 * Implements the protocol calls that read back system event records, a random number, and face
 * templates. Each call builds a request packet through ConcreteFactory for this protocol Type and
 * watchAddress. It then passes the packet to SendReceiveData with the list of reply message types
 * it will accept, and casts the reply's Data to the expected message class. The face calls repeat
 * the request until every block of a multi-block template has arrived and been joined together.
 * The operation log calls throw NotSupportedException.
 */
namespace org.pelravio.brividex.watchComm.impl {
    using System;
    using System.Collections;
    using Microsoft.Win32;
    using business;
    using api;
    using impl.RepC;
    using impl.Henry;
    using impl.printpoint;

    internal partial class ConcreteProtocol : AbstractProtocol {

        #region # Public

        public override SystemEventRecord[] ConfirmationReceiptSystemEventRecords() {

            // The ArrayList capacity is only a starting size; it grows to hold all three accepted
            // reply types.
            ArrayList OKMsgs = new ArrayList(1);
            OKMsgs.Add(MessageType.SystemEventRecordsResponse);
            OKMsgs.Add(MessageType.EndSystemEventRecordsResponse);
            OKMsgs.Add(MessageType.Invalid);

            AbstractPacket packet = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.ConfirmationReceiptSystemEventRecordsResponse, watchAddress);
            AbstractPacket retPacket = SendReceiveData(packet, OKMsgs, false, 8192, packet.TimeStamp);
            // An End reply means the watch has no more records, so the caller receives null
            // instead of an array.
            if (retPacket.Function == MessageType.EndSystemEventRecordsResponse) {
                return null;
            }
            return ((PrintPointSystemEventRecordsResponseMessage)retPacket.Data).SystemEventRecords;
        }

        public override RandomNumberResponse InquiryRandomNumberV2() {
            ArrayList OKMsgs = new ArrayList(2);
            OKMsgs.Add(MessageType.InquiryRandomNumberResponse);
            OKMsgs.Add(MessageType.Invalid);
            
            AbstractPacket packet = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.InquiryRandomNumberV2, watchAddress);
            AbstractPacket retPacket = SendReceiveData(packet, OKMsgs, false);

            // An Invalid reply is turned into an exception, so a returned value always holds the
            // watch's random-number data.
            if (retPacket.Function == MessageType.Invalid) {
                throw new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }

            return (RandomNumberResponse)retPacket.Data;
        }

        public override OperationLogRecord[] InquiryOperationLogRecords() {
            // Both operation log calls throw unconditionally for this protocol type.
            throw new System.NotSupportedException("This protocol type does not support this function.");
        }

        public override void DeleteOperationLogRecords() {
            throw new System.NotSupportedException("This protocol type does not support this function.");
        }

        /// <summary>
        /// Collects a face template that may arrive in several blocks and returns it as one
        /// message.
        /// </summary>
        public override PrintPointFaceTemplateMessage ConfirmationReceiptFace() {
            
            ArrayList OKMsgs = new ArrayList(3);
            OKMsgs.Add(MessageType.FaceResponse);
            OKMsgs.Add(MessageType.EndFingerPrintRegisters);
            OKMsgs.Add(MessageType.Invalid);
            
            AbstractPacket packet = null;

            packet = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.ConfirmationReceiptFace, watchAddress);
            PrintPointFaceTemplateMessage msg = (PrintPointFaceTemplateMessage)SendReceiveData(packet, OKMsgs, false).Data;

            // Each extra request returns the next block, which is appended to FaceDataTemplate,
            // and BlockNumber moves forward. For example, if BlocksQuantity is 3 and the first
            // reply is block 1, two more requests are sent. If the first Data is null, no loop
            // runs and null is returned.
            while (msg != null && msg.BlockNumber < msg.BlocksQuantity) {
                packet = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.ConfirmationReceiptFace, watchAddress);
                PrintPointFaceTemplateMessage msgTem = (PrintPointFaceTemplateMessage)SendReceiveData(packet, OKMsgs, false).Data;
                msg.FaceDataTemplate = msg.FaceDataTemplate + msgTem.FaceDataTemplate;
                msg.BlockNumber = msgTem.BlockNumber;
            }

            // A template shorter than 2080 characters after joining is marked invalid but still
            // returned.
            if (msg != null && msg.FaceDataTemplate.Length < 2080) {
                msg.IsValid = false;
            }

            return msg;
        }

        /// <summary>
        /// Joins blocks the same way as ConfirmationReceiptFace, but for the RepC template type,
        /// and without the length check.
        /// </summary>
        public override RepCFaceTemplateMessage ConfirmationReceiptFaceWithCpf() {

            ArrayList OKMsgs = new ArrayList(3);
            OKMsgs.Add(MessageType.FaceResponse);
            OKMsgs.Add(MessageType.EndFingerPrintRegisters);
            OKMsgs.Add(MessageType.Invalid);

            AbstractPacket packet = null;

            packet = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.ConfirmationReceiptFace, watchAddress);
            RepCFaceTemplateMessage msg = (RepCFaceTemplateMessage)SendReceiveData(packet, OKMsgs, false).Data;

            while (msg != null && msg.BlockNumber < msg.BlocksQuantity) {
                packet = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.ConfirmationReceiptFace, watchAddress);
                RepCFaceTemplateMessage msgTem = (RepCFaceTemplateMessage)SendReceiveData(packet, OKMsgs, false).Data;
                msg.FaceDataTemplate = msg.FaceDataTemplate + msgTem.FaceDataTemplate;
                msg.BlockNumber = msgTem.BlockNumber;
            }

            return msg;
        }
        #endregion

        #region # Internal
        #endregion

        #region # Private
        #endregion
    }
}
