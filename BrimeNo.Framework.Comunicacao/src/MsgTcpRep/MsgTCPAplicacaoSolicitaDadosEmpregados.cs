using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;

namespace BrimeNo.Framework.Comunicacao.MsgTcpRep
{
    /// <summary>
    /// Caso receba do Rep-Se essa mensagem, devolve os dados do funcionario com o determinado Index.
    /// </summary>
    public class MsgTCPAplicacaoSolicitaDadosEmpregados : MsgTcpAplicacaoBase
    {
        private const byte GRP = 0x04;
        private const byte CMD = 0x05;
        /// <summary>
        /// These are positions in the array that BitConverter returns, not byte values. On a
        /// little-endian machine the high byte sits at position 1.
        /// </summary>
        private const byte INDEX_MSB = 0x01;
        private const byte INDEX_LSB = 0x00;

        private byte[] _index;
        private byte[] dummyBytes;

        /// <summary>
        /// Retorna ou atribui o indice de consulta. Index ao qual caberá delimitar os funcionarios que serão retornados.
        /// </summary>
        public byte[] Index
        {
            get { return _index; }
            set { _index = value; }
        }

        /// <summary>
        /// Retorna ou atribui o campo DummyBytes da mensagem
        /// </summary>
        public byte[] DummyBytes
        {
            get { return dummyBytes; }
            set { dummyBytes = value; }
        }

        /// <summary>
        /// Cosntrutor da Classe
        /// </summary>
        public MsgTCPAplicacaoSolicitaDadosEmpregados() : base()
        {
            InitConfigSolicitaDadosEmpregados();
        }

        /// <summary>
        /// Construtor da Classe
        /// </summary>
        /// <param name="index"> Indice a ser retornado</param>
        public MsgTCPAplicacaoSolicitaDadosEmpregados(ushort index)
            : base()
        {
            InitConfigSolicitaDadosEmpregados();
            // The index starts as two zero bytes and is replaced here with the machine-order bytes
            // of the value.
            this._index = BitConverter.GetBytes(index);
        }

        public override IEnumerator GetEnumerator()
        {
            yield return _grp;
            yield return _cmd;
            // The index goes out high byte first. For example, index 0x0102 gives bytes 0x01, 0x02
            // on the wire.
            yield return _index[INDEX_MSB];
            yield return _index[INDEX_LSB];

            foreach (byte item in dummyBytes)
            {
                yield return item;
            }
        }

        private void InitConfigSolicitaDadosEmpregados()
        {
            _grp = GRP;
            _cmd = CMD;
            _index = new byte[2];
            dummyBytes = new byte[0];
            // The length is 4: group, command and the two index bytes.
            _tamanhoMsg = 4;
        }
    
        /// <summary>
        /// The cast to ushort keeps only the low 16 bits. For example, 70000 becomes 4464, and -1
        /// becomes 65535.
        /// </summary>
        public void setIndex (int index) {
            _index = BitConverter.GetBytes((ushort)index);
        }

    }
}
