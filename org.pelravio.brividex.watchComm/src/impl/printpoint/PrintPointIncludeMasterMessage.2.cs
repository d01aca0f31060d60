/*
 * Builds the PrintPoint include-master payload from the master at the front of the queue. The
 * payload is 20 bytes, or 31 bytes for PrintPointIII, which appends the responsible person's CPF.
 * The Pis, the two 10-digit halves of the card and the password are each given a "99" prefix,
 * parsed, converted to BCD and copied in reverse byte order. Byte 19 packs the four permission
 * flags. MasterQueue has only a setter and must be set before GetData runs. Peek leaves the master
 * in the queue, so the caller must dequeue it to move on.
 */
using System.Collections.Generic;
using System.Text;

using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    class PrintPointIncludeMasterMessage : AbstractMessage
    {
        private const int MESSAGE_SIZE = 20;
        private const int PRINTPOINTIII_MESSAGE_SIZE = 31;

        private WatchProtocolType _protocolType;

        private Queue<Master> _masterQueue;

        /// <summary>
        /// GetSize and GetData branch on this protocol type; the parameterless constructor leaves
        /// it at the enum default.
        /// </summary>
        public PrintPointIncludeMasterMessage(WatchProtocolType protocolType)
        {
            _protocolType = protocolType;
        }

        public Queue<Master> MasterQueue
        {
            set
            {
                _masterQueue = value;
            }
        }

        public PrintPointIncludeMasterMessage()
        {
        }

        public override byte[] GetData()
        {
            byte[] retArray = new byte[GetSize()];
            byte[] convertedArray;

            string prefix = "99";

            int iIndex = 0;

            // Peek throws InvalidOperationException on an empty queue and does not remove the
            // item.
            Master newMaster = _masterQueue.Peek();

            convertedArray = new byte[7];
            // Six BCD bytes are taken from index 5 down to 0 into bytes 0 to 5.
            convertedArray = Util.Int64ToBCD(long.Parse(prefix + newMaster.Pis));

            retArray[iIndex++] = convertedArray[5];
            retArray[iIndex++] = convertedArray[4];
            retArray[iIndex++] = convertedArray[3];
            retArray[iIndex++] = convertedArray[2];
            retArray[iIndex++] = convertedArray[1];
            retArray[iIndex++] = convertedArray[0];

            convertedArray = new byte[6];
            // Card must have at least 20 characters, because this call and the one below take
            // characters 0 to 9 and 10 to 19; a shorter card throws ArgumentOutOfRangeException.
            convertedArray = Util.Int64ToBCD(long.Parse(prefix + newMaster.Card.Substring(0, 10)));

            retArray[iIndex++] = convertedArray[4];
            retArray[iIndex++] = convertedArray[3];
            retArray[iIndex++] = convertedArray[2];
            retArray[iIndex++] = convertedArray[1];
            retArray[iIndex++] = convertedArray[0];

            // Second half of the card, written into bytes 11 to 15.
            convertedArray = Util.Int64ToBCD(long.Parse(prefix + newMaster.Card.Substring(10, 10)));

            retArray[iIndex++] = convertedArray[4];
            retArray[iIndex++] = convertedArray[3];
            retArray[iIndex++] = convertedArray[2];
            retArray[iIndex++] = convertedArray[1];
            retArray[iIndex++] = convertedArray[0];

            convertedArray = new byte[4];
            // Three BCD bytes of the prefixed password fill bytes 16 to 18.
            convertedArray = Util.Int64ToBCD(long.Parse(prefix + newMaster.Password));

            retArray[iIndex++] = convertedArray[2];
            retArray[iIndex++] = convertedArray[1];
            retArray[iIndex++] = convertedArray[0];

            // The four leading false arguments leave those bit positions clear, and the
            // permissions fill the rest.
            retArray[iIndex++] = Util.SwitchBits(false, false, false, false,
                                                 newMaster.HasBobbinChangePermission,
                                                 newMaster.HasTechniquesProgrammingPermission,
                                                 newMaster.HasDataAndTimePermission,
                                                 newMaster.HasPenDriveProgrammingPermission);

            if (_protocolType == WatchProtocolType.PrintPointIII)
            {
                // Left-pads the CPF to 11 digits and writes it back to the Master object, so the
                // caller sees the padded value afterwards.
                newMaster.ResponsibleCPF = newMaster.ResponsibleCPF.PadLeft(11, '0');

                // Writes the low UTF-16 byte of each character into bytes 20 to 30; a CPF longer
                // than 11 characters would run past the 31-byte buffer.
                for (int i = 0; i < newMaster.ResponsibleCPF.Length; ++i)
                {
                    retArray[iIndex++] = System.Text.Encoding.Unicode.GetBytes(newMaster.ResponsibleCPF.Substring(i, 1))[0];
                }
            }

            return retArray;
        }

        public override int GetSize()
        {
            if (_protocolType == WatchProtocolType.PrintPointIII)
            {
                return PRINTPOINTIII_MESSAGE_SIZE;
            }
            else
            {
                return MESSAGE_SIZE;
            }
        }
    }
}
