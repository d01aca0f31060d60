/*
 * Parses a credential-list inquiry response into PrintPointCredential objects. The payload is one
 * BCD count byte followed by that many fixed 17-byte records, all read with a single running
 * cursor. The count alone therefore decides how much of data is consumed. Sending this message is
 * not supported.
 */
using System.Collections.Generic;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;

namespace org.pelravio.brividex.watchComm.impl.RepC
{
    class RepCInquiryCredentialListResponse : AbstractMessage
    {
        private List<PrintPointCredential> _credentials;

        public List<PrintPointCredential> Credentials
        {
            get { return _credentials; }
            set { _credentials = value; }
        }

        internal RepCInquiryCredentialListResponse(byte[] data)
        {
            int quantity = 0;
            int posicao = 0;
            _credentials = new List<PrintPointCredential>();

            byte[] buffer;
            //Quantidade de dados
            quantity = int.Parse(Util.BCDtoInt32(new byte[] { data[posicao++] }).ToString());

            for (int i = 0; i < quantity; i++)
            {
                PrintPointCredential credential = new PrintPointCredential();
                // CPF
                buffer = new byte[6];
                // The six CPF bytes are stored reversed before decoding, and the digits are then
                // left-padded with zeros to twelve characters.
                buffer[5] = data[posicao++];
                buffer[4] = data[posicao++];
                buffer[3] = data[posicao++];
                buffer[2] = data[posicao++];
                buffer[1] = data[posicao++];
                buffer[0] = data[posicao++];
                credential.Cpf = Util.BCDtoInt64(buffer).ToString().PadLeft(12, char.Parse("0"));

                //Version Via
                buffer = new byte[1];
                buffer[0] = data[posicao++];
                // One BCD byte gives the via version.
                credential.Via_version = short.Parse(Util.BCDtoInt64(buffer).ToString());

                //Credential
                buffer = new byte[10];
                // The ten credential bytes are reversed in the same way as the CPF before being
                // split into halves.
                buffer[9] = data[posicao++];
                buffer[8] = data[posicao++];
                buffer[7] = data[posicao++];
                buffer[6] = data[posicao++];
                buffer[5] = data[posicao++];
                buffer[4] = data[posicao++];
                buffer[3] = data[posicao++];
                buffer[2] = data[posicao++];
                buffer[1] = data[posicao++];
                buffer[0] = data[posicao++];
                // Twenty BCD digits can exceed Int64 range, so the field is converted as two
                // ten-digit halves, the high half (buffer[5..9]) first.
                credential.Credential = Util.BCDtoInt64(new byte[] { buffer[5], buffer[6], buffer[7], buffer[8], buffer[9] }).ToString().PadLeft(10, char.Parse("0"))
                    + Util.BCDtoInt64(new byte[] { buffer[0], buffer[1], buffer[2], buffer[3], buffer[4] }).ToString().PadLeft(10, char.Parse("0"));

                // Each half is padded to ten digits before joining, so leading zeros in the low
                // half survive and Credential is always twenty characters.
                _credentials.Add(credential);
            }
        }

        public override System.Byte[] GetData()
        {
            throw new System.NotSupportedException();
        }

        public override int GetSize()
        {
            throw new System.NotSupportedException();
        }
    }
}
