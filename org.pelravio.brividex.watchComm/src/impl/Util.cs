/*
 * Static helpers for the clock's wire formats: packed BCD in both byte orders, hex and Base64
 * text, ASCII and single-byte strings, integers read from most-significant-first byte arrays,
 * single bits, packet cleanup, and lookups over lists of received packets. No method keeps state
 * between calls. BCDtoInt64 and Int64ToBCD put the two lowest digits in byte 0, while BCDToData
 * and DataToBCD keep digits in array order, so the message classes reverse arrays to match the
 * device layout.
 */
using System.Runtime.InteropServices;
using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;
namespace org.pelravio.brividex.watchComm.impl
{
    [Guid("C8E86A96-3598-46a2-96BF-EF7B30D78D3B")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class Util
    {
        /// <summary>
        /// High-nibble mask read by BCDtoInt64, which also uses its complement for the low nibble,
        /// so changing this value changes every BCD decode here.
        /// </summary>
        public static byte BYTE_UPPER_BITS = 0xF0; //11110000

        /// <summary>
        /// Same decode as BCDtoInt64, capped at 5 bytes (10 digits), with the result cast to uint.
        /// Null or longer input throws ArgumentException.
        /// </summary>
        public static uint BCDtoInt32(byte[] data)
        {
            if (data == null || data.Length > 5)
            {
                throw new ArgumentException();
            }
            return (uint)BCDtoInt64(data);
        }

        /// <summary>
        /// Byte i adds its high nibble times 10^(2i+1) and its low nibble times 10^(2i), so byte 0
        /// holds the lowest digits. For example, {0x12, 0x34} gives 2 + 10 + 400 + 3000 = 3412, so
        /// fields stored most significant byte first must be reversed before the call. An empty
        /// array gives 0, and nibbles above 9 are not rejected. Null or more than 10 bytes (20
        /// digits) throws ArgumentException.
        /// </summary>
        public static ulong BCDtoInt64(byte[] data)
        {
            if (data == null || data.Length > 10)
            {
                throw new ArgumentException();
            }
            ulong returnValue = 0,
              upper = 0,
              lower = 0;

            for (int i = 0; i < data.Length; i++)
            {
                int twoTimesIndex = i * 2;
                upper = (ulong)((data[i] & BYTE_UPPER_BITS) >> 4) * (ulong)Math.Pow(10, (twoTimesIndex + 1));
                lower = (ulong)(data[i] & ~BYTE_UPPER_BITS) * (ulong)Math.Pow(10, twoTimesIndex);

                returnValue += upper + lower;
            }
            return returnValue;
        }

        /// <summary>
        /// Inverse of BCDtoInt64: it packs the decimal digits two per byte starting from the last
        /// digit. For example, 12345 gives digitPos 4 and 3 into 0x45, 2 and 1 into 0x23, and 0
        /// alone into 0x01, so {0x45, 0x23, 0x01}. An odd digit count leaves a zero high nibble in
        /// the top byte, and zero gives {0x00}.
        /// </summary>
        public static byte[] Int64ToBCD(Int64 data)
        {
            byte[] bcdValues = null;
            char[] digits = data.ToString().ToCharArray();

            bcdValues = new byte[((digits.Length + 1) / 2)];
            Int64 digitPos = 0,
                  digitsLength = digits.Length;

            for (int i = 0; i < bcdValues.Length; i++)
            {
                digitPos = digitsLength - ((2 * i) + 1);
                bcdValues[i] = (byte)(digits[digitPos] - '0');

                if ((digitPos = digitPos - 1) >= 0)
                {
                    bcdValues[i] += (byte)((digits[digitPos] - '0') << 4);
                }
            }
            return bcdValues;
        }

        /// <summary>
        /// Writes two characters per byte, high nibble first, in array order: OR-ing a nibble 0-9
        /// with '0' (0x30) gives that digit's code, so {0x20, 0x07} becomes "2007". No reversal is
        /// done here, unlike BCDtoInt64.
        /// </summary>
        public static string BCDToData(byte[] data)
        {
            string retorno = "";
            for (int i = 0; i < data.Length; i++)
            {
                int valor = data[i];
                int upper = valor / 16;
                int lower = valor % 16;
                retorno += System.Text.Encoding.Default.GetChars(new byte[1] { (byte)(upper | '0') })[0].ToString() +
                           System.Text.Encoding.Default.GetChars(new byte[1] { (byte)(lower | '0') })[0].ToString();
            }
            return retorno;
        }

        /// <summary>
        /// Packs digit text two characters per byte in string order, with the first character in
        /// the high nibble. An odd last character is padded by ByteToBCD into the low nibble, so
        /// "12345" gives {0x12, 0x34, 0x05}.
        /// </summary>
        public static byte[] DataToBCD(string data)
        {
            int i, c = 0;
            byte[] bcd = new byte[(data.Length / 2) + ((data.Length % 2) > 0 ? 1 : 0)];

            for (i = 0; i < data.Length; i += 2)
            {
                if (data.Substring(i).Length > 1)
                    bcd[c++] = ByteToBCD(data.Substring(i, 2));
                else
                    bcd[c++] = ByteToBCD(data.Substring(i, 1));

            }
            return bcd;
        }

        /// <summary>
        /// Keeps only the low four bits of each character's encoded byte, so '7' (0x37) becomes 7.
        /// A non-digit character is not rejected and adds its own low nibble.
        /// </summary>
        private static byte ByteToBCD(string data)
        {
            byte bcd = 0x00;
            if (data.Length == 1)
                data = "0" + data;
            bcd = (byte)(((System.Text.Encoding.Default.GetBytes(data.Substring(0, 1))[0] & 0x0F) << 4) | (System.Text.Encoding.Default.GetBytes(data.Substring(1, 1))[0] & 0x0F));
            return bcd;
        }

        /// <summary>
        /// Each char is cast to a byte, keeping only its low 8 bits, so a round trip with
        /// ConvertBytesExtendedToString preserves text only when every character is at most U+00FF.
        /// </summary>
        public static byte[] ConvertStringToBytesExtended(string data)
        {
            List<byte> returnList = new List<byte>();
            foreach (char ch in data.ToCharArray())
            {
                returnList.Add(((byte)ch));
            }
            return returnList.ToArray();
        }

        public static string ConvertBytesExtendedToString(byte[] data)
        {
            StringBuilder returnString = new StringBuilder();
            for (int i = 0; i < data.Length; i++)
            {
                returnString.Append((char)data[i]);
            }
            return (returnString.ToString());
        }

        /// <summary>
        /// Remove bytes 0x10 quando eles aparecem em sequência 1 1 16.
        /// </summary>
        /// <param name="data">Pacote de dados vindo do relógio</param>
        /// <param name="dataSize">Tamanho do pacote de dados</param>
        /// <returns>Pacote de dados formatado</returns>
        public static byte[] FormatPacket(byte[] data, ref int dataSize)
        {
            // Drops every 0x10 that directly follows two 0x01 bytes, so 01 01 10 05 becomes 01 01
            // 05. The neighbours are checked in the input, not the output, and dataSize is lowered
            // by the count removed, whatever it held on entry.
            if (data == null)
            {
                throw new ArgumentNullException();
            }
            int invalidLength = 0;
            byte[] holder = new byte[data.Length];
            for (int i = 0, j = 0; i < data.Length; i++)
            {
                if (i > 1 && data[i] == 0x10 && data[i - 1] == 0x01 && data[i - 2] == 0x01)
                {
                    invalidLength++;
                    continue;
                }
                else
                {
                    holder[j++] = data[i];
                }

            }
            byte[] retorno = new byte[data.Length - invalidLength];
            for (int i = 0; i < retorno.Length; i++)
            {
                retorno[i] = holder[i];
            }
            dataSize = dataSize - invalidLength;
            return retorno;
        }

        /// <summary>
        /// Returns the first array whose byte at pos equals value, or null if none does. Arrays too
        /// short to have that index are skipped, and every element must be a byte[] because the
        /// foreach casts each one.
        /// </summary>
        public static byte[] FindByteIntoList(System.Collections.ArrayList list, byte value, int pos)
        {
            if (list == null)
            {
                throw new ArgumentNullException();
            }
            foreach (byte[] record in list)
            {
                if (record.Length > pos)
                {
                    if (record[pos] == value)
                    {
                        return record;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first array whose bytes from startPosition match all of value in order, or
        /// null; an array too short for the whole sequence does not match. An empty value never
        /// sets find, so it matches nothing.
        /// </summary>
        public static byte[] FindByteSequenceIntoList(System.Collections.ArrayList list, byte[] value, int startPosition)
        {
            if (list == null)
            {
                throw new ArgumentNullException();
            }
            bool find = false;
            foreach (byte[] record in list)
            {
                find = false;
                int index = 0;
                foreach (byte valueItem in value)
                {
                    if ((record.Length > (startPosition + index)) && record[startPosition + index] == valueItem)
                    {
                        find = true;
                    }
                    else
                    {
                        find = false;
                        break;
                    }
                    index++;
                }
                if (find)
                {
                    return record;
                }
            }
            return null;
        }

        /// <summary>
        /// Parses hex pairs into bytes and returns them as Base64, so "0A1B" gives {0x0A, 0x1B} and
        /// "Chs=". The text must have even length and hold only hex digits, or Substring or
        /// Convert.ToByte throws.
        /// </summary>
        public static string CompressString(string text)
        {
            byte[] bytes = new byte[text.Length / 2];
            int j = 0;
            for (int i = 0; i < text.Length; i += 2)
            {
                string h = "0x" + text.Substring(i, 2);
                bytes[j++] = Convert.ToByte(h, 16);
            }
            return (Convert.ToBase64String(bytes));
        }

        /// <summary>
        /// Inverse of CompressString: it decodes the Base64 and writes each byte as two upper-case
        /// hex digits, so "Chs=" gives "0A1B".
        /// </summary>
        public static string DecompressString(string text)
        {
            byte[] res = System.Convert.FromBase64String(text);
            string tmp = string.Empty;
            StringBuilder decodedByteString = new StringBuilder(res.Length * 2);

            foreach (byte b in res)
            {
                decodedByteString.AppendFormat("{0:x2}", b);
            }
            return (decodedByteString.ToString().ToUpper());
        }

        /// <summary>
        /// Efetua a junção de valores boolean em um byte.
        /// O primeiro bit é atribuido ao mais significativo
        /// e assim sucessivamente
        /// </summary>
        /// <param name="bit7">Bit 7, mais significativo</param>
        /// <param name="bit6">Bit 6</param>
        /// <param name="bit5">Bit 5</param>
        /// <param name="bit4">Bit 4</param>
        /// <param name="bit3">Bit 3</param>
        /// <param name="bit2">Bit 2</param>
        /// <param name="bit1">Bit 1</param>
        /// <param name="bit0">Bit 0, menos significativo</param>
        /// <returns></returns>
        public static byte SwitchBits(bool bit7, bool bit6, bool bit5, bool bit4,
                                      bool bit3, bool bit2, bool bit1, bool bit0)
        {
            // Each set flag adds its bit weight, so the sum stays within 0-255 and always parses
            // as a byte; for example, only bit7 and bit0 give 129.
            int returnValue = 0;
            returnValue += (bit7) ? 128 : 0;
            returnValue += (bit6) ? 64 : 0;
            returnValue += (bit5) ? 32 : 0;
            returnValue += (bit4) ? 16 : 0;
            returnValue += (bit3) ? 8 : 0;
            returnValue += (bit2) ? 4 : 0;
            returnValue += (bit1) ? 2 : 0;
            returnValue += (bit0) ? 1 : 0;
            return byte.Parse(returnValue.ToString());
        }

        /// <summary>
        /// Replaces each listed accented vowel or cedilla, in either case, with its plain letter
        /// and copies every other character unchanged, so "Ação" becomes "Acao".
        /// </summary>
        internal static string TirarAcentos(string texto)
        {
            string AuxTira = "";
            for (int j = 0; j < texto.Length; j++)
            {
                if (texto[j].ToString() == "ã")
                    AuxTira = AuxTira + "a";
                else if (texto[j].ToString() == "á")
                    AuxTira = AuxTira + "a";
                else if (texto[j].ToString() == "à")
                    AuxTira = AuxTira + "a";
                else if (texto[j].ToString() == "â")
                    AuxTira = AuxTira + "a";
                else if (texto[j].ToString() == "ä")
                    AuxTira = AuxTira + "a";
                else if (texto[j].ToString() == "é")
                    AuxTira = AuxTira + "e";
                else if (texto[j].ToString() == "è")
                    AuxTira = AuxTira + "e";
                else if (texto[j].ToString() == "ê")
                    AuxTira = AuxTira + "e";
                else if (texto[j].ToString() == "ë")
                    AuxTira = AuxTira + "e";
                else if (texto[j].ToString() == "í")
                    AuxTira = AuxTira + "i";
                else if (texto[j].ToString() == "ì")
                    AuxTira = AuxTira + "i";
                else if (texto[j].ToString() == "ï")
                    AuxTira = AuxTira + "i";
                else if (texto[j].ToString() == "õ")
                    AuxTira = AuxTira + "o";
                else if (texto[j].ToString() == "ó")
                    AuxTira = AuxTira + "o";
                else if (texto[j].ToString() == "ò")
                    AuxTira = AuxTira + "o";
                else if (texto[j].ToString() == "ö")
                    AuxTira = AuxTira + "o";
                else if (texto[j].ToString() == "ú")
                    AuxTira = AuxTira + "u";
                else if (texto[j].ToString() == "ù")
                    AuxTira = AuxTira + "u";
                else if (texto[j].ToString() == "ü")
                    AuxTira = AuxTira + "u";
                else if (texto[j].ToString() == "ç")
                    AuxTira = AuxTira + "c";
                else if (texto[j].ToString() == "Ã")
                    AuxTira = AuxTira + "A";
                else if (texto[j].ToString() == "Á")
                    AuxTira = AuxTira + "A";
                else if (texto[j].ToString() == "À")
                    AuxTira = AuxTira + "A";
                else if (texto[j].ToString() == "Â")
                    AuxTira = AuxTira + "A";
                else if (texto[j].ToString() == "Ä")
                    AuxTira = AuxTira + "A";
                else if (texto[j].ToString() == "É")
                    AuxTira = AuxTira + "E";
                else if (texto[j].ToString() == "È")
                    AuxTira = AuxTira + "E";
                else if (texto[j].ToString() == "Ê")
                    AuxTira = AuxTira + "E";
                else if (texto[j].ToString() == "Ë")
                    AuxTira = AuxTira + "E";
                else if (texto[j].ToString() == "Í")
                    AuxTira = AuxTira + "I";
                else if (texto[j].ToString() == "Ì")
                    AuxTira = AuxTira + "I";
                else if (texto[j].ToString() == "Ï")
                    AuxTira = AuxTira + "I";
                else if (texto[j].ToString() == "Õ")
                    AuxTira = AuxTira + "O";
                else if (texto[j].ToString() == "Ó")
                    AuxTira = AuxTira + "O";
                else if (texto[j].ToString() == "Ò")
                    AuxTira = AuxTira + "O";
                else if (texto[j].ToString() == "Ö")
                    AuxTira = AuxTira + "O";
                else if (texto[j].ToString() == "Ú")
                    AuxTira = AuxTira + "U";
                else if (texto[j].ToString() == "Ù")
                    AuxTira = AuxTira + "U";
                else if (texto[j].ToString() == "Ü")
                    AuxTira = AuxTira + "U";
                else if (texto[j].ToString() == "Ç")
                    AuxTira = AuxTira + "C";
                else
                    AuxTira = AuxTira + texto[j];
            }
            return AuxTira;
        }

        /// <summary>
        /// Uses the same hex-pair parsing as CompressString over the even indices 0, 2, 4 and so
        /// on; an odd length makes the last Substring throw.
        /// </summary>
        internal static string ConvertHexadecimalRepresentationToBase64(string hexaValue)
        {
            return Convert.ToBase64String(Enumerable.Range(0, hexaValue.Length).Where(x => x % 2 == 0).Select(x => Convert.ToByte(hexaValue.Substring(x, 2), 16)).ToArray());
        }

        internal static byte[] ConvertHexadecimalRepresentationToByteArray(string hexaValue)
        {
            return Enumerable.Range(0, hexaValue.Length).Where(x => x % 2 == 0).Select(x => Convert.ToByte(hexaValue.Substring(x, 2), 16)).ToArray();
        }

        /// <summary>
        /// Writes each byte as two upper-case hex digits, so {0x0A, 0xFF} gives "0AFF" and an empty
        /// array gives an empty string.
        /// </summary>
        internal static string ConvertMonitoringMessage(byte[] monitoring)
        {
            StringBuilder result = new StringBuilder(monitoring.Length * 2);
            foreach (byte b in monitoring)
            {
                result.AppendFormat("{0:x2}", b);
            }
            return result.ToString().ToUpper();
        }

        /// <summary>
        /// Encoding.ASCII turns any character above 0x7F into '?'.
        /// </summary>
        internal static byte[] StringToByteArray(string data)
        {
            return Encoding.ASCII.GetBytes(data);
        }

        internal static string ByteArrayToString(byte[] data)
        {
            return Encoding.ASCII.GetString(data, 0, data.Length);
        }

        /// <summary>
        /// Reverses the caller's array in place, which leaves it reversed after the call, then
        /// copies it into the low end of a zeroed buffer. On a little-endian machine, {0x01, 0x02}
        /// gives 258 and {0x05} gives 5. More than 2 bytes makes Array.Copy throw, and the 4- and
        /// 8-byte versions below work the same way.
        /// </summary>
        internal static short ByteArrayToInt16(byte[] data)
        {
            byte[] aux = new byte[2];
            Array.Reverse(data);
            Array.Copy(data, 0, aux, 0, data.Length);
            return BitConverter.ToInt16(aux, 0);
        }

        internal static int ByteArrayToInt32(byte[] data)
        {
            byte[] aux = new byte[4];
            Array.Reverse(data);
            Array.Copy(data, 0, aux, 0, data.Length);
            return BitConverter.ToInt32(aux, 0);
        }

        internal static long ByteArrayToInt64(byte[] data)
        {
            byte[] aux = new byte[8];
            Array.Reverse(data);
            Array.Copy(data, 0, aux, 0, data.Length);
            return BitConverter.ToInt64(aux, 0);
        }

        /// <summary>
        /// Uses machine byte order with no reversal, so on a little-endian machine the least
        /// significant byte comes first, the opposite order to what ByteArrayToInt32 reads.
        /// </summary>
        internal static byte[] Int32ToByteArray(int data)
        {
            return BitConverter.GetBytes(data);
        }

        /// <summary>
        /// True when the given bit (0 = least significant) is set; for example, BitMask(0x05, 2) is
        /// true.
        /// </summary>
        internal static bool BitMask(byte b, int bit)
        {
            return ((b & (1 << bit)) != 0);
        }

        /// <summary>
        /// The first BCD digit acts as a sign flag, with 1 meaning negative, and the remaining
        /// digits are parsed. So {0x10, 0x05} reads as "1005" and gives -5, and {0x00, 0x42} gives
        /// 42.
        /// </summary>
        internal static int BCDToInt32NegativeValues(byte[] data)
        {
            string retorno = BCDToData(data);
            int value = int.Parse(retorno.Substring(1));
            if (retorno.StartsWith("1"))
                value = value * -1;
            return value;
        }

        /// <summary>
        /// Keeps only characters that parse alone as an int, which are the digits, so "12-3a4"
        /// gives "1234". On null the loop throws and the catch returns value, which is null.
        /// </summary>
        internal static string OnlyNumbers_RemoveOthers(string value)
        {
            string test = "";
            try
            {
                int i = 0;
                for (i = 0; i < value.Length; i++)
                {
                    int tmp;
                    if (int.TryParse(value.Substring(i, 1), out tmp))
                        test += value.Substring(i, 1);
                }
            }
            catch (Exception)
            {
                test = value;
            }
            return test;
        }

        /// <summary>
        /// Sets bit pos, so SetBit(0x00, 3) is 0x08; UnsetBit below clears it with the inverted
        /// mask.
        /// </summary>
        internal static byte SetBit(byte b, int pos)
        {
            return (byte)(b | (1 << pos));
        }

        internal static byte UnsetBit(byte b, int pos)
        {
            return (byte)(b & ~(1 << pos));
        }

    }
}
