using System.Collections.Generic;
using System.Collections;

namespace BrimeNo.Framework.Comunicacao
{
    /// <summary>
    /// Mensagem que solicita ao relógio informações importantes sobre a trilogia do Relógio e seus dedos.
    /// </summary>
    /// <remarks>
    /// A mensagem tem role nos dois lados (entrada e saida), pois, dependendo do comando, faz um papel diferente.
    /// Por exemplo, se tiver o comando QTD_DEDOS_CADASTRADOS, tem que preencher as propriedades Leitor e Info.
    /// Mas se quiser o comando QTD_MAX_TEMPLATES é só preencher o Leitor e desconsidera a Info.
    /// </remarks>
    public class MsgTcpAplicacaoSolicitaInformacaoBioRepPlus : MsgTcpAplicacaoBase
    {
        /// <summary>
        /// These constants are not used. The group and command sent come from GrupoTemplates and
        /// Comando.
        /// </summary>
        private const byte GRP = 12;
        private const byte CMD = 0;

        private byte _info;
        private byte _leitor;
        private byte _grupoTemplates;
        private byte _comando;
        public byte GrupoTemplates
        {
            get { return _grupoTemplates; }
            set { _grupoTemplates = value; }
        }

        public byte Comando
        {
            get { return _comando; }
            set { _comando = value; }
        }
        //apenas para não deixar zerar a mensagem.
        private byte[] dummyBytes;
        public byte[] DummyBytes
        {
            get { return dummyBytes; }
            set { dummyBytes = value; }
        }

        /// <summary>
        /// Construtor de MsgTcpAplicacaoSolicitaInformacaoBioRepPlus
        /// </summary>
        public MsgTcpAplicacaoSolicitaInformacaoBioRepPlus()
        {
            //Identificadores da mensagem
            _grp = _grupoTemplates;
            _cmd = _comando;

            //Dummy bytes.
            dummyBytes = new byte[0];

            //Tamanho da mensagem
            _tamanhoMsg = 4;
        }

        /// <summary>
        /// Informa qual leitor que será feita a operação (se for necessário)
        /// </summary>
        public byte Leitor
        {
            get { return _leitor; }
            set { _leitor = value; }
        }

        /// <summary>
        /// Info a ser trazida na operação.
        /// </summary>
        public byte Info
        {
            get { return _info; }
            set { _info = value; }
        }

        #region métodos a serem implementados em subclasses

        /// <summary>
        /// Info is sent before Reader. Both are sent even for commands that ignore Info, so set it
        /// to 0 when it is not used.
        /// </summary>
        public override IEnumerator GetEnumerator()
        {
            yield return _grupoTemplates;
            yield return _comando;
            yield return _info;
            yield return _leitor;
            foreach (byte b in dummyBytes)
                yield return b;
        }

        #endregion
    }
}
