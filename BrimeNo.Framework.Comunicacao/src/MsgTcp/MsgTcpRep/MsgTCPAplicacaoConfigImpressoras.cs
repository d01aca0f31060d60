using System.Collections;
using System.Collections.Generic;

namespace BrimeNo.Framework.Comunicacao.MsgTcp.MsgTcpRep
{
    /// <summary>
    /// Classe que define a mensagem de configuração das impressoras nos terminais Rep+
    /// </summary>
    public class MsgTCPAplicacaoConfigImpressoras : MsgTcpAplicacaoBase
    {
        private const byte GRP = 0x0E;
        private const byte CMD = 0x0A;

        /// <summary>
        /// Each setting is one byte, and it is sent as given with no range check.
        /// </summary>
        private byte _impressora1, _impressora2;

        //Propriedades
        public byte Impressora1
        {
            get { return _impressora1; }
            set { _impressora1 = value; }
        }

        public byte Impressora2
        {
            get { return _impressora2; }
            set { _impressora2 = value; }
        }

        /// <summary>
        /// Construtor que inicializa as impressoras default nos terminais RepPlus
        /// </summary>
        public MsgTCPAplicacaoConfigImpressoras()
        {
            InitConfigGeral();        
        }

        /// <summary>
        /// Construtor que permite informar as impressoras a serem setadas nos terminais RepPlus
        /// </summary>
        /// <param name="impressora1">Impressora que imprime na RAM - 1: normal, 2: retrato</param>
        /// <param name="impressora2">Impressora que imprime na ROM - 1: normal, 2: retrato</param>
        public MsgTCPAplicacaoConfigImpressoras(byte impressora1, byte impressora2)
        {
            InitConfigGeral();        
            _impressora1 = impressora1;
            _impressora2 = impressora2;
        }

        public override IEnumerator GetEnumerator()
        {
            yield return _grp;
            yield return _cmd;
            yield return _impressora1;
            yield return _impressora2;
        }

        /// <summary>
        /// Inicializa as variáveis para essa mensagem de configuração de impressoras
        /// </summary>
        private void InitConfigGeral()
        {
            _grp = GRP;
            _cmd = CMD;
            // Four bytes: group, command and the two printer settings. Keep this in step with
            // GetEnumerator.
            _tamanhoMsg = 4;
            _impressora1 = 4;
            _impressora2 = 0;
        }
    }
}
