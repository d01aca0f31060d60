/*
 * Implements the MiniPoint protocol on top of ConcreteProtocol. Each supported operation asks the
 * ConcreteFactory singleton for a packet of the needed message type for this protocol and watch
 * address, and fills in its message. It then exchanges the packet through SendReceiveData along
 * with the reply types it expects, and checks the reply's Function. Punch collection pairs a
 * non-removing read with a removing read. Trigger type, denied-access logging and lottery sample
 * rate are not offered and throw NotSupportedException.
 */
using System;
using System.Collections;

using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.minipoint
{
    internal class MiniPointProtocol : ConcreteProtocol
    {
        /// <summary>
        /// Sets the inherited Comm, the address and the protocol type that every later packet and
        /// exchange uses.
        /// </summary>
        public MiniPointProtocol(IComm comm, Int32 address)
        {
            this.Comm = comm;
            this.watchAddress = address;
            this.type = WatchProtocolType.MiniPoint;
        }

        public override void SetDateTimeAndDST(DateTime? date, DateTime? dstBegin, DateTime? dstEnd)
        {
            // Checked before any packet is built; if all three arguments are null, the method then
            // does nothing further.
            if (comm == null)
                throw new InvalidOperationException();

            // The two message types handed to SendReceiveData for this exchange; the checks below
            // read the reply's Function against them.
            ArrayList tcp = new ArrayList(2);
            tcp.Add(MessageType.OK);
            tcp.Add(MessageType.Invalid);

            // DST is sent only when both bounds are given, and it is sent before the date. An
            // Invalid reply throws here, so the date is then left unset.
            if (dstBegin != null && dstEnd != null)
            {
                AbstractPacket p = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.SetDST, watchAddress);
                MiniPointSetDSTMessage m = (MiniPointSetDSTMessage)p.Data;
                m.DSTBegin = dstBegin.Value;
                m.DSTEnd = dstEnd.Value;
                AbstractPacket r = SendReceiveData(p, tcp);
                if (r.Function == MessageType.Invalid)
                    throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }

            if (date != null)
            {
                AbstractPacket p = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.SetDateTime, watchAddress);
                MiniPointSetDateMessage m = (MiniPointSetDateMessage)p.Data;
                m.Date = date.Value;
                AbstractPacket r = SendReceiveData(p, tcp);
                if (r.Function == MessageType.Invalid)
                    throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }


        public override ArrayList CollectAll()
        {
            // Collects punch messages in the order the watch returns them.
            ArrayList pd = new ArrayList();

            ArrayList tcp = new ArrayList(2);
            tcp.Add(MessageType.Punch);
            tcp.Add(MessageType.Empty);

            AbstractPacket packet = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.CollectWithoutRemoving, watchAddress);
            AbstractPacket packetRemove = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.CollectRemoving, watchAddress);
            AbstractPacket r;
            // Each pass reads the current punch and returns the list on an Empty reply; otherwise
            // it removes that punch before reading again. Example: with two stored punches the
            // exchanges are read, remove, read, remove, read, ending in Empty and returning both
            // punches.
            do
            {
                r = SendReceiveData(packet, tcp);
                if (r.Function == MessageType.Empty)
                    return pd;
                pd.Add(r.Data);

                // A null reply from the remove step ends the loop and throws; the punches
                // collected so far are carried in the exception's Data.
                r = SendReceiveData(packetRemove, tcp);
            } while (r != null);
            OperationCanceledException ex = new OperationCanceledException("Watch can't remove current punch.");
            ex.Data["Punches"] = pd;
            throw ex;
        }
        
        /// <summary>
        /// Reads the current punch without removing it, and returns the reply's Data whether the
        /// reply was Punch or Empty.
        /// </summary>
        public override AbstractMessage GetCurrentPunch()
        {
            ArrayList tcp = new ArrayList(2);
            tcp.Add(MessageType.Punch);
            tcp.Add(MessageType.Empty);

            AbstractPacket packet = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.CollectWithoutRemoving, watchAddress);
            AbstractPacket r = SendReceiveData(packet, tcp);

            return r.Data;
        }

        /// <summary>
        /// Same exchange as GetCurrentPunch but with the removing collect message, so the punch is
        /// deleted on the watch.
        /// </summary>
        public override AbstractMessage RemoveCurrentPunch()
        {
            ArrayList tcp = new ArrayList(2);
            tcp.Add(MessageType.Punch);
            tcp.Add(MessageType.Empty);

            AbstractPacket packetRemove = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.CollectRemoving, watchAddress);
            AbstractPacket r = SendReceiveData(packetRemove, tcp);

            return r.Data;
        }

        public override void ConfigureCard(UInt32 idLength, bool hasChecking)
        {
            ArrayList tcp = new ArrayList(2);
            tcp.Add(MessageType.OK);
            tcp.Add(MessageType.Invalid);

            AbstractPacket p = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.ConfigureCard, watchAddress);
            ((MiniPointConfigureCardMessage)p.Data).IDLength = idLength;
            ((MiniPointConfigureCardMessage)p.Data).HasChecking = hasChecking;
            AbstractPacket r = SendReceiveData(p, tcp);
            // Any reply other than OK is treated as a failure.
            if (r.Function != MessageType.OK)
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
        }

        public override void ProgramTriggerType(byte type, UInt32 time)
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override void EnableLogDeniedAccess(bool enable)
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override void ProgramLotterySampleRate(byte rate, byte inout)
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        /// <summary>
        /// Translates the generic message type to MiniPoint's byte code and leaves the search of
        /// the list to Util.FindByteIntoList.
        /// </summary>
        internal override byte[] FindSpecificMessage(ArrayList list, MessageType type)
        {
            return Util.FindByteIntoList(list, (byte)MiniPointPacket.GenericToSpecificMessageType(type), 2);
        }
    }
}
