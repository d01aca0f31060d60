/*
 * Builds the daylight saving time configuration message: a start date and an end date packed into
 * a ten-byte array and sent after the group and command bytes. The dated constructor fills the
 * array at the POS_ offsets, while the parameterless one leaves all ten bytes zero. GetEnumerator
 * converts each stored byte to packed decimal digits as it writes it out. The password, mask and
 * card-type properties are only held here; this class never serializes them.
 */
using System;
using System.Collections;
using System.Globalization;

namespace BrimeNo.Framework.Comunicacao.MsgTcpRep
{
    public class MsgTCPAplicacaoConfigHorarioVeraoREP : MsgTcpAplicacaoBase
    {
        private const byte GRP = 0x0A;
        private const byte CMD = 0x01;
        /// <summary>
        /// Offsets into Hor_Verao: day, month, year, hour and minute for the start, then the same
        /// five for the end.
        /// </summary>
        public const byte POS_DIA_INI = 0x00;
        public const byte POS_MES_INI = 0x01;
        public const byte POS_ANO_INI = 0x02;
        public const byte POS_HORA_INI = 0x03;
        public const byte POS_MIN_INI = 0x04;
        public const byte POS_DIA_FIM = 0x05;
        public const byte POS_MES_FIM = 0x06;
        public const byte POS_ANO_FIM = 0x07;
        public const byte POS_HORA_FIM = 0x08;
        public const byte POS_MIN_FIM = 0x09;
        /// <summary>
        /// Ten bytes indexed by the POS_ constants, holding plain binary values until GetEnumerator
        /// converts them.
        /// </summary>
        private byte[] _hor_verao;
        private byte[] _senhaConfig;
        private byte[] _senhaBIO;
        private byte[] _senhaPendrive;
        private byte[] _senhaPapel;
        private byte[] _mascaraCartao;
        private byte[] _mascaraCartaoProx;
        private Int64 _numDigitosFixo;
        private Int64 _numTipoCartaoBarras;
        private Int64 _numTipoCartaoProx;
        #region Prop

        public byte[] Hor_Verao
        {
            get { return _hor_verao; }
            set { _hor_verao = value; }
        }

        public byte[] senhaConfig
        {
            get { return _senhaConfig; }
            set { _senhaConfig = value; }
        }

        public byte[] senhaBIO
        {
            get { return _senhaBIO; }
            set { _senhaBIO = value; }
        }

        public byte[] senhaPendrive
        {
            get { return _senhaPendrive; }
            set { _senhaPendrive = value; }
        }

        public byte[] senhaPapel
        {
            get { return _senhaPapel; }
            set { _senhaPapel = value; }
        }

        public byte[] mascaraCartao
        {
            get { return _mascaraCartao; }
            set { _mascaraCartao = value; }
        }

        public byte[] mascaraCartaoProx
        {
            get { return _mascaraCartaoProx; }
            set { _mascaraCartaoProx = value; }
        }

        public Int64 numDigitosFixo
        {
            get { return _numDigitosFixo; }
            set { _numDigitosFixo = value; }
        }

        public Int64 numTipoCartaoBarras
        {
            get { return _numTipoCartaoBarras; }
            set { _numTipoCartaoBarras = value; }
        }

        public Int64 numTipoCartaoProx
        {
            get { return _numTipoCartaoProx; }
            set { _numTipoCartaoProx = value; }
        }
        #endregion
        #region init

        public MsgTCPAplicacaoConfigHorarioVeraoREP()
        {
            InitConfigGeral();
        }

        public MsgTCPAplicacaoConfigHorarioVeraoREP(DateTime _hor_verao_inicio, DateTime _hor_verao_fim)
        {
            InitConfigGeral();

            #region Protocolo
            // A year of 1900 clears all five start fields. Any other date keeps the day, the month
            // and the last two digits of the year, so 2024-10-20 gives 20, 10, 24; hour and minute
            // are set to zero in both cases.
            if (_hor_verao_inicio.Year == 1900)
            {
                _hor_verao[POS_ANO_INI] = 0x00;
                _hor_verao[POS_MES_INI] = 0x00;
                _hor_verao[POS_DIA_INI] = 0x00;
                _hor_verao[POS_HORA_INI] = 0x00;
                _hor_verao[POS_MIN_INI] = 0x00;
            }
            else
            {
                _hor_verao[POS_ANO_INI] = (byte)(_hor_verao_inicio.Year % 100);
                _hor_verao[POS_MES_INI] = (byte)_hor_verao_inicio.Month;
                _hor_verao[POS_DIA_INI] = (byte)_hor_verao_inicio.Day;
                _hor_verao[POS_HORA_INI] = 0x00;
                _hor_verao[POS_MIN_INI] = 0x00;

            }
            // The end date follows the same rule, with 1900 clearing all five end fields.
            if (_hor_verao_fim.Year == 1900)
            {
                _hor_verao[POS_ANO_FIM] = 0x00;
                _hor_verao[POS_MES_FIM] = 0x00;
                _hor_verao[POS_DIA_FIM] = 0x00;
                _hor_verao[POS_HORA_FIM] = 0x00;
                _hor_verao[POS_MIN_FIM] = 0x00;
            }
            else
            {
                _hor_verao[POS_ANO_FIM] = (byte)(_hor_verao_fim.Year % 100);
                _hor_verao[POS_MES_FIM] = (byte)_hor_verao_fim.Month;
                _hor_verao[POS_DIA_FIM] = (byte)_hor_verao_fim.Day;
                _hor_verao[POS_HORA_FIM] = 0x00;
                _hor_verao[POS_MIN_FIM] = 0x00;
            }
            #endregion
        }

        /// <summary>
        /// Writes the group, the command and the ten date bytes, 12 bytes in total, which matches
        /// _tamanhoMsg.
        /// </summary>
        public override IEnumerator GetEnumerator()
        {
            yield return _grp;
            yield return _cmd;
            foreach (byte var in _hor_verao)
            {
                // The decimal text of each byte is parsed again as hex, turning binary into packed
                // decimal: 24 becomes "24" and is sent as 0x24. Day, month and a two-digit year
                // stay at 99 or below. A value of 100 or more set through Hor_Verao would parse to
                // more than 255 and throw OverflowException.
                string _valorByte = var.ToString();
                yield return byte.Parse(_valorByte, NumberStyles.HexNumber);
            }
        }
        #endregion

        /// <summary>
        /// Both constructors call this first, so the array exists before the dated constructor
        /// writes into it and the header bytes come from the constants.
        /// </summary>
        private void InitConfigGeral()
        {
            Hor_Verao = new byte[10];
            _grp = GRP;
            _cmd = CMD;
            _tamanhoMsg = 12;
        }
    }
}
