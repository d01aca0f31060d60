/*
 * Builds the hostname/DNS configuration message. The default constructor only sizes the buffers.
 * The overloaded one parses a dotted DNS address into four bytes, copies the encoded hostname into
 * a 512-byte zero-filled buffer and stores the enable flag. GetEnumerator sends the flag first,
 * then the hostname buffer, then the DNS bytes.
 */
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Classe que representa mensagem de configueração de Hostname/DNS do leitor Rep+
/// </summary>
namespace BrimeNo.Framework.Comunicacao.MsgTcpRep
{
    public class MsgTCPAplicacaoConfigRepClientRepPlusDNS : MsgTcpAplicacaoBase
    {
        private const byte GRP = 10;
        private const byte CMD = 10;
        private byte[] _dns;
        private byte _habilitadoDesabilitado;
        private byte[] _hostDNS;

        public byte[] DNS
        {
            get { return _dns; }
            set { _dns = value; }
        }

        public byte[] HostDNS
        {
            get { return _hostDNS; }
            set { _hostDNS = value; }
        }
        public MsgTCPAplicacaoConfigRepClientRepPlusDNS()
        {
            InitConfigGeral();
        }

        /// <summary>
        /// Construtor
        /// </summary>
        /// <param name="hostDNS">Host DNS</param>
        /// <param name="DNS">DNS</param>
        /// <param name="tipoConexaoDNS">0-Desabilitado/1-Habilitado</param>
        public MsgTCPAplicacaoConfigRepClientRepPlusDNS(String hostDNS, String DNS, int tipoConexaoDNS)
        {
            InitConfigGeral();

            String[] dnsArray = DNS.Split('.');


            byte[] hostArray = System.Text.Encoding.Default.GetBytes(hostDNS);

            // The hostname lands at the start of the 512-byte buffer and the unused tail stays
            // zero.
            System.Array.Copy(hostArray, 0, _hostDNS, 0, hostArray.Length);

            if (dnsArray.Length > 1)
            {
                for (int i = 0; i < _dns.Length; i++)
                {
                    _dns[i] = Byte.Parse(dnsArray[i]);
                }
            }

            _habilitadoDesabilitado = (byte)tipoConexaoDNS;
        }

        public override System.Collections.IEnumerator GetEnumerator()
        {
            yield return _grp;
            yield return _cmd;
            yield return _habilitadoDesabilitado;
            foreach (byte b in _hostDNS)
                yield return b;
            foreach (byte b in _dns)
                yield return b;
        }

        private void InitConfigGeral()
        {
            DNS = new byte[4];
            HostDNS = new byte[512];

            _grp = GRP;
            _cmd = CMD;
            // 519 is 2 header bytes, 1 flag byte, 512 hostname bytes and 4 DNS bytes.
            _tamanhoMsg = 519;
        }
    }
}
