/*
 * Builds the group 10, command 2 message that carries a date and time. Once the six byte
 * properties are set, enumeration yields the group and command bytes followed by day, month, year,
 * hour, minute and second, each packed as two decimal digits in one byte.
 */
using System.Collections;
using System.Globalization;

namespace BrimeNo.Framework.Comunicacao
{
    public class MsgTcpAplicacaoRelogioRepPlus : MsgTcpAplicacaoBase
    {

        #region membros privados
        private byte _dia;
        private byte _mes;
        private byte _ano;
        private byte _hora;
        private byte _minuto;
        private byte _segundo;
        #endregion
       
        #region Constructors

        public MsgTcpAplicacaoRelogioRepPlus()
        {
            _grp = GRP;
            _cmd = CMD;
            // Two header bytes plus the six date and time bytes.
            _tamanhoMsg = 8;
        }

        #endregion

        #region Implementação de Membros Abstratos

        // Resumo:
        //     Retorna um enumerador que irá iterar através da coleção.
        //
        // Retorna:
        //     Um System.Collections.IEnumerator para a coleção.
        public override IEnumerator GetEnumerator()
        {
            yield return _grp;
            yield return _cmd;
            // Each value is written as decimal text and that text is read back as hexadecimal, so
            // the two decimal digits land in the two halves of the byte: Dia 25 gives "25", parsed
            // as 0x25, which is 37. Values must stay between 0 and 99, because 100 gives "100",
            // which is 0x100 and makes byte.Parse throw OverflowException.
            string serv = _dia.ToString();
            yield return byte.Parse(serv, NumberStyles.HexNumber);
            serv = _mes.ToString();
            yield return byte.Parse(serv, NumberStyles.HexNumber);
            serv = _ano.ToString();
            yield return byte.Parse(serv, NumberStyles.HexNumber);
            serv = _hora.ToString();
            yield return byte.Parse(serv, NumberStyles.HexNumber);
            serv = _minuto.ToString();
            yield return byte.Parse(serv, NumberStyles.HexNumber);
            serv = _segundo.ToString();
            yield return byte.Parse(serv, NumberStyles.HexNumber);
        }

        #endregion

        #region Constantes privadas
        // ------- Constantes -------
        private const byte GRP = 10; //MSGT_PACOTE_GRP_PARAM_RELOGIO  10;
        private const byte CMD = 2; //MSGT_PACOTE_CMD_ENVIAR_RELOGIO  2

        #endregion

        #region Propriedades

        public byte Dia
        {
            get { return _dia; }
            set { _dia = value; }
        }
        public byte Mes
        {
            get { return _mes; }
            set { _mes = value; }
        }
        /// <summary>
        /// Like the other fields, Ano goes out as two digits, so it is kept within 0 to 99.
        /// </summary>
        public byte Ano
        {
            get { return _ano; }
            set { _ano = value; }
        }
        public byte Hora
        {
            get { return _hora; }
            set { _hora = value; }
        }
        public byte Minuto
        {
            get { return _minuto; }
            set { _minuto = value; }
        }
        public byte Segundo
        {
            get { return _segundo; }
            set { _segundo = value; }
        }
        #endregion

    }
}
