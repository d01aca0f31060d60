using System;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.micropointip
{
    /// <summary>
    /// Protocolo de configurar o cabeçalho da carga de os Cartões
    /// </summary>
    class MicroPointIpCredentialListHeaderMessage : AbstractMessage
    {
        public MicroPointIpCredentialListHeader CredentialListHeader { get; set; }

        public override byte[] GetData()
        {
            #region Preenchimento da String da Mensagem

            string dataString = "";

            // Field order is operation mode, five flags in the same order as the credential bit
            // layout, reader, password reader, grant type, then two 2-character lengths.
            dataString += ((int)this.CredentialListHeader.OperationMode).ToString("0");     // 1 byte
            dataString += this.CredentialListHeader.HasCopyNumber ? "1" : "0";      // 1 byte
            dataString += this.CredentialListHeader.HasMessage ? "1" : "0";         // 1 byte
            dataString += this.CredentialListHeader.HasPassword ? "1" : "0";        // 1 byte          
            dataString += this.CredentialListHeader.HasShiftTableJourneyWorking ? "1" : "0";        // 1 byte
            dataString += this.CredentialListHeader.HasInquiryField ? "1" : "0";    // 1 byte

            dataString += ((int)this.CredentialListHeader.CardReaderApplies).ToString("0"); // 1 bytes
            
            //Este campo só será definido quando HasPassword verdadeiro, Quando não possuir senha deve ser repedido 1 vez o caractere de bloqueio "?" (Per. 674)
            if (this.CredentialListHeader.HasPassword)     
            {
                // When the header has no password, the password-reader field is filled with a
                // single "?".
                dataString += ((int)this.CredentialListHeader.CardReaderPasswordApplies).ToString("0"); // 1 bytes
            }
            else
            {
                dataString += "?";
            }
            
            //Campo só será definido quando operationMode True. Quando existir apenas lista de proibição, 
            //explodir conteúdo de gratuidade, gratuidade verificando jornada/escala aplicando nos cartões que entram na lista da mensagem.
            if (this.CredentialListHeader.OperationMode == EOperationMode.WhiteList)     
            {
                // In WhiteList mode the grant type does not apply and is sent as "?".
                dataString += "?";
            }
            else
            {
                dataString += ((int)this.CredentialListHeader.BlackListBothGrantType).ToString("0");    // 1 bytes    
            }

            //Campo só será definido quando: Operation Mode (EOperationMode) for igual a Black List ou igual a Both e ao mesmo tempo, 
            //Black List / Both Grant Type (EGrantType) for igual a Granted Check Journey Working ou igual a Check Shift Table 
            if (this.CredentialListHeader.OperationMode == EOperationMode.BlackList || this.CredentialListHeader.OperationMode == EOperationMode.Both)     
            {
                if (this.CredentialListHeader.BlackListBothGrantType == EGrantType.GrantedCheckJourneyWorking || this.CredentialListHeader.BlackListBothGrantType == EGrantType.GrantedCheckShiftTable)
                {
                    // This slot is filled with the shift table / journey working ID.
                    dataString += this.CredentialListHeader.ShiftTableJourneyWorkingId.ToString("00");    // 2 bytes     
                }
                else
                {
                    dataString += "??"; //Deve ser enviado os "?" para preencher o total de 2 bytes.
                }
            }
            else
            {
                dataString += "??"; //Deve ser enviado os "?" para preencher o total de 2 bytes.
            }

            //Length of the Inquiry Field (1 até 20)
            //Quando campo Has Inquiry Field (Per. 683) for = 0, 
            //preencher todos os caracteres desse campo (Per.  684) com um único caractere de bloqueio 
            if (this.CredentialListHeader.HasInquiryField)
            {
                // ToString("00") keeps this field at two characters for lengths 1 to 20, so 5
                // becomes "05".
                dataString += this.CredentialListHeader.InquiryFieldLength.ToString("00");     // 2 bytes
            }
            else
            {
                dataString += "??"; //Deve ser enviado os "?" para preencher o total de 2 bytes.
            }
            
            
            #endregion
            return Util.StringToByteArray(dataString);
        }
    }
}
