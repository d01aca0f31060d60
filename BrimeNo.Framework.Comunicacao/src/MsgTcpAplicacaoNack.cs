using System.Collections.Generic;

namespace BrimeNo.Framework.Comunicacao
{
    /// <summary>
    /// Representa o NACK das mensages TCP de Aplicação recebidas pelo EIT.
    /// </summary>
    public class MsgTcpAplicacaoNack : MsgTcpAplicacaoBase
    {
        /// <summary>
        /// Rejection reply with no payload: only group 0x00 and command 0x01.
        /// </summary>
        private const byte GRP = 0x00;
        private const byte CMD = 0x01;

        /// <summary>
        /// Construtor da classe. 
        /// </summary>
        public MsgTcpAplicacaoNack() {
            _grp = GRP;
            _cmd = CMD;
            // Two bytes, matching the two values yielded.
            _tamanhoMsg = 0x02;
        }

        /// <summary>
        /// Coloca os bytes na stream num ordem definida pela aplicação.
        /// </summary>
        /// <returns></returns>
        public override System.Collections.IEnumerator GetEnumerator()
        {
            //Grupo
            yield return _grp;

            //Comando
            yield return _cmd;
        }
        
    }
}
