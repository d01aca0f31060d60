/*
 * Builds the fixed 26-byte payload that sends a shift table to a device. The first two bytes hold
 * the table Id in BCD, and each shift then adds its Inicio and Fim values as two BCD bytes apiece.
 */
using System;
using System.Linq;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;

namespace org.pelravio.brividex.watchComm.impl
{
    /// <summary>
    /// Mensagem para atualizar a tabela de horarios.
    /// </summary>
    class GenericUpdateShiftTable : AbstractMessage
    {
        /// <summary>
        /// 26 = 2 bytes for the Id + 6 shifts × 4 bytes. A table with more than six entries indexes
        /// past the array, and the slots of shifts not supplied stay zero.
        /// </summary>
        int GENERIC_UPDATE_SHIFT_TABLE_SIZE =  26;
        private ShiftTableCollection _ShiftTable;

        public ShiftTableCollection ShiftTable
        {
            get { return _ShiftTable; }
            set { _ShiftTable = value; }
        }

        /// <summary>
        /// Returns the size of the payload.
        /// </summary>
        /// <returns>Payload size.</returns>
        public override int GetSize()
        {
            return GENERIC_UPDATE_SHIFT_TABLE_SIZE;
        }
        /// <summary>
        /// Returns the message's payload in a byte array.
        /// </summary>
        /// <returns>The message's payload in a byte array.</returns>
        public override byte[] GetData()
        {
            byte[] result = new byte[GENERIC_UPDATE_SHIFT_TABLE_SIZE];
            byte[] bcdBuffer;
            short bufferIndex = 0;

            bcdBuffer = Util.Int64ToBCD(_ShiftTable.Id);
            // The Int64ToBCD result is reversed before copying. A two-byte result fills both Id
            // bytes; any other length puts only its first reversed byte into the second slot and
            // leaves the first at zero.
            Array.Reverse(bcdBuffer);

            if (bcdBuffer.Length == 2)
            {
                result[0] = bcdBuffer[0];
                result[1] = bcdBuffer[1];
            }
            else
            {
                result[1] = bcdBuffer[0];
            }

            bufferIndex += 2;

            foreach (ShiftTable item in _ShiftTable)
            {
                Array.Clear(bcdBuffer, 0, bcdBuffer.Length);

                // The same two-byte rule applies to each start and end value, written at
                // bufferIndex, which moves forward by 2 after each value.
                bcdBuffer = Util.Int64ToBCD(Convert.ToInt64(item.Inicio));
                Array.Reverse(bcdBuffer);
                if (bcdBuffer.Length == 2)
                {
                    result[bufferIndex] = bcdBuffer[0];
                    result[bufferIndex + 1] = bcdBuffer[1];
                }
                else
                {
                    result[bufferIndex + 1] = bcdBuffer[0];
                }

                bufferIndex += 2;

                Array.Clear(bcdBuffer, 0, bcdBuffer.Length);

                bcdBuffer = Util.Int64ToBCD(Convert.ToInt64(item.Fim));
                Array.Reverse(bcdBuffer);
                if (bcdBuffer.Length == 2)
                {
                    result[bufferIndex] = bcdBuffer[0];
                    result[bufferIndex + 1] = bcdBuffer[1];
                }
                else
                {
                    result[bufferIndex + 1] = bcdBuffer[0];
                }

                bufferIndex += 2;
            }

            return result;
        }
    }
}
