/*
 * Encodes the master at the head of MasterQueue into a 20-byte include-master message, or a
 * 31-byte message for PrintPointIII, which appends the responsible CPF. The queue has only a
 * setter and must be assigned before GetData. Peek leaves the master in the queue, so the caller
 * has to remove it. The protocol type given at construction decides both the layout and GetSize;
 * the parameterless constructor leaves it at the enum's default value.
 */
using System;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;
using System.Collections.Generic;
using System.Text;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    class PrintPointIncludeMasterMessage : AbstractMessage
    {
        private const int MESSAGE_SIZE = 20;
        /// <summary>
        /// The 20 bytes are 6 for the PIS, 10 for the card, 3 for the password and 1 for the
        /// permission bits; PrintPointIII adds 11 CPF characters.
        /// </summary>
        private const int PRINTPOINTIII_MESSAGE_SIZE = MESSAGE_SIZE + 11;

        WatchProtocolType _protocolType;
        private Queue<Master> _masterQueue;
        public Queue<Master> MasterQueue
        {
            set { _masterQueue = value; }
        }

        public PrintPointIncludeMasterMessage(WatchProtocolType protocolType)
        {
            _protocolType = protocolType;
        }

        public PrintPointIncludeMasterMessage()
        {
        }

        public override byte[] GetData()
        {
            byte[] bufRet = new byte[GetSize()];
            byte[] bufAux;
            String pis_header = "99";

            int idx = 0;

            // An empty queue makes Peek throw InvalidOperationException.
            Master master = _masterQueue.Peek();

            // PIS
            bufAux = new byte[7];
            // Pis, both card halves and Password must be digit strings for Int64.Parse; the "99"
            // prefix keeps their leading zeros through the parse.
            bufAux = Util.Int64ToBCD(Int64.Parse(pis_header + master.Pis));
            bufRet[idx++] = bufAux[5];
            bufRet[idx++] = bufAux[4];
            bufRet[idx++] = bufAux[3];
            bufRet[idx++] = bufAux[2];
            bufRet[idx++] = bufAux[1];
            bufRet[idx++] = bufAux[0];

            // CARDS
            bufAux = new byte[6];
            // Card needs at least 20 characters; each 10-digit half is encoded on its own, and
            // bytes 4 down to 0 of each encoding are written.
            bufAux = Util.Int64ToBCD(Int64.Parse(pis_header + master.Card.Substring(0, 10)));
            bufRet[idx++] = bufAux[4];
            bufRet[idx++] = bufAux[3];
            bufRet[idx++] = bufAux[2];
            bufRet[idx++] = bufAux[1];
            bufRet[idx++] = bufAux[0];
            bufAux = Util.Int64ToBCD(Int64.Parse(pis_header + master.Card.Substring(10, 10)));
            bufRet[idx++] = bufAux[4];
            bufRet[idx++] = bufAux[3];
            bufRet[idx++] = bufAux[2];
            bufRet[idx++] = bufAux[1];
            bufRet[idx++] = bufAux[0];

            // PASSWORD
            bufAux = new byte[4];
            bufAux = Util.Int64ToBCD(Int64.Parse(pis_header + master.Password));
            bufRet[idx++] = bufAux[2];
            bufRet[idx++] = bufAux[1];
            bufRet[idx++] = bufAux[0];

            // AUTHORIZATIONS
            bufRet[idx++] = Util.SwitchBits(false,
                                            false,
                                            false,
                                            false,
                                            master.HasBobbinChangePermission,
                                            master.HasTechniquesProgrammingPermission,
                                            master.HasDataAndTimePermission,
                                            master.HasPenDriveProgrammingPermission);

            if ( _protocolType == WatchProtocolType.PrintPointIII)
            {                
                // PadLeft is written back into the Master object, so the queued master keeps the
                // zero-padded CPF afterward; a null CPF throws here.
                master.ResponsibleCPF = master.ResponsibleCPF.PadLeft(11, '0');
                
                // Each CPF character contributes the low byte of its UTF-16 form, filling bytes 20
                // to 30 when the CPF has 11 characters; a longer CPF runs past the buffer and
                // throws IndexOutOfRangeException.
                for (Int32 i = 0; i < master.ResponsibleCPF.Length; i++)
                    bufRet[idx++] = Encoding.Unicode.GetBytes(master.ResponsibleCPF.Substring(i, 1))[0];
            }
            
            return bufRet;
        }

        public override int GetSize()
        {
            if (_protocolType == WatchProtocolType.PrintPointIII)
                return PRINTPOINTIII_MESSAGE_SIZE;

            return MESSAGE_SIZE;
        }
    }
}
