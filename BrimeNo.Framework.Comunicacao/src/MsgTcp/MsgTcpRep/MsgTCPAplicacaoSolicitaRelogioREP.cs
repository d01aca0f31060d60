/// <summary>
/// Mensagem que estabelece uma troca de informações entre um terminal de comunicação e uma ponto para receber o registro de mão livre.
/// Submundo: REP
/// Utilize essa classe para enviar ao REP explicitamente uma mensagem de solicitação do Relógio.
/// </summary>
namespace BrimeNo.Framework.Comunicacao.MsgTcp.MsgTcpRep
{
    /// <summary>
    /// Request for the clock terminal's clock. Only the group and command bytes are sent, so the
    /// declared length is 2.
    /// </summary>
    public class MsgTCPAplicacaoSolicitaRelogioREP : MsgTcpAplicacaoBase
    {
        private const byte GRP = 0xFA;
        private const byte CMD = 0x00;

        private byte[] dummyBytes;       
        public byte[] DummyBytes
        {
            get { return dummyBytes; }
            set { dummyBytes = value; }
        }

        /// <summary>
        /// Construtor
        /// </summary>
        public MsgTCPAplicacaoSolicitaRelogioREP()
        {
            this.InitSolicRelogioREP();            
            // DummyBytes starts empty. GetEnumerator here never emits it, so setting it does not
            // change the datagram.
            this.dummyBytes = new byte[0];
        }

        /// <summary>
        /// Carregar os atributos do solicita relógio REP.
        /// </summary>
        public override System.Collections.IEnumerator GetEnumerator()
        {
            // The order is group, then command. It must match _tamanhoMsg = 2 set in
            // InitSolicRelogioREP.
            yield return this._grp;
            yield return this._cmd;
        }

        /// <summary>
        /// Inicializar os parâmetros do objeto.
        /// </summary>
        private void InitSolicRelogioREP()
        {
            _grp = GRP;
            _cmd = CMD;
            _tamanhoMsg = 2;
        }
        
    }
}
