using System;
using System.Collections.Generic;
using System.Security.Cryptography;

namespace BrimeNo.Framework.Comunicacao.MsgTcpRep
{
    /// <summary>
    /// Classe que contem as configurações gerais para o REP.
    /// </summary>
    public class MsgTCPAplicacaoConfigGeralREPRepPlus : MsgTcpAplicacaoBase
    {
        #region Campos Privados 

        /// <summary>
        /// Grupo 3
        /// </summary>
        private const byte GRP = 3;

        /// <summary>
        /// Comando 1
        /// </summary>
        private const byte CMD = 1;

        /// <summary>
        /// Dia Inicio
        /// </summary>
        public const byte POS_DIA_INI = 0;

        /// <summary>
        /// Mes Inicio
        /// </summary>
        public const byte POS_MES_INI = 1;

        /// <summary>
        /// Ano Inicio
        /// </summary>
        public const byte POS_ANO_INI = 2;

        /// <summary>
        /// Hora Inicio
        /// </summary>
        public const byte POS_HORA_INI = 3;

        /// <summary>
        /// Minuto Inicio
        /// </summary>
        public const byte POS_MIN_INI = 4;

        /// <summary>
        /// Dia Fim
        /// </summary>
        public const byte POS_DIA_FIM = 5;

        /// <summary>
        /// Mês Fim
        /// </summary>
        public const byte POS_MES_FIM = 6;

        /// <summary>
        /// Ano Fim
        /// </summary>
        public const byte POS_ANO_FIM = 7;

        /// <summary>
        /// Hora Fim
        /// </summary>
        public const byte POS_HORA_FIM = 8;

        /// <summary>
        /// Minuto Fim
        /// </summary>
        public const byte POS_MIN_FIM = 9;

        private byte[] _hor_verao;
        private byte[] _senhaConfig;
        private byte[] _senhaBIO;
        private byte[] _senhaRelogio;
        private byte[] _senhaPapel;
        private byte[] _mascaraCartao;
        private byte[] _mascaraCartaoProx;
        private long _numDigitosFixo;
        private long _numTipoCartaoBarras;
        private long _numTipoCartaoProx;

        #endregion

        #region Propriedades

        /// <summary>
        /// Propriedade que lida com o horário de verão.
        /// </summary>
        public byte[] Hor_Verao
        {
            get
            {
                return _hor_verao;
            }
            set
            {
                _hor_verao = value;
            }
        }

        /// <summary>
        /// Propriedade que lida com a senha de configuracao.
        /// </summary>
        public byte[] senhaConfig
        {
            get
            {
                return _senhaConfig;
            }
            set
            {
                _senhaConfig = value;
            }
        }

        /// <summary>
        /// Propriedade que recebe a senha de acesso do BIO.
        /// </summary>
        public byte[] senhaBIO
        {
            get
            {
                return _senhaBIO;
            }
            set
            {
                _senhaBIO = value;
            }
        }

        /// <summary>
        /// Propriedade que recebe a senha de acesso as configurações do relogio.
        /// </summary>
        public byte[] senhaRelogio
        {
            get
            {
                return _senhaRelogio;
            }
            set
            {
                _senhaRelogio = value;
            }
        }

        /// <summary>
        /// Propriedade que recebe a senha de acesso ao papel.
        /// </summary>
        public byte[] senhaPapel
        {
            get
            {
                return _senhaPapel;
            }
            set
            {
                _senhaPapel = value;
            }
        }

        /// <summary>
        /// Propriedade que recebe a mascara do cartao.
        /// </summary>
        public byte[] mascaraCartao
        {
            get
            {
                return _mascaraCartao;
            }
            set
            {
                _mascaraCartao = value;
            }
        }

        /// <summary>
        /// Propriedade que recebe a mascara do cartao de Proximidade.
        /// </summary>
        public byte[] mascaraCartaoProx
        {
            get
            {
                return _mascaraCartaoProx;
            }
            set
            {
                _mascaraCartaoProx = value;
            }
        }

        /// <summary>
        /// Propriedade que recebe o nr de digitos fixo.
        /// </summary>
        public long numDigitosFixo
        {
            get
            {
                return _numDigitosFixo;
            }
            set
            {
                _numDigitosFixo = value;
            }
        }

