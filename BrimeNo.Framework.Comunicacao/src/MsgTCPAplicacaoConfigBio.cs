using System.Collections.Generic;
using System.Collections;

namespace BrimeNo.Framework.Comunicacao
{
    /// <summary>
    /// Comando que envia ao equipamento todas as configurações possíveis de configurações biométricas do produto. Nele não
    /// pode ter o comando Sensibilidade e QualidadeCaptura pois o Grupo e o Comando estão embutidos na mensagem. Caso necessite
    /// alterar sensibilidade será necessário enviar outros comandos ao produto.
    /// </summary>
    public class MsgTcpAplicacaoConfigBio : MsgTcpAplicacaoBase
    {
        /// <summary>
        /// Command 1 is only kept for firmware 2.24. The full constructor changes it to 4 for every
        /// other version.
        /// </summary>
        private const byte GRP = 19;
        private const byte CMD = 1;

        //Constantes Especiais
        private const byte LEITOR_S1 = 0;
        private const byte LEITOR_S2 = 1;

        private byte[] dummyBytes;
        private byte _leitor;
        private byte _segIdent;
        private byte _segVerif;
        private byte _filtro;
        private byte _capt;
        private byte _timeOut;
        private byte _LFD;

        //Tinha informações de versão no App, assim pude trazer a verificação pra cá
        private int _versaoFW;
        private int _versaoBaixaFW;
        private int _modeloFIM;

        #region Propriedades
        public byte[] DummyBytes
        {
            get { return dummyBytes; }
            set { dummyBytes = value; }
        }

        /// <summary>
        /// Construtor de MsgTcpAplicacaoConfigBio... Quando a versão do firmware é 2.24 ele tem dois bytes a menos na msg, seguindo regra
        /// criada no App
        /// </summary>
        public MsgTcpAplicacaoConfigBio(byte bioLeitor, byte bioCaptura, byte bioFiltro, byte bioVerif, byte bioIdent, byte bioTimeout, byte bioLFD, int versaoFW, int versaoBaixaFW, int modeloFIM)
        {
            _grp = GRP;
            _cmd = CMD;
            _leitor = bioLeitor;
            _capt = bioCaptura;
            _filtro = bioFiltro;
            _segVerif = bioVerif;
            _segIdent = bioIdent;
            _timeOut = bioTimeout;
            
            //Versao pequeno 3.0 não tem o LFD
            if (modeloFIM == 0)
            {
                _LFD = bioLFD;
            }

            //Variaveis para vrificar no IEnumerator
            _versaoFW = versaoFW;
            _versaoBaixaFW = versaoBaixaFW;
            _modeloFIM = modeloFIM;

            dummyBytes = new byte[0];

            // Pra versão 2.24 o leitor não tem a propriedade de time out
            if (_versaoFW == 2 && _versaoBaixaFW == 24)
            {
                // Seven bytes: group, command and five configuration bytes.
                _tamanhoMsg = 7;
            }
            // Pra versão diferente troca o comando da mensagem e o tamanho
            else
            {
                _cmd = 4;
                // Nine bytes: the seven above plus time-out and LFD.
                _tamanhoMsg = 9;
            }
        }

        /// <summary>
        /// Leaves the firmware fields at 0, so the enumerator's version check treats this as a
        /// non-2.24 message.
        /// </summary>
        public MsgTcpAplicacaoConfigBio()
        {
            _grp = GRP;
            _cmd = 4;
            dummyBytes = new byte[0];
            _tamanhoMsg = 9;
        }

        /// <summary>
        /// Seleção do leitor que será alterado o valor de sensibilidade.
        /// </summary>
        public byte Leitor
        {
            get { return _leitor; }
            set { _leitor = value; }
        }

        public byte SegIden
        {
            get { return _segIdent; }
            set { _segIdent = value; }
        }

        public byte SegVerif
        {
            get { return _segVerif; }
            set { _segVerif = value; }
        }

        /// <summary>
        /// Nível de filtro para captura do sensor
        /// </summary>
        public byte Filtro
        {
            get { return _filtro; }
            set { _filtro = value; }
        }

        /// <summary>
        /// Qualidade de captura - Não funcionando nos primeiros modelos do Rep+
        /// </summary>
        public byte Capt
        {
            get { return _capt; }
            set { _capt = value; }
        }

        public byte TimeOut
        {
            get { return _timeOut; }
            set { _timeOut = value; }
        }

        public int VersaoFW
        {
            get { return _versaoFW; }
            set { _versaoFW = value; }
        }

        public int ModeloFIM
        {
            get { return _modeloFIM; }
            set { _modeloFIM = value; }
        }

        public byte LFD
        {
            get { return _LFD; }
            set { _LFD = value; }
        }

        #endregion

        #region Métodos 

        /// <summary>
        /// The trailing bytes depend on the stored firmware version, not on _cmd. Changing VersaoFW
        /// after construction changes the bytes but not the command or the size.
        /// </summary>
        public override IEnumerator GetEnumerator()
        {
            yield return _grp;
            yield return _cmd;
            yield return _leitor;
            yield return _segIdent;
            yield return _segVerif;
            yield return _filtro;
            yield return _capt;
           
            // Pra versão 2.24 o leitor não tem a propriedade de time out nem o _LFD
            if (_versaoFW != 2 || _versaoBaixaFW != 24)
            {
                yield return _timeOut;
                yield return _LFD;
            }
            
            foreach (byte b in dummyBytes)
                yield return b;

        }
        #endregion

        
    }
}
