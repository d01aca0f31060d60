using System.Collections.Generic;

/// <summary>
/// Solicitar envio comandos de informação de usuário.
/// Submundo: BIO
/// </summary>
namespace BrimeNo.Framework.Comunicacao
{
    /// <summary>
    /// Same packet request as the fixed-group variant, but here the caller supplies the group byte
    /// through Grupo.
    /// </summary>
    public class MsgTcpAplicacaoSolicitaPacoteUsuarioBio1_4K_PequenoRepPlus : MsgTcpAplicacaoBase
    {
        private const byte CMD = 0x0B;
        private byte _grupo;
        private byte _leitor;
        private byte _numPac;

        private byte[] dummyBytes;
        public byte Grupo
        {
            get { return _grupo; }
            set { _grupo = value; }
        }
        public byte[] DummyBytes
        {
            get { return dummyBytes; }
            set { dummyBytes = value; }
        }

        /// <summary>
        /// Backup e Limpeza de Usuário Biométrico REP Plus
        /// </summary>
        public MsgTcpAplicacaoSolicitaPacoteUsuarioBio1_4K_PequenoRepPlus()
        {
            // This runs before any Grupo assignment, so _grp gets the default of 0. GetEnumerator
            // sends _grupo directly instead.
            _grp = _grupo;
            _cmd = CMD;
            this.dummyBytes = new byte[0];
            // The length of 4 covers group, command, reader and packet number. DummyBytes is empty
            // by default.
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
            // The group byte comes from Grupo at the time of enumeration, so Grupo must be set
            // before the message is built.
            yield return _grupo;
            yield return _cmd;            
            yield return _leitor;
            yield return _numPac;

            foreach (byte dummyByte in this.dummyBytes)
                yield return dummyByte;
        }

    }
}