        /// <summary>
        /// Propriedade que recebe o numero de tipo do cartão.
        /// </summary>
        public long numTipoCartaoBarras
        {
            get
            {
                return _numTipoCartaoBarras;
            }
            set
            {
                _numTipoCartaoBarras = value;
            }
        }

        /// <summary>
        /// Propriedade que recebe o numero de tipo do cartão.
        /// </summary>
        public long numTipoCartaoProx
        {
            get
            {
                return _numTipoCartaoProx;
            }
            set
            {
                _numTipoCartaoProx = value;
            }
        }
        #endregion

        /// <summary>
        /// Construtor Padrao
        /// </summary>
        public MsgTCPAplicacaoConfigGeralREPRepPlus()
        {
            InitConfigGeral();

        }

        /// <summary>
        /// Construtor Recebendo os parametros Gerais.
        /// </summary>
        /// <param name="_hor_verao_inicio"></param>
        /// <param name="_hor_verao_fim"></param>
        /// <param name="_senhaConfig"></param>
        /// <param name="_senhaBIO"></param>
        /// <param name="_senhaRelogio"></param>
        /// <param name="_mascaraCartao"></param>
        /// <param name="_mascaraCartaoProx"></param>
        /// <param name="_numDigitosFixo"></param>
        /// <param name="_tipoCartaoBarras"></param>
        /// <param name="_tipoCartaoProx"></param>
        public MsgTCPAplicacaoConfigGeralREPRepPlus(DateTime _hor_verao_inicio, DateTime _hor_verao_fim, string _senhaConfig, string _senhaBIO, string _senhaRelogio, string _mascaraCartao, string _mascaraCartaoProx, long _numDigitosFixo, long _tipoCartaoBarras, long _tipoCartaoProx)
        {
            InitConfigGeral();

            string[] teste = null;
            string[] teste1 = null;

            #region Inicio_HorarioVerao.

            //Hor_Verao.

            // Declaração do primeiro horario.
            if (_hor_verao_inicio.Year == 1900)
            {
                this._hor_verao[POS_ANO_INI] = 0xFF;
                this._hor_verao[POS_MES_INI] = 0xFF;
                this._hor_verao[POS_DIA_INI] = 0xFF;
                this._hor_verao[POS_HORA_INI] = 0xFF;
                this._hor_verao[POS_MIN_INI] = 0xFF;
            }
            else
            {
                this._hor_verao[POS_ANO_INI] = (byte)(_hor_verao_inicio.Year % 100);
                this._hor_verao[POS_MES_INI] = (byte)(_hor_verao_inicio.Month);
                this._hor_verao[POS_DIA_INI] = (byte)(_hor_verao_inicio.Day);
                this._hor_verao[POS_HORA_INI] = (byte)(_hor_verao_inicio.Hour);
                this._hor_verao[POS_MIN_INI] = (byte)(_hor_verao_inicio.Minute);
            }

            // Declaração do segundo horario.
            if (_hor_verao_fim.Year == 1900)
            {
                this._hor_verao[POS_ANO_FIM] = 0xFF;
                this._hor_verao[POS_MES_FIM] = 0xFF;
                this._hor_verao[POS_DIA_FIM] = 0xFF;
                this._hor_verao[POS_HORA_FIM] = 0xFF;
                this._hor_verao[POS_MIN_FIM] = 0xFF;
            }
            else
            {
                this._hor_verao[POS_ANO_FIM] = (byte)(_hor_verao_fim.Year % 100);
                this._hor_verao[POS_MES_FIM] = (byte)(_hor_verao_fim.Month);
                this._hor_verao[POS_DIA_FIM] = (byte)(_hor_verao_fim.Day);
                this._hor_verao[POS_HORA_FIM] = (byte)(_hor_verao_fim.Hour);
                this._hor_verao[POS_MIN_FIM] = (byte)(_hor_verao_fim.Minute);
            }
            #endregion

            #region Senha de Config.
            //SenhaConfig.
            for (int aux = 0; aux < 3; aux++)
            {
                string tmp = _senhaConfig.Substring(aux * 2, 2);
                this.senhaConfig[aux] = byte.Parse(tmp, System.Globalization.NumberStyles.HexNumber);
            }

            #endregion

            #region Senha Acesso BIO.
            //Senha Bio.
            if (_senhaBIO.Length > 0)
            {
                for (int aux = 0; aux < 3; aux++)
                {
                    string tmp = _senhaBIO.Substring(aux * 2, 2);
                    this.senhaBIO[aux] = byte.Parse(tmp, System.Globalization.NumberStyles.HexNumber);
                }
            }
            else
            {
                for (int aux = 0; aux < 3; aux++)
                {
                    this.senhaBIO[aux] = 0xFF;
                }
            }

            #endregion

            #region Senha de Acesso ao Relogio.
            //Senha Acesso Relogio. 
            for (int aux = 0; aux < 3; aux++)
            {
                string tmp = _senhaRelogio.Substring(aux * 2, 2);
                this.senhaRelogio[aux] = byte.Parse(tmp, System.Globalization.NumberStyles.HexNumber);
            }
            #endregion

            #region Mascara de Cartao.
            string teste11 = _mascaraCartao;

            teste = teste11.Split(' ');

            for (int i = 0; i < teste.Length; i++)
            {
                mascaraCartao[i] = Convert.ToByte(teste[i]);
            }
            #endregion

            #region Mascara de Cartao Prox.

            string teste112 = _mascaraCartaoProx;

            teste1 = teste112.Split(' ');

            for (int i = 0; i < teste1.Length; i++)
            {
                mascaraCartaoProx[i] = Convert.ToByte(teste1[i]);
            }
            #endregion

            #region Numero de Digitos Fixo.
            //Número de Digitos Fixos.
            this.numDigitosFixo = _numDigitosFixo;
            #endregion

            #region Numero do tipo de Cartao Barra.
            //Número do tipo de Cartao de Barras.
            this.numTipoCartaoBarras = _tipoCartaoBarras;
            #endregion

            #region Numero do Tipod e Cartão Prox.
            //Número do Tipo do Cartão de Proximidade.
            this.numTipoCartaoProx = _tipoCartaoProx;
            #endregion
        }

