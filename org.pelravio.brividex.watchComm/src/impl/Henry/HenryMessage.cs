/*
 * Models one Henry packet as four string parts: index, command, error code and data.
 * ConstructMessage fills the parts by splitting a received char array on '+'. The get...Bytes
 * methods turn each part back into bytes: the header parts use the system default code page and
 * the data goes through Util.ConvertStringToBytesExtended. getStatusCommand reads the error part
 * to classify the reply.
 */
using System;

using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.Henry
{
    public class HenryMessage
    {
        private const char HEADER_SEP_1 = '+';

        // Propriedades do pacote Henry
        public string Idx { get; set; }
        public string Cmd { get; set; }
        public string Error { get; set; }
        public string Data { get; set; }

        public byte[] getIdxBytes() 
        {
            return System.Text.Encoding.Default.GetBytes(Idx);
        }

        public byte[] getCmdBytes() 
        {
            return System.Text.Encoding.Default.GetBytes(Cmd);
        }

        public byte[] getErrorBytes() 
        {
            return System.Text.Encoding.Default.GetBytes(Error);
        }

        public byte[] getDataBytes() 
        {
            return Util.ConvertStringToBytesExtended(Data);
        }

        /// <summary>
        /// Null or empty error text maps straight to UNKNOWN_ERROR; any other text is classified by
        /// HenryStatusCommandTypeHelper.GetGenericType.
        /// </summary>
        public HenryStatusCommandType getStatusCommand() 
        {
            if (string.IsNullOrEmpty(Error))
            {
                return HenryStatusCommandType.UNKNOWN_ERROR;
            }
            return HenryStatusCommandTypeHelper.GetGenericType(Error);
        }

        public HenryMessage(string idx, string cmd, string error, string data)
        {
            Idx = idx;
            Cmd = cmd;
            Error = error;
            Data = data;
        }

        // Constroi a mensagem atraves do array de bytes passado
        // Utilizado principalmente para as respostas
        public void ConstructMessage(char[] msg)
        {
            String idx = "";
            String cmd = "";
            String error = "";
            String data = "";

            // One cursor is shared by all the loops below. Each loop stops at the next '+' or at
            // the end of the array, so missing separators just leave the later parts empty.
            int i = 0;

            while (i < msg.Length && msg[i] != HEADER_SEP_1)
            {
                idx += msg[i];
                i++;
            }

            Idx = idx;

            i++;

            while (i < msg.Length && msg[i] != HEADER_SEP_1)
            {
                cmd += msg[i];
                i++;
            }

            Cmd = cmd;

            i++;

            while (i < msg.Length && msg[i] != HEADER_SEP_1)
            {
                error += msg[i];
                i++;
            }

            Error = error;

            while (i < msg.Length && msg[i] != HEADER_SEP_1)
                i++;

            // Steps past the third separator. Example: "01+RR+00+A+B" gives Idx "01", Cmd "RR",
            // Error "00" and Data "A+B", because data runs to the end and may itself contain '+'.
            i++;

            // When nothing follows the third separator, Data keeps whatever value it had before
            // this call.
            if (i < msg.Length)
            {
                while (i < msg.Length)
                {
                    data += msg[i];
                    i++;
                }

                Data = data;
            }
        }
    }
}
