using System.Collections.Generic;

namespace BrimeNo.Framework.Comunicacao
{
    /// <summary>
    /// Barcode card format message with three digit tables; _tamanhoMsg is 57, so the three digit
    /// arrays must together hold 45 bytes, since the other fields take 12.
    /// </summary>
    public class MsgTCPFormatoBarras20 : MsgTcpAplicacaoBase
    {
        public MsgTCPFormatoBarras20()
        {
            _grp = 10;
            _cmd = 12;
            _tamanhoMsg = 57;
        }

        /// <summary>
        /// Ignorar leitura do código de barras conforme o formato.
        /// </summary>
        public byte IgnorarFormato { get; set; }

        /// <summary>
        /// Dígitos da Tabela 1 em formato decimal *ASCII.
        /// </summary>
        public byte[] digitosTabela1 { get; set; }

        /// <summary>
        /// Número de dígitos da Tabela 1.
        /// </summary>
        public byte QtdDigitosTabela1 { get; set; }

        /// <summary>
        /// Tipo do cartão da Tabela 1. 0 = Cartão de Ponto, 1= Cartão de Consultas.
        /// </summary>
        public byte TipoCartaoTabela1 { get; set; }

        /// <summary>
        /// Dígitos da Tabela 2 em formato decimal *ASCII.
        /// </summary>
        public byte[] digitosTabela2 { get; set; }

        /// <summary>
        /// Número de dígitos da Tabela 2.
        /// </summary>
        public byte QtdDigitosTabela2 { get; set; }

        /// <summary>
        /// Tipo do cartão da Tabela 2. 0 = Cartão de Ponto, 1= Cartão de Consultas.
        /// </summary>
        public byte TipoCartaoTabela2 { get; set; }

        /// <summary>
        /// Dígitos da Tabela 3 em formato decimal *ASCII.
        /// </summary>
        public byte[] digitosTabela3 { get; set; }

        /// <summary>
        /// Número de dígitos da Tabela 3.
        /// </summary>
        public byte QtdDigitosTabela3 { get; set; }

        /// <summary>
        /// Tipo do cartão da Tabela 3.  0 = Cartão de Ponto, 1= Cartão de Consultas.
        /// </summary>
        public byte TipoCartaoTabela3 { get; set; }

        /// <summary>
        /// Wire order is group, command, ignore flag, then count, digits and card type for each
        /// table; the digit arrays must be set before enumerating, as null fails in foreach.
        /// </summary>
        public override System.Collections.IEnumerator GetEnumerator()
        {
            yield return _grp;
            yield return _cmd;
            yield return IgnorarFormato;
            // The count byte is sent as given and is not checked against the length of
            // digitosTabela1.
            yield return QtdDigitosTabela1;
            foreach (byte b in digitosTabela1)
                yield return b;
            yield return TipoCartaoTabela1;
            yield return QtdDigitosTabela2;
            foreach (byte b in digitosTabela2)
                yield return b;
            yield return TipoCartaoTabela2;
            yield return QtdDigitosTabela3;
            foreach (byte b in digitosTabela3)
                yield return b;
            yield return TipoCartaoTabela3;

        }
    }
}
