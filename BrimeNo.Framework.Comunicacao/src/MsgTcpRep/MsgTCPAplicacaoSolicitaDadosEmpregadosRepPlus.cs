using System;
using System.Collections.Generic;
using System.Text;


namespace BrimeNo.Framework.Comunicacao.MsgTcpRep
{
    /// <summary>
    /// Asks for one employee's data by a 16-bit index, sent as MSB then LSB.
    /// </summary>
    public class MsgTCPAplicacaoSolicitaDadosEmpregadosRepPlus : MsgTcpAplicacaoBase
    {
        /// <summary>
        /// Grupo da mensagem de solicitar dados do empregado
        /// </summary>
        private const byte GRP = 0x0B;
        /// <summary>
        /// Comando da mensagem de solicitar dados do empregado
        /// </summary>
        private const byte CMD = 0x05;
        /// <summary>
        /// Posição do MSB index no array index
        /// </summary>
        private const byte INDEX_MSB = 0x01;
        /// <summary>
        /// Posição do LSB index no array index
        /// </summary>
        private const byte INDEX_LSB = 0x00;
        /// <summary>
        /// Array de bytes para o array index (informar no REP qual empregado está
        /// sendo solicitado - Cadastrar / Cancelar)
        /// </summary>
        private byte[] _index;

        private byte[] dummyBytes;
        /// <summary>
        /// Propriedade que retorna o array de bytes index
        /// </summary>
        public byte[] Index
        {
            get { return _index; }
            set { _index = value; }
        }

        public byte[] DummyBytes
        {
            get { return dummyBytes; }
            set { dummyBytes = value; }
        }
        
        /// <summary>
        /// Construtor para a classe MsgTCPAplicacaoSolicitaDadosEmpregados
        /// </summary>
        public MsgTCPAplicacaoSolicitaDadosEmpregadosRepPlus()
        {
            InitConfigSolicitaDadosEmpregados();
        }

        /// <summary>
        /// Construtor para a classe MsgTCPAplicacaoSolicitaDadosEmpregados
        /// </summary>
        /// <param name="index">índice</param>
        public MsgTCPAplicacaoSolicitaDadosEmpregadosRepPlus(UInt16 index)
        {
            InitConfigSolicitaDadosEmpregados();
            // BitConverter gives little-endian bytes, so index 1 holds the MSB. For example,
            // 0x0102 is sent as 01 02.
            _index = System.BitConverter.GetBytes(index);
        }
        /// <summary>
        /// Implementação para iteração com a classe do gerador de elementos da mensagem
        /// </summary>
        /// <returns>Iterador</returns>
        public override System.Collections.IEnumerator GetEnumerator()
        {
            yield return _grp;
            yield return _cmd;
            yield return _index[INDEX_MSB];
            yield return _index[INDEX_LSB];

            byte _temp;
            for (int i = 0; i < dummyBytes.Length; i++)
            {
                _temp = dummyBytes[i];
                yield return _temp;
            }
        }

        /// <summary>
        /// Inicializa as configurações da mensagem na solicitação de cancelar dados do empregado
        /// </summary>
        private void InitConfigSolicitaDadosEmpregados()
        {
            _grp = GRP;
            _cmd = CMD;
            _index = new byte[2];
            dummyBytes = new byte[0];
            // Counts only the four fixed bytes. Non-empty DummyBytes would overflow the envelope
            // buffer.
            _tamanhoMsg = 4;
        }


        /// <summary>
        /// The int is cast to UInt16, so values outside 0 to 65535 wrap around. For example, 65537
        /// is sent as index 1.
        /// </summary>
        public void setIndex(int index)
        {
            _index = System.BitConverter.GetBytes((UInt16)index);
        }
    }
}
