/*
 * Builds the group 10, command 7 message that carries three 3-byte values, each parsed from
 * hexadecimal text. Enumeration yields group and command, then senhaConfig, senhaBIO and
 * senhaPendrive in that order, for 11 bytes.
 */
using System.Collections;
using System.Globalization;

namespace BrimeNo.Framework.Comunicacao.MsgTcpRep
{
    public class MsgTCPAplicacaoConfigSenhasREP : MsgTcpAplicacaoBase
    {

        #region Constantes privadas

        // ------- Constantes -------
        private const byte GRP = 10;//#define MSGT_PACOTE_GRP_GET_INFOREP_PLUS  10
        private const byte CMD = 7; //#define MSGT_PACOTE_CMD_CONFIG_AUTENTICA_REP    7

        #endregion

        #region Propriedades
        private byte[] _senhaConfig;
        private byte[] _senhaBIO;
        private byte[] _senhaPendrive;
        private byte[] _senhaPapel;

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
        #endregion

        #region Constructors

        public MsgTCPAplicacaoConfigSenhasREP()
        {
            InitConfigGeral();
        }

        /// <summary>
        /// The parameters share the fields' names and hide them here. Inside this constructor
        /// _senhaConfig and the like are the input strings, while senhaConfig and the other
        /// properties are the byte arrays that InitConfigGeral must allocate first.
        /// </summary>
        public MsgTCPAplicacaoConfigSenhasREP(string _senhaConfig, string _senhaBIO, string _senhaPenDrive)
        {
            InitConfigGeral();

            for (byte i = 0; i < 3; i++)
            {
                
                // Reads two hex characters per byte from the first six characters, so "0A1B2C"
                // gives 10, 27, 44. A string shorter than six characters makes Substring throw
                // ArgumentOutOfRangeException, and anything past six is ignored.
                string serv = _senhaConfig.Substring(i * 2, 2);
                senhaConfig[i] = byte.Parse(serv, NumberStyles.HexNumber);
            }
            // An empty BIO string is allowed and fills the three bytes with 255. A non-empty one
            // needs six hex characters like the others.
            if (_senhaBIO.Length > 0)
            {
                for (byte i = 0; i < 3; i++)
                {
                    
                    string serv = _senhaBIO.Substring(i * 2, 2);
                    senhaBIO[i] = byte.Parse(serv, NumberStyles.HexNumber);
                }
            }
            else
            {
                for (byte i = 0; i < 3; i++)
                {
                    senhaBIO[i] = 255;
                }
            }

            for (byte i = 0; i < 3; i++)
            {

                // Same rule as for the config value: six hex characters, two per byte.
                string serv = _senhaPenDrive.Substring(i * 2, 2);
                senhaPendrive[i] = byte.Parse(serv, NumberStyles.HexNumber);
            }

        }

        #endregion

        #region Implementação de Membros Abstratos

        public override IEnumerator GetEnumerator()
        {
            yield return _grp;
            yield return _cmd;

            foreach (byte aux in _senhaConfig)
            yield return aux;

            foreach (byte aux in _senhaBIO)
            yield return aux;

            foreach (byte aux in _senhaPendrive)
            yield return aux;
        }

        #endregion

        #region Métodos Privados

        private void InitConfigGeral()
        {
            senhaConfig = new byte[3];
            senhaBIO = new byte[3];
            senhaPendrive = new byte[3];
            senhaPapel = new byte[3];

            _grp = GRP;
            _cmd = CMD;

            // Two header bytes plus three arrays of three bytes.
            _tamanhoMsg = 11;
        }

        #endregion

    }
}
