/*
 * Serializes the MasterWithCpf at the head of MasterQueue into a fixed 31-byte message: 6 bytes of
 * CPF, 10 bytes of card number in two 5-byte halves, 3 bytes of password, 1 permission byte and
 * the 11 characters of the responsible CPF. GetData only peeks at the queue, so the same master is
 * sent again until the caller dequeues it. MasterQueue must be set to a non-empty queue before
 * GetData runs. Each numeric field goes through Util.Int64ToBCD, and its bytes are copied from the
 * highest index used down to index 0.
 */
using System;
using System.Collections.Generic;
using System.Text;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;

namespace org.pelravio.brividex.watchComm.impl.RepC
{
   public class RepCIncludeMasterMessage : AbstractMessage
    {
        private const int MESSAGE_SIZE = 31;

        WatchProtocolType _protocolType;
        
        private Queue<MasterWithCpf> _masterQueue;

        public RepCIncludeMasterMessage(WatchProtocolType protocolType)
        {
            _protocolType = protocolType;
        }


        public Queue<MasterWithCpf> MasterQueue
        {
            set
            {
                _masterQueue = value;
            }
        }

        public override byte[] GetData()
        {
            byte[] data = new byte[GetSize()];

            byte[] temp;

            String fixHeader = "99";

            int i = 0;

            MasterWithCpf master; ;
           
                master = _masterQueue.Peek();
            

            //cpf
            temp = new byte[7];
            // Prefixing "99" keeps Int64.Parse from dropping leading zeros, so CPF 01234567890
            // parses as 9901234567890.
            temp = Util.Int64ToBCD(Int64.Parse(fixHeader + master.Cpf));
            data[i++] = temp[5];
            data[i++] = temp[4];
            data[i++] = temp[3];
            data[i++] = temp[2];
            data[i++] = temp[1];
            data[i++] = temp[0];

            //cartao
            temp = new byte[6];

            // Card must have at least 20 characters, because characters 0-9 and characters 10-19
            // are each encoded separately into five bytes.
            temp = Util.Int64ToBCD(Int64.Parse(fixHeader + master.Card.Substring(0,10)));

            data[i++] = temp[4];
            data[i++] = temp[3];
            data[i++] = temp[2];
            data[i++] = temp[1];
            data[i++] = temp[0];

            temp = Util.Int64ToBCD(Int64.Parse(fixHeader + master.Card.Substring(10, 10)));

            data[i++] = temp[4];
            data[i++] = temp[3];
            data[i++] = temp[2];
            data[i++] = temp[1];
            data[i++] = temp[0];

            //senha
            temp = new byte[4];

            temp = Util.Int64ToBCD(Int64.Parse(fixHeader + master.Password));

            data[i++] = temp[2];
            data[i++] = temp[1];
            data[i++] = temp[0];

            //permissoes
            data[i++] = Util.SwitchBits(false,
                    false,
                    false,
                    false,
                    master.HasBobbinChangePermission,
                    master.HasTechniquesProgrammingPermission,
                    master.HasDataAndTimePermission,
                    master.HasPenDriveProgrammingPermission);
            //cpf do responsavel
            master.ResponsibleCPF = master.ResponsibleCPF.PadLeft(11, '0');

            // PadLeft only lengthens a string, so an 11-character CPF fills exactly the last 11
            // bytes; the padded value is also written back into the master. For each character the
            // code keeps the first UTF-16 little-endian byte, which is the low byte and, for a
            // digit, its ASCII code.
            for (int k = 0; k < master.ResponsibleCPF.Length; k++)
            {
                data[i++] = Encoding.Unicode.GetBytes(master.ResponsibleCPF.Substring(k, 1))[0];
            }

            return data;
        }

       public RepCIncludeMasterMessage()
        {
        }

        public override int GetSize()
        {
            return MESSAGE_SIZE;
        }
    }
}
