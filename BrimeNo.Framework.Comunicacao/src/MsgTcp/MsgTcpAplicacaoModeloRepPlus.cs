/*
 * Carries the terminal model as a Rep+ message serialized as group 0x0e, command 0x0c and the
 * encoded model text.
 */
using System.Collections.Generic;
using System.Text;

namespace BrimeNo.Framework.Comunicacao.MsgTcp
{
    public class MsgTcpAplicacaoModeloRepPlus : MsgTcpAplicacaoBase
    {
        private const byte GRP = 0x0e;
        private const byte CMD = 0x0c;

        // Membros
        private byte[] _modelo;

        // Propriedades
        public byte[] MODELO
        {
            get { return _modelo; }
            set { _modelo = value; }
        }

        /// <summary>
        /// Construtor para MsgTcpAplicacaoModeloRepPlus
        /// </summary>
        /// <param name="modeloRep">Modelo do REP</param>
        public MsgTcpAplicacaoModeloRepPlus(string modeloRep)
        {
            _grp = GRP;
            _cmd = CMD;
            _tamanhoMsg = 18;   // 16 bytes de conteúdo + 2 bytes de grp e cmd.

            // Encoding.Default depends on the machine; the declared length of 18 fits only a model
            // that encodes to exactly 16 bytes, as more bytes overflow the space Envelope reserves
            // and fewer leave zeros there.
            _modelo = Encoding.Default.GetBytes(modeloRep);
        }

        public override System.Collections.IEnumerator GetEnumerator()
        {
            yield return _grp;
            yield return _cmd;

            byte _temp;
            for (int i = 0; i < _modelo.Length; i++)
            {
                _temp = _modelo[i];
                yield return _temp;
            }
        }
    }
}
