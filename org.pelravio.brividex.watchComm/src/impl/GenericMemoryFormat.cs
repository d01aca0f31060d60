/*
 * Converts a memory-format record between a business.MemoryFormat object and a fixed 26-byte
 * message. The byte-array constructor decodes each field from its position with Util.BCDtoInt32,
 * and GetData writes the same fields back in the same order with Util.Int64ToBCD, so any change to
 * the layout must be made in both places. Counts are converted by those helpers, and flags are
 * written as 0 or 1 while any non-zero byte reads back as true. Multi-byte counts are stored with
 * their bytes in the reverse of the helper's order.
 */
using org.pelravio.brividex.watchComm.api;
using System.Runtime.InteropServices;
using System;

namespace org.pelravio.brividex.watchComm.impl
{
    /// <summary>
    /// Classe que define a mensagem para formatação da memoria do equipamento BioPoint..
    /// </summary>
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual),
     System.Runtime.InteropServices.Guid("3503D08C-0DA8-445c-A247-1A1BEC98E424")]
    public class GenericMemoryFormat : AbstractMemoryFormat
    {
        /// <summary>
        /// O tamanho da mensagem.
        /// </summary>
        public const int BIOPOINT_MEMORYFORMAT_MESSAGE_SIZE = 25;

        /// <summary>
        /// Construtor da classe para criar o objeto a partir de um vetor de bytes
        /// </summary>
        /// <param name="data"> vetor de byte com dados</param>
        public GenericMemoryFormat(byte[] data)
        {
            // At least 26 bytes are needed because byte 25, the card check type, is read last; a
            // null or shorter array throws NotSupportedException.
            if (data == null || data.Length <= BIOPOINT_MEMORYFORMAT_MESSAGE_SIZE)
                throw new NotSupportedException();

            MemoryFormat = new business.MemoryFormat();
            // Bytes 0 to 5 are single-byte fields, each copied into this buffer and decoded alone:
            // byte 0 is the maximum card digits, bytes 1, 2, 3 and 5 are flags, and byte 4 is the
            // access counter.
            byte[] aux = new byte[1];

            aux[0] = data[0];
            MemoryFormat.MaxDigitCard = (byte)Util.BCDtoInt32(aux);
            aux[0] = data[1];
            MemoryFormat.HasWork = !(Util.BCDtoInt32(aux) == 0);
            aux[0] = data[2];
            MemoryFormat.HasMessage = !(Util.BCDtoInt32(aux) == 0);
            aux[0] = data[3];
            MemoryFormat.HasWay = !(Util.BCDtoInt32(aux) == 0);
            aux[0] = data[4];
            MemoryFormat.CounterAccess = (byte)Util.BCDtoInt32(aux);
            aux[0] = data[5];
            MemoryFormat.HasPassword = !(Util.BCDtoInt32(aux) == 0);

            // The three-byte counts sit in bytes 6 to 8 and 9 to 11 and are passed to the decoder
            // last byte first, so data[8] goes in at aux[0].
            aux = new byte[3];
            aux[0] = data[8];
            aux[1] = data[7];
            aux[2] = data[6];
            MemoryFormat.QuantityMaxCard = Util.BCDtoInt32(aux);

            aux[0] = data[11];
            aux[1] = data[10];
            aux[2] = data[9];
            MemoryFormat.QuantityMaxAlternativeId = (short)Util.BCDtoInt32(aux);

            // The two-byte counts follow in bytes 12-13, 14-15, 16-17 and 18-19, each reversed the
            // same way before decoding.
            aux = new byte[2];
            aux[0] = data[13];
            aux[1] = data[12];
            MemoryFormat.QuantityMaxWeeklyWork = (short)Util.BCDtoInt32(aux);

            aux[0] = data[15];
            aux[1] = data[14];
            MemoryFormat.QuantityMaxMonthlyWork = (short)Util.BCDtoInt32(aux);

            aux[0] = data[17];
            aux[1] = data[16];
            MemoryFormat.QuantityMaxPeriodicWork = (short)Util.BCDtoInt32(aux);

            aux[0] = data[19];
            aux[1] = data[18];
            MemoryFormat.QuantityMaxShiftTable = (short)Util.BCDtoInt32(aux);

            aux = new byte[1];

            aux[0] = data[20];
            MemoryFormat.QuantityMaxAlarmRing = (byte)Util.BCDtoInt32(aux);

            aux[0] = data[21];
            MemoryFormat.QuantityMaxHoliday = (byte)Util.BCDtoInt32(aux);

            aux[0] = data[22];
            MemoryFormat.QuantityMaxFunction = (byte)Util.BCDtoInt32(aux);

            aux[0] = data[23];
            MemoryFormat.MaxMessageUser = (byte)Util.BCDtoInt32(aux);

            aux[0] = data[24];
            MemoryFormat.MinDigitCard = (byte)Util.BCDtoInt32(aux);

            aux[0] = data[BIOPOINT_MEMORYFORMAT_MESSAGE_SIZE];
            // Byte 25 selects the check type: 0 gives NoCheck, 1 gives Modulo11 and any other
            // value gives Modulo10.
            if (Util.BCDtoInt32(aux) == 0)
            {
                MemoryFormat.TypeCheck = business.TypeCheckCard.NoCheck;
            }
            else if (Util.BCDtoInt32(aux) == 1)
            {
                MemoryFormat.TypeCheck = business.TypeCheckCard.Modulo11;
            }
            else
                MemoryFormat.TypeCheck = business.TypeCheckCard.Modulo10;
        }

        /// <summary>
        /// Construtor da classe.
        /// </summary>
        public GenericMemoryFormat() : base(MessageType.MemoryFormat)
        {
            // 26 is the 25 bytes counted by the size constant plus the check type byte at index
            // 25; GetSize and the GetData buffer both use this value.
            LenghtMessage = 26;
        }

        /// <summary>
        /// Construtor que associa o objeto <see cref="MemoryFormat">MemoryFormat</see>
        /// </summary>
        /// <param name="MemoryFormat"></param>
        public GenericMemoryFormat(business.MemoryFormat MemoryFormat) : base(MessageType.MemoryFormat)
        {
            LenghtMessage = 26;
            // GetData reads this object, so it must be non-null by then; after the parameterless
            // constructor, MemoryFormat has to be assigned first.
            _memoryFormat = MemoryFormat;
        }

        /// <summary>
        /// Retorna o tamanho da mensagem.
        /// </summary>
        /// <returns> tamanho da mesagem</returns>
        public override int GetSize()
        {
            return LenghtMessage;
        }

        /// <summary>
        /// Metodo que monta uma mensagem(formato BioPoint).
        /// </summary>
        /// <returns>vetor de bytes da mensagem</returns>
        public override byte[] GetData()
        {
            byte[] data = new byte[LenghtMessage];

            byte[] aux;
            // cont starts at 1 because byte 0 is filled by the Array.Copy of MaxDigitCard, which
            // relies on that conversion yielding a single byte.
            int cont = 1;
            aux = Util.Int64ToBCD(_memoryFormat.MaxDigitCard);
            Array.Copy(aux, 0, data, 0, aux.Length);
            data[cont++] = (byte)((_memoryFormat.HasWork) ? 1 : 0);
            data[cont++] = (byte)((_memoryFormat.HasMessage) ? 1 : 0);
            data[cont++] = (byte)((_memoryFormat.HasWay) ? 1 : 0);
            // Written in BCD, like the other counts.
            data[cont++] = Util.Int64ToBCD(_memoryFormat.CounterAccess)[0];
            data[cont++] = (byte)((_memoryFormat.HasPassword) ? 1 : 0);
            aux = null;

            string QntMaxCard = "";
            // The count is zero-padded to six digits and prefixed with "99" so the parsed number
            // keeps all eight digits; without the prefix, Convert.ToInt64 would drop the leading
            // zeros. For example, 1500 gives "99001500" rather than 1500.
            QntMaxCard = "99" + _memoryFormat.QuantityMaxCard.ToString().PadLeft(6, char.Parse("0"));
            aux = new byte[3];
            // Elements 2, 1 and 0 are stored in that order, matching the reversed order in which
            // the constructor reads bytes 6 to 8.
            aux[0] = Util.Int64ToBCD(Convert.ToInt64(QntMaxCard))[2];
            aux[1] = Util.Int64ToBCD(Convert.ToInt64(QntMaxCard))[1];
            aux[2] = Util.Int64ToBCD(Convert.ToInt64(QntMaxCard))[0];
            for (int i = 0; i < aux.Length; i++)
            {
                data[cont++] = aux[i];
            }

            string QntMaxAltKeys = "";
            // The alternative-id count gets the same "99" prefix and reversal and fills bytes 9 to
            // 11.
            QntMaxAltKeys = "99" + _memoryFormat.QuantityMaxAlternativeId.ToString().PadLeft(6, char.Parse("0"));
            aux = new byte[3];
            aux[0] = Util.Int64ToBCD(Convert.ToInt64(QntMaxAltKeys))[2];
            aux[1] = Util.Int64ToBCD(Convert.ToInt64(QntMaxAltKeys))[1];
            aux[2] = Util.Int64ToBCD(Convert.ToInt64(QntMaxAltKeys))[0];
            for (int i = 0; i < aux.Length; i++)
            {
                data[cont++] = aux[i];
            }

            // Two-byte counts are padded to four digits, so "99" plus the value makes six digits;
            // elements 1 and 0 are stored, filling bytes 12-13 here and bytes 14 to 19 in the
            // blocks below.
            QntMaxCard = "99" + _memoryFormat.QuantityMaxWeeklyWork.ToString().PadLeft(4, char.Parse("0"));
            aux = new byte[2];
            aux[0] = Util.Int64ToBCD(Convert.ToInt64(QntMaxCard))[1];
            aux[1] = Util.Int64ToBCD(Convert.ToInt64(QntMaxCard))[0];
            for (int i = 0; i < aux.Length; i++)
            {
                data[cont++] = aux[i];
            }

            QntMaxCard = "99" + _memoryFormat.QuantityMaxMonthlyWork.ToString().PadLeft(4, char.Parse("0"));
            aux = new byte[2];
            aux[0] = Util.Int64ToBCD(Convert.ToInt64(QntMaxCard))[1];
            aux[1] = Util.Int64ToBCD(Convert.ToInt64(QntMaxCard))[0];
            for (int i = 0; i < aux.Length; i++)
            {
                data[cont++] = aux[i];
            }

            QntMaxCard = "99" + _memoryFormat.QuantityMaxPeriodicWork.ToString().PadLeft(4, char.Parse("0"));
            aux = new byte[2];
            aux[0] = Util.Int64ToBCD(Convert.ToInt64(QntMaxCard))[1];
            aux[1] = Util.Int64ToBCD(Convert.ToInt64(QntMaxCard))[0];
            for (int i = 0; i < aux.Length; i++)
            {
                data[cont++] = aux[i];
            }

            QntMaxCard = "99" + _memoryFormat.QuantityMaxShiftTable.ToString().PadLeft(4, char.Parse("0"));
            aux = new byte[2];
            aux[0] = Util.Int64ToBCD(Convert.ToInt64(QntMaxCard))[1];
            aux[1] = Util.Int64ToBCD(Convert.ToInt64(QntMaxCard))[0];
            for (int i = 0; i < aux.Length; i++)
            {
                data[cont++] = aux[i];
            }

            // Bytes 20 to 24 keep only element 0 of each conversion, one byte per field.
            data[cont++] = Util.Int64ToBCD(_memoryFormat.QuantityMaxAlarmRing)[0];
            data[cont++] = Util.Int64ToBCD(_memoryFormat.QuantityMaxHoliday)[0];
            data[cont++] = Util.Int64ToBCD(_memoryFormat.QuantityMaxFunction)[0];
            data[cont++] = Util.Int64ToBCD(_memoryFormat.MaxMessageUser)[0];
            data[cont++] = Util.Int64ToBCD(_memoryFormat.MinDigitCard)[0];
            // The check type is written as the enum's numeric value rather than through the BCD
            // helper; the constructor maps 0, 1 and any other value back to the three types.
            data[cont++] = (byte)_memoryFormat.TypeCheck;

            return data;

        }
    }
}
