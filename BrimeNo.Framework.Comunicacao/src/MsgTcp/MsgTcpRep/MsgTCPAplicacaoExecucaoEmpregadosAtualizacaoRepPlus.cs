/*
 * Builds the four-byte message (group 11, command 7) that carries a total record count for an
 * employee update. The constructor sets the header and an index of 1. setRegTotal, setRegMsg and
 * setIndex each store their value as two bytes. GetEnumerator writes the header and then only the
 * total. The message count and index are kept for the caller through RegMsg, Index and getRegMsg
 * and are not part of the emitted bytes.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace BrimeNo.Framework.Comunicacao.MsgTcp.MsgTcpRep
{
    public class MsgTCPAplicacaoExecucaoEmpregadosAtualizacaoRepPlus : MsgTcpAplicacaoBase
    {
        private const byte GRP = 11;
        private const byte CMD = 7;
        private byte[] _reg_total;
        private byte[] _reg_msg;
        private byte[] _index;

        private List<ConfigEmpregado> _lstConfigEmpregado;

        public byte[] RegTotal { get { return _reg_total; } }
        public byte[] RegMsg { get { return _reg_msg; } }
        public byte[] Index { get { return _index; } }

        public MsgTCPAplicacaoExecucaoEmpregadosAtualizacaoRepPlus()
        {
            InitConfigRegistroEmpregados();
        }

        void InitConfigRegistroEmpregados()
        {
            _lstConfigEmpregado = new List<ConfigEmpregado>();

            _reg_msg = new byte[2];
            _reg_total = new byte[2];
            _index = new byte[2];

            _grp = GRP;
            _cmd = CMD;

            // Matches what GetEnumerator yields: group, command and the two bytes of the total.
            _tamanhoMsg = 4;

            this._index = BitConverter.GetBytes((ushort)1);

        }

        /// <summary>
        /// Retorna a enumeração de bytes do objeto.
        /// </summary>
        /// <returns>Enumerador de bytes</returns>
        public override IEnumerator GetEnumerator()
        {
            yield return _grp;
            yield return _cmd;
            // BitConverter stores bytes in machine order, so on a little-endian host index 1 is
            // the high byte and the total goes out high byte first. For example, 300 is stored as
            // 0x2C, 0x01 and emitted as 0x01, 0x2C.
            yield return this._reg_total[1];
            yield return this._reg_total[0];
        }

        public void setRegTotal(int totalRegistros)
        {
            // The cast to ushort keeps only the low 16 bits, so a total of 70000 is stored as
            // 4464.
            _reg_total = BitConverter.GetBytes((ushort)totalRegistros);
        }

        public void setRegMsg(int totalRegistros)
        {
            _reg_msg = BitConverter.GetBytes((ushort)totalRegistros);
        }

        public void setIndex(int indice)
        {
            _index = BitConverter.GetBytes((ushort)indice);
        }

        public int getRegMsg()
        {
            try
            {
                return BitConverter.ToInt16(_reg_msg, 0);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// Configuração de cada empregado
        /// </summary>
        public class ConfigEmpregado
        {
            public ConfigEmpregado()
            {
                InitConfigEmpregado();
            }

            private void InitConfigEmpregado()
            {
            }
        }
    }
}
