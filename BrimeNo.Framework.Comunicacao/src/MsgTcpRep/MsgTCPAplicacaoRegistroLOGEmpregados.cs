/*
 * Builds the employee log message, group 4 command 4. It starts with an 8-byte header: group,
 * command, then three 2-byte counters for total records, records in this message and start index.
 * After the header come 59-byte entries of operation, 6-byte PIS and 52-byte name. Callers set the
 * total and index, add up to 14 entries through AddConfigLOG, which also bumps the per-message
 * counter, and then enumerate the bytes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace BrimeNo.Framework.Comunicacao.MsgTcpRep
{
    public class MsgTCPAplicacaoRegistroLOGEmpregados : MsgTcpAplicacaoBase
    {
        #region Variaveis

        private const byte GRP = 4;
        private const byte CMD = 4;

        #endregion

        #region Membros

        private byte[] _reg_total;
        private byte[] _reg_msg;
        private byte[] _index;

        private List<ConfigLOG> _lstConfigLOG;
        #endregion

        #region Propriedades

        public byte[] RegTotal
        {
            get {return _reg_total; }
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
        /// Replacing the list does not touch _reg_msg or apply the 14-entry cap; only AddConfigLOG
        /// keeps both.
        /// </summary>
        public List<ConfigLOG> lstConfiLOG
        {
            get { return _lstConfigLOG; }
            set { _lstConfigLOG = value; }
        }
        #endregion

        #region Construtor

        public MsgTCPAplicacaoRegistroLOGEmpregados()
        {
            InitConfigEnviaLogEmpregados();
        }

        /// <summary>
        /// This method is public, so calling it again discards added entries and zeroes all three
        /// counters.
        /// </summary>
        public void InitConfigEnviaLogEmpregados()
        {
            _lstConfigLOG = new List<ConfigLOG>();
            _reg_msg = new byte[2];
            _reg_total = new byte[2];
            _index = new byte[2];

            _grp = GRP;
            _cmd = CMD;
            // 834 bytes is the size with all 14 entries. It does not shrink when fewer entries are
            // added.
            _tamanhoMsg = 8 + (14 * 59);
        }
        #endregion

        #region Funcoes

        public override IEnumerator GetEnumerator()
        {
            yield return _grp;
            yield return _cmd;

            // The counters come from BitConverter, so on a little-endian machine index 1 is the
            // high byte and each pair goes out high byte first. For example, setRegTotal(300)
            // stores {0x2C, 0x01} and writes 0x01, 0x2C.
            yield return _reg_total[1];//Qtd Total de registros
            yield return _reg_total[0];

            yield return _reg_msg[1];//Qtd de registro por mensagem
            yield return _reg_msg[0];

            yield return _index[1];//Index de onde começa o registro
            yield return _index[0];


            // Each entry is written as operation, PIS, then name (52 bytes).
            foreach (ConfigLOG configLOG in _lstConfigLOG)
            {
                yield return configLOG.Operacao;
                foreach (byte pis in configLOG.PIS)
                {
                    yield return pis;
                }
                foreach (byte nome in configLOG.NOME)
                {
                    yield return nome;
                }
            }
        }

        public bool AddConfigLOG(ConfigLOG configLOG)
        {
            bool status = false;
            // Returns false once 14 entries are held. The counter round-trips through the same
            // BitConverter byte order, so it simply counts 0, 1, 2 and so on.
            if (_lstConfigLOG.Count < 14)
            {
                _lstConfigLOG.Add(configLOG);
                ushort regMsg = BitConverter.ToUInt16(_reg_msg, 0);
                regMsg++;
                _reg_msg = BitConverter.GetBytes(regMsg);
                status = true;
            }
            return status;
        }

        public void setRegTotal(int totalRegistros)
        {
            // The cast keeps only the low 16 bits, so 70000 becomes 4464; setIndex behaves the
            // same way.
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
                return BitConverter.ToInt16(_reg_msg, 0);
            }

            catch (Exception e)
            {
                throw e;
            }            
        }
        #endregion

        #region Classes Internas

        public class ConfigLOG
        {
            #region Membros

            private byte _operacao;
            private byte[] _pis;
            private byte[] _nome;
            #endregion

            #region Propriedades

            public byte Operacao
            {
                get { return _operacao; }
                set { _operacao = value; }
            }

            public byte[] PIS
            {
                get { return _pis; }
                set { _pis = value; }
            }

            public byte[] NOME
            {
                get { return _nome; }
                set { _nome = value; }
            }

            #endregion

            #region Construtor

            /// <summary>
            /// Leaves PIS and NOME zero-filled at their fixed sizes of 6 and 52 bytes.
            /// </summary>
            public ConfigLOG()
            {
                InitConfigLOG();
            }
            public ConfigLOG(byte operacao, string pis, string nome)
            {
                InitConfigLOG();
                // Dots and dashes are stripped, the result is left-padded to 12 characters, and it
                // is read as six hex pairs, so the digits are packed two per byte as written. For
                // example, "123.45678.90-1" becomes "012345678901" and bytes 01 23 45 67 89 01.
                // Characters past the 12th are ignored, and non-hex characters throw
                // FormatException.
                pis = pis.Replace(".", String.Empty).Replace("-", String.Empty).PadLeft(12, '0');
                _operacao = operacao;
                for (int i = 0; i < 6; i++)
                {
                    string bytesStr = pis.Substring(i * 2, 2);
                    PIS[i] = byte.Parse(bytesStr, NumberStyles.HexNumber);
                }

                // The name is padded to 52 characters and its encoded bytes are cut to exactly
                // 52 bytes.
                byte[] nomeBytes = Encoding.Default.GetBytes(nome.PadRight(52, ' ').ToCharArray());
                // Encoding.Default depends on the platform. Where it encodes characters as
                // multiple bytes, fewer than 52 characters fit, and a character can be split at
                // the cut.
                Array.Copy(nomeBytes, _nome, 52);

                
            }

            private void InitConfigLOG()
            {
                _pis = new byte[6];
                _nome = new byte[52];
            }

            #endregion
        }

        #endregion
    }
}
