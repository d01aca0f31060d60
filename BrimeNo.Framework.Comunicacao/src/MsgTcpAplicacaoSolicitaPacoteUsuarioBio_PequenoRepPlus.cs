using System.Collections.Generic;

/// <summary>
/// Solicitar envio comandos de informação de usuário.
/// Submundo: BIO
/// </summary>
namespace BrimeNo.Framework.Comunicacao
{
    /// <summary>
    /// Asks a biometric reader for one numbered user-data packet. Leitor picks the reader, and
    /// NumPac picks the packet.
    /// </summary>
    public class MsgTcpAplicacaoSolicitaPacoteUsuarioBio_PequenoRepPlus : MsgTcpAplicacaoBase
    {
        private const byte GRP = 0x0C;
        private const byte CMD = 0x0B;

        private byte _leitor;
        private byte _numPac;

        private byte[] dummyBytes;
        public byte[] DummyBytes
        {
            get { return dummyBytes; }
            set { dummyBytes = value; }
        }

        /// <summary>
        /// Backup e Limpeza de Usuário Biométrico REP Plus
        /// </summary>
        public MsgTcpAplicacaoSolicitaPacoteUsuarioBio_PequenoRepPlus()
        {
            _grp = GRP;
            _cmd = CMD;
            this.dummyBytes = new byte[0];
            // The declared length of 4 counts group, command, reader and packet number only. Any
            // bytes put in DummyBytes are still yielded after these four.
            _tamanhoMsg = 4;
        }

        /// <summary>
        /// Indica o número do pacote que será enviado na próxima mensagem.
        /// </summary>
        public byte NumPac
        {
            get { return _numPac; }
            set { _numPac = value; }
        }

        /// <summary>
        /// Registro que indica com quem o usuário será sincronizado, valor válido 1 ou 2.
        /// </summary>
        public byte Leitor
        {
            get { return _leitor; }
            set { _leitor = value; }
        }

        /// <summary>
        /// Montar datagrama 
        /// </summary>
        public override System.Collections.IEnumerator GetEnumerator()
        {
            yield return _grp;
            yield return _cmd;            
            // The reader byte is sent as stored. The 1 or 2 range in its summary is not checked
            // here.
            yield return _leitor;
            yield return _numPac;

            // Empty by default, so nothing extra follows the packet number unless the caller sets
            // DummyBytes.
            foreach (byte dummyByte in this.dummyBytes)
                yield return dummyByte;
        }
    }
}
