/*
 * Builds the message with group 0x03 and command 0x04 that carries network settings: a mode byte,
 * the server IPv4 address, the server port, the subnet mask, the gateway and a connection
 * interval. Both constructors run InitConfigGeral to allocate fixed-size zeroed arrays. The
 * parameterless one stops there, while the other parses the dotted strings into those arrays.
 * GetEnumerator writes the fields in a fixed order that the 18-byte length describes, so changing
 * an array size or that order also changes what the length must be.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace BrimeNo.Framework.Comunicacao.MsgTcpRep
{
    public class MsgTCPAplicacaoConfigRepClient : MsgTcpAplicacaoBase
    {
        private const byte GRP = 0x03;
        private const byte CMD = 0x04;

        private byte  _repClient;                   //tcpRepCliente
        private byte[] _ipServidor;                 //tcpServerIP 
        private byte[] _portaServidor;              //tcpServerPort
        private byte[] _mask;                       //tcpSubNetMask 
        private byte[] _gateway;                    //tcpGateWay
        private byte _intervaloConexao;             //valor em ciclos de 1 minuto
        
        /// <summary>
        /// Starts empty, so the 18-byte length covers only the fixed fields; anything placed here
        /// is sent after the interval byte.
        /// </summary>
        byte[] dummyBytes;

        #region get/set
        public byte RepClient                       //tcpRepCliente
        {                                           //0 - Rep Servidor
            get { return _repClient; }              //1 - Rep Cliente
            set { _repClient = value; }             //2 - Rep Cliente com porta variavel
        }

        public byte[] IPServidor                    //tcpServerIP
        {
            get { return _ipServidor; }
            set { _ipServidor = value; }
        }

        public byte[] PortaServidor                 //tcpServerPort                     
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
            set { _gateway = value;}
        }

        public byte IntervaloConexao                //valor em Ciclos 
        {                                           //Minimo permitido 1 = 1min
            get { return _intervaloConexao; }
            set { _intervaloConexao = value; }
        }

        public byte[] DummyBytes
        {
            get { return dummyBytes; }
            set { dummyBytes = value; }
        }
        #endregion

        #region Construtores
        public MsgTCPAplicacaoConfigRepClient()
        {
            InitConfigGeral();
        }

        /// <summary>
        /// The mode byte comes from the two flags. repClient false gives 0 whatever portaVariavel
        /// is, and repClient true gives 2 with portaVariavel and 1 without.
        /// </summary>
        public MsgTCPAplicacaoConfigRepClient(bool repClient, bool portaVariavel, string ipServidor, short portaServidor, string mask, string gateway,byte intervaloConexao)
        {
            InitConfigGeral();

            if (repClient == true)
            {
                if (portaVariavel == true)
                {
                    this._repClient = 0x02;
                }
                else
                {
                    this._repClient = 0x01;
                }
            }
            else
            {
                this._repClient = 0x00;
            }

            // Address, port, mask, gateway and interval are filled only in client mode. In server
            // mode they stay zero from InitConfigGeral, and intervaloConexao is ignored.
            if (repClient == true)
            {
                String[] split;
                split = ipServidor.Split('.');
                for (int i = 0; i < _ipServidor.Length; i++)
                {
                    this._ipServidor[i] = Byte.Parse(split[i]);
                }

                // BitConverter uses the machine's byte order, so on a little-endian machine port
                // 3000 (0x0BB8) becomes the bytes 0xB8, 0x0B.
                this._portaServidor = BitConverter.GetBytes(portaServidor);

                split = mask.Split('.');
                for (int i = 0; i < _mask.Length; i++)
                {
                    this._mask[i] = Byte.Parse(split[i]);
                }

                split = gateway.Split('.');
                for (int i = 0; i < _gateway.Length; i++)
                {
                    this._gateway[i] = Byte.Parse(split[i]);
                }

                this._intervaloConexao = intervaloConexao;
            }
        }
        #endregion


        #region Overrides

        /// <summary>
        /// Order is group, command, mode, 4 address bytes, 2 port bytes, 4 mask bytes, 4 gateway
        /// bytes, interval, then dummyBytes.
        /// </summary>
        public override System.Collections.IEnumerator GetEnumerator()
        {
            yield return this._grp;
            yield return this._cmd;
            yield return this._repClient;

            foreach (byte bt in this._ipServidor)
            {
                byte bNumero = bt;
                yield return bNumero;
            }

            foreach (byte bt in this._portaServidor)
            {
                byte bNumero = bt;
                yield return bNumero;
            }

            foreach (byte bt in this._mask)
            {
                byte bNumero = bt;
                yield return bNumero;
            }

            foreach (byte bt in this._gateway)
            {
                byte bNumero = bt;
                yield return bNumero;
            }

            yield return this.IntervaloConexao;

            foreach (byte bt in this.dummyBytes)
            {
                byte bNumero = bt;
                yield return bNumero;
            }

        }
        #endregion


        #region Métodos Privadas

        private void InitConfigGeral()
        {
            this.RepClient = 0x00;
            this.IPServidor = new byte[4];
            this.PortaServidor = new byte[2];
            this.Mask = new byte[4];
            this.Gateway = new byte[4];

            this.dummyBytes  = new byte[0];

            this._grp = GRP;
            this._cmd = CMD;

            // 0x12 is 18, the bytes GetEnumerator yields while dummyBytes is empty: 1 + 1 + 1 + 4
            // + 2 + 4 + 4 + 1.
            this._tamanhoMsg = 0x12;
        }
        #endregion
    }
}
