/*
 * Builds the outgoing message that loads up to eight employee records into the device.
 * ConfigEmpregado turns text input into fixed-size byte fields. AddEmpregado queues each record
 * and raises the per-message counter, and GetEnumerator streams a ten-byte header followed by
 * every queued record. Callers set the grand total with setRegTotal and the position with setIndex
 * before enumerating, because GetEnumerator reads both only when the bytes are produced. The
 * counters are kept as BitConverter byte arrays and written element 1 first, which is high byte
 * first on a little-endian machine.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Collections.Generic;
using System.Text;

namespace BrimeNo.Framework.Comunicacao.MsgTcp.MsgTcpRep
{
    public class MsgTCPAplicacaoRegistroEmpregadosAtualizacaoRepPlus : MsgTcpAplicacaoBase
    {
        private const byte GRP = 0x0B;
        private const byte CMD = 0x06;
        /// <summary>
        /// _reg_total, _reg_msg and _index each hold a 16-bit counter in BitConverter byte order;
        /// GetEnumerator reverses that order when it writes them.
        /// </summary>
        private byte[] _reg_total;
        private byte[] _reg_msg;
        private byte[] _index;
        /// <summary>
        /// Records queued by AddEmpregado, capped at eight; with the array sizes from
        /// InitConfigEmpregado each one serializes to 100 bytes.
        /// </summary>
        private List<ConfigEmpregado> _lstConfigEmpregado;
        public byte[] RegTotal { get { return _reg_total; } }
        public byte[] RegMsg { get { return _reg_msg; } }
        public byte[] Index { get { return _index; } }

        #region init

        public MsgTCPAplicacaoRegistroEmpregadosAtualizacaoRepPlus()
        {
            InitConfigRegistroEmpregados();
        }

        void InitConfigRegistroEmpregados()
        {
            _lstConfigEmpregado = new List<ConfigEmpregado>();
            _reg_msg = new byte[2];
            _reg_total = new byte[2];
            _index = new byte[2];
            _grp = 0x0B;
            _cmd = 0x06;
            // 0x32A is 810 bytes: the 10-byte header plus eight records of 6+52+2+16+8+8+8 = 100
            // bytes each, so the size describes a full message however many records were actually
            // added.
            _tamanhoMsg = 0x32a;
            // The index starts at 1 unless setIndex changes it.
            _index = BitConverter.GetBytes((ushort)1);
        }

        public override IEnumerator GetEnumerator()
        {
            yield return _grp;
            yield return _cmd;
            // Writes the total count and then the count in this message, each as element 1 then
            // element 0; on a little-endian machine a total of 300 is stored as 0x2C,0x01 and goes
            // out as 0x01,0x2C.
            yield return _reg_total[1];
            yield return _reg_total[0];

            yield return _reg_msg[1];
            yield return _reg_msg[0];

            // The index is written twice in a row, so it fills four of the ten header bytes.
            yield return _index[1];
            yield return _index[0];

            yield return _index[1];
            yield return _index[0];

            // Each record is written as PIS, Nome, Senha, Nome_exibicao, Cartao, CartaoProx,
            // Teclado, which is not the field declaration order; the byte count follows each
            // array's actual length.
            foreach (ConfigEmpregado config in _lstConfigEmpregado)
            {
                foreach (byte var in config.PIS)
                {
                    yield return var;
                }
                foreach (byte var in config.Nome)
                {
                    yield return var;
                }
                foreach (byte var in config.Senha)
                {
                    yield return var;
                }
                foreach (byte var in config.Nome_exibicao)
                {
                    yield return var;
                }
                foreach (byte var in config.Cartao)
                {
                    yield return var;
                }
                foreach (byte var in config.CartaoProx)
                {
                    yield return var;
                }
                foreach (byte var in config.Teclado)
                {
                    yield return var;
                }
            }
        }
        #endregion

        /// <summary>
        /// Queues a record and increments the in-message counter. Once eight records are held it
        /// returns false and changes neither the list nor the counter.
        /// </summary>
        public bool AddEmpregado(ConfigEmpregado configEmpregado)
        {
            bool valid = false;
            if (_lstConfigEmpregado.Count < 8)
            {
                _lstConfigEmpregado.Add(configEmpregado);
                // The counter goes through BitConverter in both directions, so _reg_msg stays in
                // the byte order that GetEnumerator expects.
                ushort reg_msg = BitConverter.ToUInt16(_reg_msg, 0);
                reg_msg++;
                _reg_msg = BitConverter.GetBytes(reg_msg);
                valid = true;
            }
            return valid;
        }

        public void setRegTotal(int totalRegistros)
        {
            // In an unchecked context the cast keeps only the low 16 bits, so 70000 becomes 4464.
            _reg_total = BitConverter.GetBytes((ushort)totalRegistros);
        }

        public void setIndex(int indice)
        {
            _index = BitConverter.GetBytes((ushort)indice);
        }

        /// <summary>
        /// Reads the in-message counter as a signed 16-bit value; because AddEmpregado caps the
        /// list, it ranges from 0 to 8.
        /// </summary>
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
        /// One employee record held as fixed-width byte fields. The constructors convert text
        /// input, and InitConfigEmpregado supplies the defaults for anything they leave unset.
        /// </summary>
        public class ConfigEmpregado
        {
            public byte[] PIS;
            public byte[] Cartao;
            public byte[] CartaoProx;
            public byte[] Teclado;
            public byte[] Nome;            
            public byte Acao;
            public byte[] Nome_exibicao;
            public byte[] Senha;

            /// <summary>
            /// Leaves every field at the InitConfigEmpregado defaults.
            /// </summary>
            public ConfigEmpregado()
            {
                InitConfigEmpregado();
            }

            /// <summary>
            /// Firmware version 2 takes its own path for the card and keypad fields; every other
            /// version parses them unconditionally. Text shorter than the required digit count is
            /// left-padded with zeros first. Hex parsing throws FormatException on any character
            /// outside 0-9 and A-F.
            /// </summary>
            public ConfigEmpregado(String _acao,
                String _pis, String _cartao, String _cartaoProx, String _nome, String _nome_exibicao, String _senha, bool _verificaBIO, bool _duplaVerificacao, String _teclado, int _versaoFw)
            {
                InitConfigEmpregado();
                // Dots and dashes are removed and the result is left-padded to 12 digits, so
                // "123.45678.90-1" becomes "012345678901".
                _pis = _pis.Replace(".", String.Empty).Replace("-", String.Empty).PadLeft(12, '0');
                _cartao = _cartao.PadLeft(16, '0');
                _cartaoProx = _cartaoProx.PadLeft(16, '0');
                _teclado = _teclado.PadLeft(16, '0');

                _nome = _nome.PadRight(52, Convert.ToChar(0xB0)).Substring(0, 52);

                #region carregando PIS

                // Each pair of digits becomes one byte, so "012345678901" packs into
                // 0x01,0x23,0x45,0x67,0x89,0x01; characters after the twelfth are ignored.
                for (int i = 0; i < 6; i++)
                {
                    string s = _pis.Substring(i * 2, 2);
                    PIS[i] = byte.Parse(s, NumberStyles.HexNumber);

                }
                #endregion

                //Verifica versão do firmware do REP para converter Cartao e CartaoProx no formato string para hexadecimal
                if (_versaoFw == 2)
                {
                    #region carregando Cartao
                    // Int64.Parse accepts only decimal digits here, so a card value containing hex
                    // letters throws before the loop runs. An all-zero value skips the loop and
                    // keeps the 0xB0 fill from InitConfigEmpregado.
                    if (Int64.Parse(_cartao) != 0)
                    {
                        for (Int32 i = 0; i < 8; i++)
                        {
                            String s = _cartao.Substring(i * 2, 2);
                            Cartao[i] = byte.Parse(s, NumberStyles.HexNumber);
                        }
                    }
                    #endregion

                    #region carregando Cartao Proximidade
                    if (Int64.Parse(_cartaoProx) != 0)
                    {
                        for (Int32 i = 0; i < 8; i++)
                        {
                            String s = _cartaoProx.Substring(i * 2, 2);
                            CartaoProx[i] = byte.Parse(s, NumberStyles.HexNumber);
                        }
                    }
                    #endregion

                    #region carregando Senha
                    if (Int64.Parse(_teclado) != 0)
                    {
                        for (Int32 i = 0; i < 8; i++)
                        {
                            String s = _teclado.Substring(i * 2, 2);
                            Teclado[i] = byte.Parse(s, NumberStyles.HexNumber);
                        }
                    }
                    #endregion
                } //fim do if(_versaoFw == 2)
                else //Convertendo char para hexadecimal
                {
                    #region carregando Cartao
                    // Outside version 2 a zero card is parsed like any other value, which gives
                    // eight 0x00 bytes instead of the 0xB0 fill.
                    for (int i = 0; i < 8; i++)
                    {
                        string s = _cartao.Substring(i * 2, 2);
                        Cartao[i] = byte.Parse(s, NumberStyles.HexNumber);
                    }
                    #endregion

                    #region carregando Cartao Proximidade
                    for (int i = 0; i < 8; i++)
                    {
                        string s = _cartaoProx.Substring(i * 2, 2);
                        CartaoProx[i] = byte.Parse(s, NumberStyles.HexNumber);
                    }
                    #endregion

                    #region carregando Senha
                    for (int i = 0; i < 8; i++)
                    {
                        string s = _teclado.Substring(i * 2, 2);
                        Teclado[i] = byte.Parse(s, NumberStyles.HexNumber);
                    }
                    #endregion
                }

                #region Nome
                // Encoding.Default is the system ANSI code page, so the resulting bytes depend on
                // the machine. The name was cut to 52 characters above.
                Nome = Encoding.Default.GetBytes(_nome.ToCharArray());
                #endregion

                #region Nome Exibicao
                // Only as many bytes as the display name has are copied; the rest of the 16-byte
                // field stays zero. Only the first 16 bytes are copied.
                if (_nome_exibicao.ToString().Trim().Length > 0)
                {
                    byte[] b_nome_exibicao = Encoding.Default.GetBytes(_nome_exibicao.ToCharArray());

                    Array.Copy(b_nome_exibicao, 0, Nome_exibicao, 0, Math.Min(b_nome_exibicao.Length, Nome_exibicao.Length));
                }
                #endregion

                #region Senha
                // Biometric or double verification replaces the password with a marker: 0xEE 0xEE
                // for biometric, which wins when both flags are set, and 0xDD 0xDD otherwise.
                if (!_verificaBIO && !_duplaVerificacao)
                {
                    if (_senha.Length > 0)
                    {
                        // A short password is left-padded to four digits, so "123" becomes "0123"
                        // and yields 0x01,0x23; characters after the fourth are ignored.
                        _senha = _senha.PadLeft(4, '0');
                        #region carregando Senha
                        for (int i = 0; i < 2; i++)
                        {
                            string s = _senha.Substring(i * 2, 2);
                            Senha[i] = byte.Parse(s, NumberStyles.HexNumber);
                        }

                        #endregion
                    }
                    else
                    {
                        // An empty password writes 0xFF 0xFF, the same value InitConfigEmpregado
                        // sets.
                        for (int i = 0; i < 2; i++)
                        {
                            Senha[i] = 0xFF;
                        }
                    }

                }
                else
                {
                    for (int i = 0; i < 2; i++)
                    {
                        Senha[i] = _verificaBIO ? (byte)0xEE : (byte)0xDD;
                    }
                }


                #endregion
            }

            /// <summary>
            /// Unlike the other constructor, this one parses the card and keypad fields with no
            /// firmware check, so zero values give 0x00 bytes. It also centers the display name and
            /// marks only the biometric case.
            /// </summary>
            public ConfigEmpregado(String _pis, String _cartao, String _cartaoProx, String _nome, String _nome_exibicao, String _senha, bool _verificaBIO, String _teclado, int _versaoFw)
            {
                InitConfigEmpregado();
                _pis = _pis.Replace(".", String.Empty).Replace("-", String.Empty).PadLeft(12, '0');
                _cartao = _cartao.PadLeft(16, '0');
                _cartaoProx = _cartaoProx.PadLeft(16, '0');
                _nome = _nome.PadRight(52, Convert.ToChar(0xB0)).Substring(0, 52);
                _teclado = _teclado.PadLeft(16, '0');
                // CentralizaNomeExibicao pads the name to at least 16 characters, and the result
                // is then cut to exactly 16.
                _nome_exibicao = CentralizaNomeExibicao(_nome_exibicao);
                _nome_exibicao = _nome_exibicao.PadRight(16, ' ').Substring(0, 16);
                #region carregando PIS
                for (int i = 0; i < 6; i++)
                {
                    string s = _pis.Substring(i * 2, 2);
                    PIS[i] = byte.Parse(s, NumberStyles.HexNumber);

                }
                #endregion

                #region carregando Cartao
                for (int i = 0; i < 8; i++)
                {
                    string s = _cartao.Substring(i * 2, 2);
                    Cartao[i] = byte.Parse(s, NumberStyles.HexNumber);
                }
                #endregion

                #region carregando Cartao Proximidade
                for (int i = 0; i < 8; i++)
                {
                    string s = _cartaoProx.Substring(i * 2, 2);
                    CartaoProx[i] = byte.Parse(s, NumberStyles.HexNumber);
                }
                #endregion

                #region carregando Senha
                for (int i = 0; i < 8; i++)
                {
                    string s = _teclado.Substring(i * 2, 2);
                    Teclado[i] = byte.Parse(s, NumberStyles.HexNumber);
                }
                #endregion

                #region Nome
                Nome = Encoding.Default.GetBytes(_nome.ToCharArray());
                #endregion

                #region Nome Exibicao
                if (_nome_exibicao.ToString().Trim().Length > 0)
                {
                    // The whole encoded array replaces the 16-byte buffer, so its length is
                    // whatever the encoding produces for 16 characters. An empty name arrives here
                    // as sixteen 0xB0 characters, which Trim keeps, so this branch still runs.
                    Nome_exibicao = Encoding.Default.GetBytes(_nome_exibicao.ToCharArray());
                }
                #endregion

                #region Senha
                // Biometric users get 0xEE 0xEE; otherwise the password rules match those of the
                // other constructor.
                if (!_verificaBIO)
                {
                    if (_senha.Length > 0)
                    {
                        _senha = _senha.PadLeft(4, '0');
                        #region carregando Senha
                        for (int i = 0; i < 2; i++)
                        {
                            string s = _senha.Substring(i * 2, 2);
                            Senha[i] = byte.Parse(s, NumberStyles.HexNumber);
                        }

                        #endregion
                    }
                    else
                    {
                        for (int i = 0; i < 2; i++)
                        {
                            Senha[i] = 0xFF;
                        }
                    }

                }
                else
                {
                    for (int i = 0; i < 2; i++)
                    {
                        Senha[i] = 0xEE;
                    }
                }


                #endregion
            }

            /// <summary>
            /// Sets the array sizes that add up to the 100-byte record. The default password is
            /// 0xFF 0xFF and every card and keypad byte is 0xB0; PIS, name and display name start
            /// as zeros.
            /// </summary>
            private void InitConfigEmpregado()
            {
                #region Inicializa matrizes
                PIS = new byte[6];
                Cartao = new byte[8];
                CartaoProx = new byte[8];
                Teclado = new byte[8];
                Nome = new byte[52];
                Nome_exibicao = new byte[16];
                Senha = new byte[2];

                Senha[1] = 0xFF;
                Senha[0] = 0xFF;

                for (int i = 0; i < 8; i++)
                {
                    Cartao[i] = 0xB0;
                }
                for (int i = 0; i < 8; i++)
                {
                    CartaoProx[i] = 0xB0;
                }
                for (int i = 0; i < 8; i++)
                {
                    Teclado[i] = 0xB0;
                }
                #endregion
            }

            /// <summary>
            /// Centers a name in 16 characters by appending a space and then prepending one, so the
            /// right side gets the extra space: "ANA" becomes six spaces, ANA, then seven spaces.
            /// An empty name becomes sixteen 0xB0 characters, and a name of 16 or more characters
            /// comes back unchanged.
            /// </summary>
            private String CentralizaNomeExibicao(String nome)
            {
                StringBuilder sb = new StringBuilder(nome);
                if (nome == String.Empty)
                {
                    while (sb.Length < 16)
                        sb.Append(Convert.ToChar(0xB0));
                }
                else
                {
                    while (sb.Length < 16)
                    {
                        sb.Append(" ");
                        // Stopping right after the append keeps an odd amount of padding from
                        // going past 16.
                        if (sb.Length == 16)
                            return sb.ToString();
                        sb.Insert(0, " ");
                    }
                }
                return sb.ToString();
            }
        }

    }
}
