/*
 * Builds the client-mode network configuration message with group 10 and command 4. The full
 * constructor runs InitConfigGeral first, which allocates fixed-size arrays for the server IP (4
 * bytes), port (2), mask (4) and gateway (4) and sets the header. It then converts the flag and
 * the dotted strings into those arrays. GetEnumerator writes the header, the flag, IP, port, mask,
 * gateway and interval in that fixed order, followed by DummyBytes. With the default empty
 * DummyBytes, this totals the 18 bytes in _tamanhoMsg.
 */
using System;
using System.Collections;
using System.Text;

namespace BrimeNo.Framework.Comunicacao.MsgTcpRep
{
    public class MsgTCPAplicacaoConfigRepClientRepPlus : MsgTcpAplicacaoBase
    {

        #region Const
        private const byte GRP = 10;
        private const byte CMD = 4;
        #endregion

        #region Variáveis
        private byte _repClient;
        private byte[] _ipServidor;
        private byte[] _portaServidor;
        private byte[] _mask;
        private byte[] _gateway;
        private byte _intervaloConexao;
        #endregion

        #region Construtores

        public MsgTCPAplicacaoConfigRepClientRepPlus()
        {
            InitConfigGeral();
        }

        public MsgTCPAplicacaoConfigRepClientRepPlus(
                    bool repClient,                                        
                    bool portaVariavel,        
                   string ipServidor,
                    Int16 portaServidor,
                    string mask,
                    string gateway,
                    byte intervaloConexao)
        {
            InitConfigGeral();
            // The boolean is sent as a single byte, 1 or 0.
            if (repClient)
            {
                _repClient = 1;
            }
            else
            {
                _repClient = 0;
            }

            #region Configurações da REP para integração
            ///IP servidor
            string[] valoresIpServidor = ipServidor.Split('.');
            // The server IP is parsed without protection, so a malformed address aborts
            // construction. Fewer than four octets throw IndexOutOfRangeException, an octet above
            // 255 throws OverflowException, and extra octets are ignored.
            for (int i = 0; i < _ipServidor.Length; i++)
            {
                _ipServidor[i] = byte.Parse(valoresIpServidor[i]);
            }
            ////Porta do servidor
            _portaServidor = BitConverter.GetBytes(portaServidor);
            ////Intervalo de conexão
            _intervaloConexao = intervaloConexao;
            ///// Máscara
            try
            {
                // Any failure while parsing the mask is swallowed. Octets parsed before the error
                // are kept and the rest stay zero. For example, "255.255.x.0" gives 255 255 0 0,
                // and a null mask leaves 0 0 0 0.
                string[] valoresMask = mask.Split('.');
                for (int j = 0; j < _mask.Length; j++)
                {
                    _mask[j] = byte.Parse(valoresMask[j]);
                }
            }
            catch { }
            /// // Gateway
            try
            {
                // This is handled the same way as the mask: a parse error or a null gateway is
                // swallowed, and the unparsed octets stay zero.
                string[] valoresGateway = gateway.Split('.');
                for (int k = 0; k < _gateway.Length; k++)
                {
                    _gateway[k] = byte.Parse(valoresGateway[k]);
                }
            }
            catch { }
            
            #endregion

        }

        #endregion

        #region Propriedades

        public byte RepClient
        {
            get { return _repClient; }
            set { _repClient = value; }
        }
        public byte[] IPServidor
        {
            get { return _ipServidor; }
            set { _ipServidor = value; }
        }
        public byte[] PortaServidor
        {
            get { return _portaServidor; }
            set { _portaServidor = value; }
        }
        public byte[] Mask
        {
            get { return _mask; }
            set { _mask = value; }
        }
        public byte[] Gateway
        {
            get { return _gateway; }
            set { _gateway = value; }
        }
        public byte IntervaloConexao
        {
            get { return _intervaloConexao; }
            set { _intervaloConexao = value; }
        }

        #endregion

        #region Métodos
        private byte[] dummyBytes;
        public byte[] DummyBytes
        {
            get { return dummyBytes; }
            set { dummyBytes = value; }
        }

        /// <summary>
        /// The device reads the message by position, so the order of these fields must not change.
        /// </summary>
        public override IEnumerator GetEnumerator()
        {
            #region Enumerator

            yield return _grp;

            yield return _cmd;

            yield return _repClient;

            foreach (byte b in _ipServidor)
            {
                yield return b;
            }

            // BitConverter.GetBytes emits the short in machine byte order. On a little-endian
            // host, port 3000 (0x0BB8) is sent as B8 0B.
            foreach (byte b in _portaServidor)
            {
                yield return b;
            }

            foreach (byte b in _mask)
            {
                yield return b;
            }

            foreach (byte b in _gateway)
            {
                yield return b;
            }

            yield return IntervaloConexao;

            foreach (byte b in dummyBytes)
            {
                yield return b;
            }

            #endregion
        }

        /// <summary>
        /// This allocates through the property setters. The lengths chosen here fix both the
        /// enumerated size and how many octets the constructor parses.
        /// </summary>
        private void InitConfigGeral()
        {
            RepClient = 0;
            IPServidor = new byte[4];
            PortaServidor = new byte[2];
            Mask = new byte[4];
            Gateway = new byte[4];
            dummyBytes = new byte[0];
            _grp = GRP;
            _cmd = CMD;
            _tamanhoMsg = 18;
        }
        #endregion
    }
}
