using System;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    /// <summary>
    /// Requista que o Relógio troque o selo de acesso à parte fixa
    /// da memória do REP. Mudar o selo de acesso é a primeira fase de 
    /// três necessárias para se excluir do relógio o arquivo de configurações 
    /// (AFD)
    /// 
    /// OBS: Este comando necessita de um selo (password) original para ser
    /// execplicitamente para o Mid. Grande.
    /// </summary>
    internal class PrintPointExchangeSealREP : AbstractMessage
    {
        /// <summary>
        /// Tamanho da mensagem em bytes
        /// </summary>
        public const int MESSAGE_SIZE = 3;

        private string _password;

        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        public PrintPointExchangeSealREP()
            : base(MessageType.Activation)
        {
        }

        override public byte[] GetData()
        {
            //Array onde serao colocados os bytes da mensagem
            byte[] retorno = new byte[this.GetSize()];
            //Novo Selo (password)
            byte[] newPassword;
            // The "99" prefix plus six password digits gives 8 digits, which is 4 BCD bytes. Only
            // the lower 3 bytes are sent, so the prefix never reaches the device.
            string sentProtocol = "99";


            //Pega o novo password e converte-o para bytes
            newPassword = Util.Int64ToBCD(Int64.Parse(sentProtocol + _password.PadLeft(6, char.Parse("0")).Substring(0, 6)));

            // Sent most significant first. Example: password "123456" gives 0x12, 0x34, 0x56.
            retorno[0] = newPassword[2];
            retorno[1] = newPassword[1];
            retorno[2] = newPassword[0];

            //retorna o array de bytes com a mensagem formatada
            //para envio ao relógio
            return retorno;
        }

        override public int GetSize()
        {
            return PrintPointExchangeSealREP.MESSAGE_SIZE;
        }
    }
}