        /// <summary>
        /// Interface para ação(ões) de Salvar os dados nas variáveis.
        /// </summary>
        /// <returns></returns>
        public override System.Collections.IEnumerator GetEnumerator()
        {
            yield return _grp;
            yield return _cmd;

            foreach (byte byt in _hor_verao)
                yield return byt;

            foreach (byte byt in _senhaConfig)
                yield return byt;

            foreach (byte byt in this._senhaBIO)
                yield return byt;

            foreach (byte byt in this._senhaRelogio)
                yield return byt;

            foreach (byte byt in this._mascaraCartao)
                yield return byt;

            foreach (byte byt in this._mascaraCartaoProx)
                yield return byt;

            yield return byte.Parse(this.numDigitosFixo.ToString());
            yield return byte.Parse(this.numTipoCartaoBarras.ToString());
            yield return byte.Parse(this.numTipoCartaoProx.ToString());    
        }

        /// <summary>
        /// Rotina que executa as acoes de atribuir os valores a todos os campos inicialmente.
        /// </summary>
        private void InitConfigGeral()
        {
            Hor_Verao = new byte[10];
            senhaConfig = new byte[3];
            senhaBIO = new byte[3];
            senhaRelogio = new byte[3];
            mascaraCartao = new byte[16];
            mascaraCartaoProx = new byte[16];
            numDigitosFixo = 0;
            numTipoCartaoBarras = 0;
            numTipoCartaoProx = 0;

            _grp = MsgTCPAplicacaoConfigGeralREPRepPlus.GRP;
            _cmd = MsgTCPAplicacaoConfigGeralREPRepPlus.CMD;
            _tamanhoMsg = 56;

            for (int aux = 0; aux < this.mascaraCartao.Length; aux++)
            {
                this.mascaraCartao[aux] = 0xFF;
            }

            for (int aux = 0; aux < this.mascaraCartaoProx.Length; aux++)
            {
                this.mascaraCartaoProx[aux] = 0xFF;
            }
        }
    }
}
