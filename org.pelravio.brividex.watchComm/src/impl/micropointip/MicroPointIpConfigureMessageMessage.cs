/*
 * Serializes a code and a description as text. The code takes two digits and the description is
 * left-padded with spaces to twenty characters, with longer ones kept whole; for example, 5 and
 * "Hi" give "05", eighteen spaces, then "Hi".
 */
using System;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;

namespace org.pelravio.brividex.watchComm.impl.micropointip
{
    class MicroPointIpConfigureMessageMessage : AbstractMessage
    {
        public Byte MessageCode { get; set; }
        public String Description { get; set; }

        public override byte[] GetData()
        {
            String number = "";
            number += MessageCode.ToString("00");
            number += Description.PadLeft(20);
            return Util.StringToByteArray(number);
        }
    }
}
