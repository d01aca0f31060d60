using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;

namespace BrimeNo.Framework.Comunicacao.MsgTcpRep
{
    /// <summary>
    /// Essa mensagem é usada quando necessita alterar dados da conexão do brimeNo AWC Plus com o brimeNo
    /// NUVEM.
    /// </summary>
    public class MsgTCPAplicacaoConfigRepNuvem : MsgTcpAplicacaoBase
    {
        /// <summary>
        /// Group and command are the first two bytes of the message and select this operation on
        /// the device.
        /// </summary>
        private const byte GRP = 10;
        private const byte CMD = 13;

        private byte[] _intervalo;
        private byte[] _porta;

        public byte[] INTERVALO
        {
            get { return _intervalo; }
            set { _intervalo = value; }
        }

        public byte[] PORTA
        {
            get { return _porta; }
            set { _porta = value; }
        }

        /// <summary>
        /// Construtor de MsgTCPAplicacaoConfigRepNuvem
        /// </summary>
        public MsgTCPAplicacaoConfigRepNuvem(int intervalo, short porta)
        {
            // This must run before the assignments below, because it replaces both arrays with
            // zero-filled buffers.
            InitConfigGeral();
            // BitConverter uses host byte order, which is little-endian on .NET Framework
            // platforms, so 60 becomes 3C 00 00 00.
            _intervalo = BitConverter.GetBytes(intervalo);
            // A short always gives two bytes, so port 8080 becomes 90 1F.
            _porta = BitConverter.GetBytes(porta);
        }

        /// <summary>
        /// Metodo que inicializa a MsgTCPAplicacaoConfigRepNuvem.
        /// </summary>
        private void InitConfigGeral()
        {
            PORTA = new byte[2];
            INTERVALO = new byte[4];

            _grp = GRP;
            _cmd = CMD;

            _tamanhoMsg = 26;
        }
        /// <summary>
        /// Byte layout: group, command, four interval bytes, then two port bytes, in that order.
        /// </summary>
        public override IEnumerator GetEnumerator()
        {
            yield return _grp;
            yield return _cmd;

            foreach (byte b in _intervalo)
                yield return b;

            foreach (byte b in _porta)
                yield return b;
        }
    }
}
