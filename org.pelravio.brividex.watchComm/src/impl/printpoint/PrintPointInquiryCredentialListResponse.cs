/*
 * Parses a PrintPoint credential-list reply into PrintPointCredential objects. The reply is only
 * received, so GetData and GetSize throw. The first byte is a BCD count, followed by 17 bytes per
 * credential: 6 for the PIS, 1 for the version and 10 for the credential number. Each multi-byte
 * field is reversed into paramByte before BCD decoding. A count of zero gives an empty list, and
 * data shorter than 1 + 17 × count throws IndexOutOfRangeException.
 */
using System;
using System.Collections.Generic;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    class PrintPointInquiryCredentialListResponse : AbstractMessage
    {
        private List<PrintPointCredential> _credentials;
        public List<PrintPointCredential> Credentials
        {
            get
            {
                return _credentials;
            }
            set
            {
                _credentials = value;
            }
        }

        internal PrintPointInquiryCredentialListResponse(Byte[] data)
        {
            byte[] paramByte;

            int qtdeCredentials = 0;
            int credentialIndex = 0;
            int currentIndex = 0;

            _credentials = new List<PrintPointCredential>();

            qtdeCredentials = int.Parse(Util.BCDtoInt32(new byte[] { data[currentIndex++] }).ToString());

            for (; credentialIndex < qtdeCredentials; credentialIndex++)
            {
                PrintPointCredential pc = new PrintPointCredential();

                paramByte = new Byte[6];
                paramByte[5] = data[currentIndex++];
                paramByte[4] = data[currentIndex++];
                paramByte[3] = data[currentIndex++];
                paramByte[2] = data[currentIndex++];
                paramByte[1] = data[currentIndex++];
                paramByte[0] = data[currentIndex++];
                // Left-padding with zeros to 12 digits restores any leading zeros of the PIS that
                // were lost in the number.
                pc.Pis = Util.BCDtoInt64(paramByte).ToString().PadLeft(12, Char.Parse("0"));

                paramByte = new Byte[1];
                paramByte[0] = data[currentIndex++];
                pc.Via_version = short.Parse(Util.BCDtoInt64(paramByte).ToString());

                paramByte = new Byte[10];
                paramByte[9] = data[currentIndex++];
                paramByte[8] = data[currentIndex++];
                paramByte[7] = data[currentIndex++];
                paramByte[6] = data[currentIndex++];
                paramByte[5] = data[currentIndex++];
                paramByte[4] = data[currentIndex++];
                paramByte[3] = data[currentIndex++];
                paramByte[2] = data[currentIndex++];
                paramByte[1] = data[currentIndex++];
                paramByte[0] = data[currentIndex++];
                byte[] lowPart = new byte[5];
                byte[] highPart = new byte[5];
                Array.Copy(paramByte, 0, lowPart, 0, 5);
                Array.Copy(paramByte, 5, highPart, 0, 5);
                // The first five credential bytes on the wire end up in highPart and the last five
                // in lowPart. The low half is padded to 10 digits before the join, so high 12 and
                // low 345 give 00000000120000000345 after padding to 20.
                pc.Credential = (Util.BCDtoInt64(highPart).ToString() + Util.BCDtoInt64(lowPart).ToString().PadLeft(10, Char.Parse("0"))).PadLeft(20, Char.Parse("0"));

                _credentials.Add(pc);
            }
        }

        public override byte[] GetData()
        {
            throw new NotSupportedException();
        }

        public override int GetSize()
        {
            throw new NotSupportedException();
        }
    }
}
