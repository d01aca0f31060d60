/*
 * Builds a request with group 0x04 and command 0x01 that sends up to ten employee records in one
 * message. Callers build ConfigEmpregado records, which turn text fields into fixed-width bytes,
 * and add them with AddEmpregado, which also counts them. setRegTotal and setIndex fill the other
 * header counts. GetEnumerator then writes an eight-byte header with each count high byte first,
 * followed by each record's 84 bytes in the order PIS, card, name, display name, password.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Globalization;

namespace BrimeNo.Framework.Comunicacao.MsgTcpRep
{
    public class MsgTCPAplicacaoRegistroEmpregados : MsgTcpAplicacaoBase
    {
        private const byte GRP = 0x04;
        private const byte CMD = 0x01;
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

        public MsgTCPAplicacaoRegistroEmpregados()
        {
            InitConfigRegistroEmpregados();
        }
        private void InitConfigRegistroEmpregados()
        {
            _lstConfigEmpregado = new List<MsgTCPAplicacaoRegistroEmpregados.ConfigEmpregado>();

            _reg_msg = new byte[2];
            _reg_total = new byte[2];
            _index = new byte[2];
            _grp = MsgTCPAplicacaoRegistroEmpregados.GRP;
            _cmd = MsgTCPAplicacaoRegistroEmpregados.CMD;
            // 848 is the header plus ten full records: 8 + 10 × 84, where one record is 6 + 8 + 52
            // + 16 + 2 bytes.
            _tamanhoMsg = 848;
            _index = BitConverter.GetBytes((ushort)1);
        }

        public override IEnumerator GetEnumerator()
        {
            yield return _grp; //byte 0
            yield return _cmd; //byte 1

            // Each two-byte count is yielded index 1 first, which turns BitConverter's
            // little-endian bytes into big-endian wire order on a little-endian host.
            yield return _reg_total[1]; //byte 2-3
            yield return _reg_total[0];

            yield return _reg_msg[1]; //byte 4-5
            yield return _reg_msg[0];

            yield return _index[1]; //byte 6-7
            yield return _index[0];

            // The byte offsets noted below apply to the first record; each later record starts 84
            // bytes further on.
            foreach (ConfigEmpregado empregado in _lstConfigEmpregado)
            {
                foreach (byte valor in empregado.PIS) //byte 8
                    yield return valor;

                foreach (byte valor in empregado.Cartao) //byte 14
                    yield return valor;

                foreach (byte valor in empregado.Nome) //byte 22
                    yield return valor;
                
                foreach (byte valor in empregado.Nome_exibicao) // byte 74
                    yield return valor;

                foreach (byte valor in empregado.Senha) //byte 90
                    yield return valor;
            }
        }

        public bool AddEmpregado(ConfigEmpregado configEmpregado)
        {
            bool retorno = false;

            // When ten records are already held, the employee is refused and false is returned
            // with the count unchanged.
            if (_lstConfigEmpregado.Count < 10)
            {
                _lstConfigEmpregado.Add(configEmpregado);
                // The per-message count is kept in _reg_msg as ushort bytes; after three
                // successful adds it holds 3, which is sent as 00 03.
                ushort qtd = BitConverter.ToUInt16(_reg_msg, 0);
                qtd++;
                _reg_msg = BitConverter.GetBytes(qtd);
                retorno = true;
            }

            return retorno;
        }

        public void setRegTotal(int totalRegistros)
        {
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
            public byte[] PIS;
            public byte[] Cartao;
            public byte[] Nome;
            public byte[] Nome_exibicao;
            public byte[] Senha;

            public ConfigEmpregado()
            {
                InitConfigEmpregado();
            }

            public ConfigEmpregado(string _pis, string _cartao, string _nome, string _nome_exibicao, string _senha, bool _verificaBIO)
            {
                InitConfigEmpregado();

                // Dots and dashes are removed and the digits are zero-padded to 12. Each pair is
                // then parsed as hex, so the decimal digits land unchanged in six bytes:
                // 123.45678.90-1 becomes 012345678901 and then 01 23 45 67 89 01. Only the first
                // 12 characters are used, and a non-hex character makes Byte.Parse throw.
                _pis = _pis.Replace(".", string.Empty).Replace("-", string.Empty).PadLeft(12, '0');
                // The card number is handled the same way in eight bytes: 1234 becomes 00 00 00 00
                // 00 00 12 34.
                _cartao = _cartao.PadLeft(16, '0');
                // The name is padded with 0xB0 to fill 52 bytes. A longer name is cut to 52
                // characters.
                _nome = _nome.PadRight(52, Convert.ToChar(0xB0)).Substring(0, 52);
                _nome_exibicao = CentralizaNomeExibicao(_nome_exibicao);
                _nome_exibicao = _nome_exibicao.PadRight(16, ' ').Substring(0, 16);


                for (int i = 0; i < 6; i++)
                {
                    String PIS_BYTE = _pis.Substring(i * 2, 2);
                    this.PIS[i] = Byte.Parse(PIS_BYTE, NumberStyles.HexNumber);
                }

                for (int i = 0; i < 8; i++)
                {
                    String CARTAO_BYTE = _cartao.Substring(i * 2, 2);
                    this.Cartao[i] = Byte.Parse(CARTAO_BYTE, NumberStyles.HexNumber);
                }

                // Nome is replaced by the encoded array, which is 52 bytes only when
                // Encoding.Default gives one byte per character.
                this.Nome = Encoding.Default.GetBytes(_nome.ToCharArray());
                // A display name of only spaces trims to empty and keeps the 0xB0 fill from
                // InitConfigEmpregado. An empty one arrives here as sixteen 0xB0 characters, which
                // Trim does not remove, so it is encoded.
                if (_nome_exibicao.ToString().Trim().Length > 0)
                {
                    this.Nome_exibicao = Encoding.Default.GetBytes(_nome_exibicao.ToCharArray());
                }

                // With biometric verification the password is always EE EE. Otherwise an empty
                // password gives FF FF and any other value is left-padded with zeros to 4 digits.
                if (_verificaBIO != true)
                {
                    if (_senha.Length > 0)
                    {
                        // Only the first four digits are used and each pair is read as hex, so 12
                        // becomes 0012 and then 00 12.
                        _senha = _senha.PadLeft(4, '0');
                        for (int i = 0; i < 2; i++)
                        {
                            String SENHA_BYTE = _senha.Substring(i * 2, 2);
                            this.Senha[i] = Byte.Parse(SENHA_BYTE, NumberStyles.HexNumber);
                        }
                    }
                    else
                    {
                        for (int i = 0; i < 2; i++)
                        {
                            this.Senha[i] = 0xFF;
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < 2; i++)
                    {
                        this.Senha[i] = 0xEE;
                    }
                }
            }

            /// <summary>
            /// Sets the field sizes and the defaults that the parameterless constructor leaves in
            /// place: a zeroed name, password FF FF and a display name of 0xB0 bytes.
            /// </summary>
            private void InitConfigEmpregado()
            {
                PIS = new byte[6];
                Cartao = new byte[8];
                Nome = new byte[52];
                Nome_exibicao = new byte[16];
                Senha = new byte[2];

                Senha[1] = 0xFF;
                Senha[0] = 0xFF;

                //Adiciona Espaço no nome para exibição no REP
                for (int i = 0; i < 16; i++)
                {
                    Nome_exibicao[i] = 0xB0;
                }
            }

            /// <summary>
            /// Names of 16 or more characters are returned unchanged, and an empty name becomes
            /// sixteen 0xB0 characters. Otherwise spaces are appended and prepended in turn until
            /// the length is 16, so an odd amount of padding puts the extra space on the right. ANA
            /// gets 6 spaces before and 7 after; JOSE gets 6 on each side.
            /// </summary>
            private string CentralizaNomeExibicao(string nome)
            {
                StringBuilder nome_exibicao = new StringBuilder(nome);

                if (nome == string.Empty)
                {
                    while (nome_exibicao.Length < 16)
                        nome_exibicao.Append(Convert.ToChar(0xB0));
                    return nome_exibicao.ToString();
                }

                while (nome_exibicao.Length < 16)
                {
                    nome_exibicao.Append(" ");
                    if (nome_exibicao.Length == 16)
                        return nome_exibicao.ToString();
                    else if (nome_exibicao.Length < 16)
                        nome_exibicao.Insert(0, " ");
                }
                return nome_exibicao.ToString();
            }
        }

        
    }
}
