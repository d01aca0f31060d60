/*
 * Builds an ASCII payload from the table Id as at least two digits, followed by each shift's
 * four-character Inicio and Fim, so Id 3 with 0800-1200 gives "0308001200". Any Inicio or Fim of
 * another length throws ArgumentException.
 */
using System;

using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;

namespace org.pelravio.brividex.watchComm.impl.micropointip
{
    class MicroPointIpUpdateShiftTableMessage : AbstractMessage
    {
        public ShiftTableCollection ShiftsTable { get; set; }

        public override byte[] GetData()
        {
            String dados = "";

            dados += ShiftsTable.Id.ToString("00");
            foreach (ShiftTable i in ShiftsTable)
            {
                if(i.Inicio.Length != 4 || i.Fim.Length !=  4)
                    throw new ArgumentException("Invalid element in shiftTableCollection.");
                dados += i.Inicio;
                dados += i.Fim;
            }
            
            return Util.StringToByteArray(dados);
        }
    }
}
