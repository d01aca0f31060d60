/*
 * Encodes one card credential for loading into the MicroPoint IP device. Two flag bytes come
 * first, each built as JUMP plus bit values, followed by the validity period, the zero-padded
 * credential number and up to five optional fields. The CredentialListHeader flags decide whether
 * an optional field's slot is present at all. The Credential's own flags decide whether that slot
 * holds data or '?' placeholders of the same width, so every credential under one header has the
 * same layout.
 */
using System;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.micropointip
{
    /// <summary>
    /// Protocolo de carga dos Cartões
    /// </summary>
    class MicroPointIpCredentialMessage : AbstractMessage
    {
        private const byte POW_2_0 = 1;   //2^0
        private const byte POW_2_1 = 2;   //2^1
        private const byte POW_2_2 = 4;   //2^2
        private const byte POW_2_3 = 8;   //2^3
        private const byte POW_2_4 = 16;   //2^4
        private const byte POW_2_5 = 32;   //2^5
        private const byte POW_2_6 = 64;   //2^6
        
        /// <summary>
        /// Offset added to every binary-coded byte here: both flag bytes, the period days and
        /// months, and the message code.
        /// </summary>
        private const byte JUMP = 64; //Número que é adicionado nos bytes que seguem a especificação do relógio.

        public MicroPointIpCredentialListHeader CredentialListHeader { get; set; }
        public MicroPointIpCredential Credential { get; set; }
        public int NumberDigit { get; set; }

        public override byte[] GetData()
        {
            #region Preenchimento da String da Mensagem

            string dataString = "";            
            byte operationModeCommandByte = JUMP;
            byte actionParamsByte = JUMP;

            //operationModeCommand sempre será escolhido através dos componentes que estão presentes.
            
            operationModeCommandByte = JUMP;
            
            // Bits 4 down to 0 mark copy number, message, password, shift table and inquiry field.
            // With only copy number and password set, the byte is 64 + 16 + 4 = 84; with all five
            // set it is 95. The bits follow the Credential, not the header, so a field can be
            // flagged here and still be left out below when the header lacks it.
            if (this.Credential.HasCopyNumber) { operationModeCommandByte += POW_2_4; }
            if (this.Credential.HasMessage) { operationModeCommandByte += POW_2_3; }
            if (this.Credential.HasPassword) { operationModeCommandByte += POW_2_2; }
            if (this.Credential.HasShiftTableJourneyWorking) { operationModeCommandByte += POW_2_1; }
            if (this.Credential.HasInquiryField) { operationModeCommandByte += POW_2_0; }

            dataString += Util.ByteArrayToString(new byte[] { operationModeCommandByte });

            // Bit 1 means a validity period follows and bit 0 means access is granted outside it,
            // so this byte ranges from 64 to 67.
            if (this.Credential.UsesValidPeriod) { actionParamsByte += POW_2_1; }
            if (this.Credential.OutOfPeriodBehavior == ECredentialOutOfPeriodBehavior.Grant) { actionParamsByte += POW_2_0; }

            dataString += Util.ByteArrayToString(new byte[] { actionParamsByte });

            if (this.Credential.UsesValidPeriod)
            {
                // Day and month are offset by JUMP, so the 15th of month 3 is sent as bytes 79 and
                // 67.
                dataString += Util.ByteArrayToString(new byte[] { (byte)(this.Credential.StartDayPeriod + JUMP) });      // 1 byte - Dia Inicial validade
                dataString += Util.ByteArrayToString(new byte[] { (byte)(this.Credential.StartMonthPeriod + JUMP) });      // 1 byte - Mês inicial validade
                dataString += Util.ByteArrayToString(new byte[] { (byte)(this.Credential.EndDayPeriod + JUMP) });      // 1 byte - Dia Final validade
                dataString += Util.ByteArrayToString(new byte[] { (byte)(this.Credential.EndMonthPeriod + JUMP) });      // 1 byte - Mês Final validade
            }
            else
            {
                // Without a period, the same four positions are filled with '?'.
                dataString += "????"; // 4 bytes
            }

            // Zero-padded to NumberDigit, so 123 with 6 digits becomes "000123". A longer number
            // is not truncated.
            dataString += this.Credential.CredentialNumber.ToString().PadLeft(this.NumberDigit, '0');   // 1 a 15 bytes
           
            if (CredentialListHeader.HasCopyNumber) 
            {
                if (this.Credential.HasCopyNumber)
                {
                    dataString += this.Credential.CopyNumber.ToString("0");      // 1 byte
                }
                else
                {
                    dataString += "?";              // 1 byte
                }
            }
            if (CredentialListHeader.HasMessage) 
            {
                if (this.Credential.HasMessage)
                {
                    dataString += Util.ByteArrayToString(new byte[] { (byte)(Credential.MessageCode + JUMP) });      // 1 byte
                }
                else
                {
                    dataString += "?";              // 1 byte
                }
            }
            if (CredentialListHeader.HasPassword) 
            {
                if (this.Credential.HasPassword)
                {
                    // Appended without padding, so the four-byte width depends on Password already
                    // having four characters.
                    dataString += this.Credential.Password;      // 4 bytes
                }
                else
                {
                    dataString += "????";              // 4 bytes
                }
            }
            if (CredentialListHeader.HasShiftTableJourneyWorking) 
            {
                if (this.Credential.HasShiftTableJourneyWorking)
                {
                    // One digit gives the kind, then a two-digit id follows, so id 7 becomes "07".
                    dataString += ((int)this.Credential.ShiftTableOrJourneyWorking).ToString("0");  // 1 byte - Pode ser 1 = funcionario ou 2= escala
                    dataString += this.Credential.ShiftTableJourneyWorkingId.ToString("00");        // 2 bytes - Tabela de Horário ou Jornada de Trabalho (escala ou funcionario)
                }
                else
                {
                    dataString += "???";              // 3 bytes
                }
            }
            if (CredentialListHeader.HasInquiryField) 
            {
                if (this.Credential.HasInquiryField)
                {
                    // Right-aligned with spaces to InquiryFieldLength. The other branch writes
                    // that many '?' characters instead, for example "???" for a length of 3.
                    dataString += this.Credential.InquiryField.PadLeft(CredentialListHeader.InquiryFieldLength);       // 1 a 20 bytes
                }
                else
                {
                    dataString += String.Empty.PadLeft(CredentialListHeader.InquiryFieldLength, '?'); // 1 a 20 bytes
                }
            }

            #endregion
            return Util.StringToByteArray(dataString);
        }
    }
}
