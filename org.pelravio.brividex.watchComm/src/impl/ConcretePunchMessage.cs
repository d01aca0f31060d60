using System;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl
{
    /// <summary>
    /// os campos são: numero do cartão : 8 bytes (16 digitos)
    /// dia               : 1 bytem
    /// mes               : 1 byte
    /// ano               : 1 byte
    /// hora              : 1 byte
    /// minuto            : 1 byte
    /// evento            : 1 byte
    /// </summary>
    public class ConcretePunchMessage : AbstractPunchMessage
    {
        /// <summary>
        /// The layout is card (8) + day, month, year, hour, minute, event (6), which makes 14
        /// bytes.
        /// </summary>
        public const uint GENERIC_PUNCH_MESSAGE_SIZE = 14;
        /// <summary>
        /// O construtor padrão assume que o message vai ser montado
        /// para envio.
        /// </summary>
        public ConcretePunchMessage()
            : base() { }

        /// <summary>
        /// Constrói um objeto ConcretePunchMessage a partir de um
        /// array de bytes
        /// </summary>
        /// <param name="data">informações que irão preencher o ConcretePunchMessage</param>
        public ConcretePunchMessage(byte[] data)
            : base()
        {
            if (data == null || data.Length != 14)
            {
                throw new InvalidOperationException("Invalid or null message");
            }
            byte[] card = new byte[8];
            byte[] day = new byte[1];
            byte[] month = new byte[1];
            byte[] year = new byte[1];
            byte[] hour = new byte[1];
            byte[] minutes = new byte[1];
            byte[] watchEvent = new byte[1];

            //recupera informações do cartão de acordo com o layout 
            //da mensagem enviada pelo relógio
            Array.Copy(data, card, 8);
            // The date arrives in day, month, year order at bytes 8, 9 and 10.
            day[0] = data[8];
            month[0] = data[9];
            year[0] = data[10];
            hour[0] = data[11];
            minutes[0] = data[12];
            watchEvent[0] = data[13];

            //informações do número do cartão são disponibilzadas
            //com o layout invertido (é necessário revertê-las)
            Array.Reverse(card);

            //Seta os dados da marcação
            this.IsValid = true;

            //Backups the message
            this.DataArea = data;

            //tenta converter campos do array de bytes para númericos
            try
            {
                // Each field is parsed independently, so a bad field marks the record invalid
                // without discarding the fields that parsed correctly.
                this.ID = Util.BCDtoInt64(card);
            }
            catch
            {
                this.IsValid = false;
            }
            try
            {
                // A bad date is replaced by DateTime(1, 1, 1) so that Date always holds a value.
                this.Date = new DateTime((int)Util.BCDtoInt32(year) + 2000,
                                    (int)Util.BCDtoInt32(month),
                                    (int)Util.BCDtoInt32(day),
                                    (int)Util.BCDtoInt32(hour),
                                    (int)Util.BCDtoInt32(minutes),
                                    00);
            }
            catch
            {
                this.Date = new DateTime(1, 1, 1);
                this.IsValid = false;
            }
            try
            {
                this.WatchEvent = (byte)Util.BCDtoInt32(watchEvent);
            }
            catch
            {
                this.IsValid = false;
            }
        }

        public override byte[] GetData()
        {
            return null;
        }
    }
}
