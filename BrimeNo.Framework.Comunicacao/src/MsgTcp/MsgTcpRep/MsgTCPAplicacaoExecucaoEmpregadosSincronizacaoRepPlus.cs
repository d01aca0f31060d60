/*
 * Builds a four-byte request with group 0x0B and command 0x04 that carries a 16-bit total. The
 * constructor fills every field. setRegTotal and setIndex replace the stored arrays with ushort
 * bytes in BitConverter order. GetEnumerator writes only the group, the command and the total,
 * high byte first. The index and the per-message count are kept in the object and exposed through
 * properties, but they are not part of the enumerated bytes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace BrimeNo.Framework.Comunicacao.MsgTcp.MsgTcpRep
{
    public class MsgTCPAplicacaoExecucaoEmpregadosSincronizacaoRepPlus : MsgTcpAplicacaoBase
    {
        private const byte GRP = 0x0B;
        private const byte CMD = 0x04;

        private byte[] _reg_total;
        private byte[] _reg_msg;
        private byte[] _index;

        public byte[] RegTotal
        {
            get { return _reg_total; }
        }
        public byte[] RegMsg
        {
            get { return _reg_msg; }
        }
        public byte[] Index
        {
            get { return _index; }
        }

        private List<ConfigEmpregado> _lstConfigEmpregado;

        public MsgTCPAplicacaoExecucaoEmpregadosSincronizacaoRepPlus()
        {
            InitConfigRegistroEmpregados();
        }
        private void InitConfigRegistroEmpregados()
        {
            _lstConfigEmpregado = new List<MsgTCPAplicacaoExecucaoEmpregadosSincronizacaoRepPlus.ConfigEmpregado>();

            _reg_msg = new byte[2];
            _reg_total = new byte[2];
            _index = new byte[2];
            _grp = MsgTCPAplicacaoExecucaoEmpregadosSincronizacaoRepPlus.GRP;
            _cmd = MsgTCPAplicacaoExecucaoEmpregadosSincronizacaoRepPlus.CMD;
            // Four counts the group byte, the command byte and the two bytes of the total that
            // GetEnumerator yields.
            _tamanhoMsg = 4;
            // The index starts at 1 until setIndex is called.
            _index = BitConverter.GetBytes((ushort)1);
        }

        public override IEnumerator GetEnumerator()
        {
            yield return _grp; //byte 0
            yield return _cmd; //byte 1

            // BitConverter gives the low byte first on a little-endian host, so index 1 is yielded
            // first to put the total in big-endian order: 300 (0x012C) goes out as 01 2C.
            yield return _reg_total[1]; //byte 2-3
            yield return _reg_total[0];

        }

        public void setRegTotal(int totalRegistros)
        {
            // The cast keeps only the low 16 bits, so 70000 is stored as 4464.
            _reg_total = BitConverter.GetBytes((ushort)totalRegistros);
        }
        public void setIndex(int indice)
        {
            _index = BitConverter.GetBytes((ushort)indice);
        }

        public int getRegMsg()
        {
            try
            {
                int retorno;
                retorno = BitConverter.ToInt16(_reg_msg, 0);
                return retorno;
            }
            catch (Exception e)
            {
                throw e;
            }
        }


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
