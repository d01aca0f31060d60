/*
 * Builds a request, group 11 and command 8, that lists employees to delete by PIS. AddEmpregado
 * queues up to 100 ConfigEmpregado entries and counts them in _reg_msg, and setRegTotal stores the
 * overall total. GetEnumerator emits the group and command, then the total as two bytes with the
 * high byte first, then six PIS bytes for each queued entry in the order they were added. The
 * index and the per-message count are kept for callers but are not written to the byte stream.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Collections;

namespace BrimeNo.Framework.Comunicacao.MsgTcp.MsgTcpRep
{
    public class MsgTCPAplicacaoRegistroEmpregadosExclusaoRepPlus : MsgTcpAplicacaoBase
    {
        private const byte GRP = 11;
        private const byte CMD = 8;
        /// <summary>
        /// Starts as two zero bytes, so enumerating before setRegTotal sends a total of 0, 0.
        /// </summary>
        private byte[] _reg_total;
        private byte[] _reg_msg;
        private byte[] _index;
        private List<ConfigEmpregado> _lstConfigEmpregado;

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

        /// <summary>
        /// Construtor de MsgTCPAplicacaoRegistroEmpregadosExclusaoRepPlus
        /// </summary>
        public MsgTCPAplicacaoRegistroEmpregadosExclusaoRepPlus()
        {
            InitConfigRegistroEmpregados();
        }

        /// <summary>
        /// Metodo que inicializa MsgTCPAplicacaoRegistroEmpregadosExclusaoRepPlus
        /// </summary>
        private void InitConfigRegistroEmpregados()
        {
            _lstConfigEmpregado = new List<ConfigEmpregado>();
            _reg_msg = new byte[2];
            _reg_total = new byte[2];
            _index = new byte[2];

            _grp = GRP;
            _cmd = CMD;

            // 604 equals 2 header bytes, plus 2 total bytes, plus 100 six-byte PIS entries, which
            // is the cap enforced in AddEmpregado.
            _tamanhoMsg = 604;

            // Replaces the zeroed array above, so the index starts at 1.
            _index = BitConverter.GetBytes((UInt16)1);
        }

        public override IEnumerator GetEnumerator()
        {
            yield return _grp;
            yield return _cmd;
            // Sends the high byte first. With a little-endian BitConverter, a total of 300
            // (0x012C) is stored as {0x2C, 0x01} and sent as 0x01, 0x2C.
            yield return _reg_total[1];
            yield return _reg_total[0];

            foreach (ConfigEmpregado configEmpregado in _lstConfigEmpregado)
            {
                foreach (byte pisConfig in configEmpregado.PIS)
                    yield return pisConfig;
            }
        }

        /// <summary>
        /// Método para carregar dados do empregado
        /// </summary>
        /// <param name="configEmpregado"></param>
        /// <returns></returns>
        public bool AddEmpregado(ConfigEmpregado configEmpregado)
        {
            bool retorno = false;

            // A 101st entry is refused and false is returned, leaving both the list and the count
            // unchanged.
            if (_lstConfigEmpregado.Count < 100)
            {
                _lstConfigEmpregado.Add(configEmpregado);
                // The count round-trips through BitConverter, so _reg_msg stays equal to the list
                // size.
                UInt16 atual = BitConverter.ToUInt16(_reg_msg, 0);
                atual++;
                _reg_msg = BitConverter.GetBytes(atual);
                retorno = true;
            }

            return retorno;
        }

        /// <summary>
        /// Informa o número total de registros que serão enviados.
        /// </summary>
        /// <param name="totalRegistros">Número de registros encontrados no banco de dados.</param>
        public void setRegTotal(int totalRegistros)
        {
            // The cast keeps only the low 16 bits, so 70000 would be sent as 4464.
            _reg_total = BitConverter.GetBytes((UInt16)totalRegistros);
        }

        /// <summary>
        /// Informa qual é a página que está sendo enviada na mensagem
        /// </summary>
        public void setIndex(int indice)
        {
            _index = BitConverter.GetBytes((UInt16)indice);
        }

        /// <summary>
        /// Retorna quantos registros foram carregados na mensagem
        /// </summary>
        /// <returns>quantos registros foram carregados na mensagem</returns>
        public int getRegMsg()
        {
            try
            {
                return BitConverter.ToInt16(_reg_msg, 0);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Dados do empregado a ser excluído
        /// </summary>
        public class ConfigEmpregado
        {
            public byte[] PIS;
            public ConfigEmpregado()
            {
                InitConfigEmpregado();
            }

            public ConfigEmpregado(string _pis)
            {
                InitConfigEmpregado();
                // Removes dots and dashes, then left-pads to 12 characters. For example,
                // "123.4567.890-1" becomes "012345678901".
                _pis = _pis.Replace(".", string.Empty).Replace("-", string.Empty).PadLeft(12, '0');
                for (int i = 0; i < 6; i++)
                {
                    string caracter = _pis.Substring(i * 2, 2);
                    // Each pair of characters is read as hex, so the example gives the bytes 01 23
                    // 45 67 89 01. Characters after the twelfth are ignored, and a non-hex pair
                    // throws FormatException.
                    PIS[i] = byte.Parse(caracter, System.Globalization.NumberStyles.HexNumber);
                }
            }

            private void InitConfigEmpregado()
            {
                PIS = new byte[6];
            }
        }
    }

}
