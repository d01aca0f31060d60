/*
 * Serializes a periodic work schedule from the business layer into a fixed-size byte message. The
 * size is fixed in the constructor, and GetData fills in the BCD id, the schedule type, a
 * tolerance byte, the start date and two bytes per shift.
 */
using System;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using org.pelravio.brividex.watchComm.business;

namespace org.pelravio.brividex.watchComm.impl {
  [Guid("163EA365-4F05-42b6-A25B-7116C13D8673")]
  [ClassInterface(ClassInterfaceType.AutoDual)]
  class PeriodicJourneyWorking : org.pelravio.brividex.watchComm.api.AbstractJourneyWorking {


    /// <summary>
    /// LenghtMessage is set once as 7 + 2 × shift count, e.g. 3 shifts give 13 bytes. Shifts added
    /// afterwards are not counted, so Turno must be complete before construction.
    /// </summary>
    public PeriodicJourneyWorking(JourneyWorking Work) {
      this.working = Work;
      // Tamanho mensagem =
      // Código da jornada (2) + Tipo Jornada de Trabalho (1) +
      // Período tolerância (1) + Data início (3) +
      // Número de turnos da jornada de trabalho (quantidade atual)*(2)
      this.LenghtMessage = (7 + 2 * ((business.PeriodicJourneyWorking)this.working).Turno.Count);
    }

    public override int GetSize() {
      return this.LenghtMessage;
    }
    public override byte[] GetData() {
      byte PeriodoTolerancia = Convert.ToByte(((business.PeriodicJourneyWorking)this.working).Turno.Count);

      // The tolerance byte is taken from the shift count, so GetData throws unless there are 2 to
      // 60 shifts.
      if (PeriodoTolerancia < 2 || PeriodoTolerancia > 60) throw new Exception("período inválido");

      byte[] messageBytes = new byte[this.LenghtMessage];
      byte[] aux = Util.Int64ToBCD(((business.PeriodicJourneyWorking)this.working).Id);
      Array.Reverse(aux);
      // The reversed BCD bytes are right-aligned to end before index 2, so a one-byte result
      // leaves byte 0 zero.
      Array.Copy(aux, 0, messageBytes, 2 - aux.Length, aux.Length);

      //TIPO JORNADA DE TRABALHO
      messageBytes[2] = Convert.ToByte(this.Working.TypeWorking);

      //PERIODO DE TOLERANCIA
      messageBytes[3] = Util.Int64ToBCD(PeriodoTolerancia)[0];

      // DATA INICIO
      Int64 dataInicio = Convert.ToInt64(((business.PeriodicJourneyWorking)this.working).DataInicio.ToString("ddMMyy"));
      aux = Util.Int64ToBCD(dataInicio);
      Array.Reverse(aux);
      Array.Copy(aux, 0, messageBytes, 7 - aux.Length, aux.Length);

      //CONFIGURAÇÃO DE TURNOS
      byte length = 9;
      // Shift slots start at bytes 7–8 and move forward 2 bytes per shift, ending before the
      // running index.
      foreach (Int16 turno in ((business.PeriodicJourneyWorking)this.working).Turno) {
        aux = Util.Int64ToBCD(turno);
        Array.Reverse(aux);
        Array.Copy(aux, 0, messageBytes, length - aux.Length, aux.Length);
        length = (Byte)(length + 2);
      }

      return messageBytes;
    }
  }
}
