/*
 * Builds a message of group 0x0B, command 0x03 that registers up to 8 employees per batch. Each
 * ConfigEmpregado turns its text inputs into fixed-size byte arrays when constructed, with rules
 * that depend on the firmware version passed in. AddEmpregado collects records and counts them
 * into RegMsg, setRegTotal and setIndex fill the header, and GetEnumerator writes a 10-byte header
 * then 100 bytes per record in a field order that differs from the declaration order.
 */
using System;
using System.Collections;
using System.Text;
using System.Collections.Generic;
using System.Globalization;

namespace BrimeNo.Framework.Comunicacao.MsgTcpRep
{
    public class MsgTCPAplicacaoRegistroEmpregadosRepPlus : MsgTcpAplicacaoBase
    {
        #region Constants

        private const Byte GRP = 0x0B;
        private const Byte CMD = 0x03;
        
        #endregion

        #region Fields

        private Byte[] _reg_total;
        private Byte[] _reg_msg;
        private Byte[] _index;
        private List<ConfigEmpregado> _lstConfigEmpregado;

        #endregion

        #region Properties

        public byte[] RegTotal { get { return _reg_total; } }
        public byte[] RegMsg { get { return _reg_msg; } }
        public byte[] Index { get { return _index; } }


        #endregion

        #region Constructors

        public MsgTCPAplicacaoRegistroEmpregadosRepPlus()
        {
            InitConfigRegistroEmpregados();
        }

        // Formação da mensagem para envio de Registro dos Empregados na REP 
        private void InitConfigRegistroEmpregados()
        {
            _lstConfigEmpregado = new List<ConfigEmpregado>();
            _reg_msg = new byte[2];
            _reg_total = new byte[2];
            _index = new byte[2];

            _grp = GRP;
            _cmd = CMD;
            // 810 is the 10 header bytes plus 8 records of 100 bytes (6 PIS, 52 name, 2 password,
            // 16 display name and three 8-byte card fields).
            _tamanhoMsg = 810;
            // The index starts at 1, replacing the zeroed array above, until setIndex overrides
            // it.
            _index = BitConverter.GetBytes(Convert.ToUInt16(1));
        }

        #endregion
        
        #region "Interface - IEnumerable"

        public override IEnumerator GetEnumerator()
        {
            yield return _grp;
            yield return _cmd;
            yield return _reg_total[1];
            yield return _reg_total[0];
            yield return _reg_msg[1];
            yield return _reg_msg[0];
            // The index is written twice from the same array, so setIndex changes both copies.
            yield return _index[1];
            yield return _index[0];
            yield return _index[1];
            yield return _index[0];
            // Each record yields as many bytes as its public arrays hold, so the 100-byte layout
            // holds only while they keep their initial sizes.
            foreach (ConfigEmpregado registroEmpregado in _lstConfigEmpregado)
            {
                foreach (byte  pis in registroEmpregado.PIS)
                {
                    yield return pis;
                } 

                

                foreach (byte Nome in registroEmpregado.Nome)
                {
                    yield return Nome;
                }

                foreach (byte Senha in registroEmpregado.Senha)
                {
                    yield return Senha;
                }

                foreach (byte Nome_exibicao in registroEmpregado.Nome_exibicao)
                {
                    yield return Nome_exibicao;
                }

                foreach (byte Cartao in registroEmpregado.Cartao)
                {
                    yield return Cartao;
                }

                foreach (byte CartaoProx in registroEmpregado.CartaoProx)
                {
                    yield return CartaoProx;
                }

                foreach (byte Teclado in registroEmpregado.Teclado)
                {
                    yield return Teclado;
                }


            }
        }

        #endregion
 
        #region Metodos

        public bool AddEmpregado(ConfigEmpregado configEmpregado)
        {           
            bool rtn = false; 

            // A ninth record is refused with false and the counter is left as is.
            if (_lstConfigEmpregado.Count < 8)
            {
                _lstConfigEmpregado.Add(configEmpregado);
                UInt16 total_reg_msg = BitConverter.ToUInt16(_reg_msg, 0);
                total_reg_msg++;
                _reg_msg = BitConverter.GetBytes(total_reg_msg);

                rtn = true;
                
            }

            return rtn;

        }

        public void setRegTotal(int totalRegistros)
        {
            _reg_total = BitConverter.GetBytes((UInt16)totalRegistros);
        }

        public void setIndex(Int32 indice)
        {
            _index = BitConverter.GetBytes((UInt16)indice);
        }
        
        public Int32 getRegMsg()
        {
            try
            {
                // Read as signed Int16, which equals the unsigned count while it stays at 8 or
                // less.
                return BitConverter.ToInt16(_reg_msg, 0);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        #region ConfigEmpregado

        public class ConfigEmpregado
        {
            #region Fields

            /// <summary>
            /// Set only by the constructor with parameters; otherwise it stays 0 and the version 2
            /// branches are skipped.
            /// </summary>
            private int _versaoFW;
            public byte[] PIS;
            public byte[] Cartao;
            public byte[] CartaoProx;
            public byte[] Teclado;
            public byte[] Nome;
            public byte[] Nome_exibicao;            
            public byte[] Senha;

            
            #endregion

            #region Constructors

            public ConfigEmpregado()
            {
                InitConfigEmpregado();
            }

            public ConfigEmpregado(
                    string _pis, 
                    string _cartao, 
                    string _cartaoProx, 
                    string _nome,
                    string _nome_exibicao, 
                    string _senha,
                    bool _verificaBIO,
                    bool _duplaVerificacao,
                    string _teclado,
                    int _versaoFW)
            {
                // Stored before InitConfigEmpregado runs, because that method checks for version
                // 2.
                this._versaoFW = _versaoFW;

                InitConfigEmpregado();
                
                // Zero-padding to 12 lets the loop below read six pairs; a longer value is not
                // cut, and only its first 12 characters are used.
                _pis = _pis.Replace(".", string.Empty).Replace("-", string.Empty).PadLeft(12, '0');
                _cartao = _cartao.PadLeft(16, '0');
                _cartaoProx = _cartaoProx.PadLeft(16, '0');
                _teclado = _teclado.PadLeft(16, '0');
                // The name is padded to 52 with char 176 and a longer name is cut to 52
                // characters.
                _nome = _nome.PadRight(52, Convert.ToChar(176)).Substring(0, 52);
                // tratamento do nome para exibição 
                if(_versaoFW == 2){
                    // A display name longer than 16 stays long here and is cut to 16 bytes when
                    // copied below.
                    _nome_exibicao = CentralizaNomeExibicao(_nome_exibicao);
                    _nome_exibicao = _nome_exibicao.PadRight(16, ' ');
                }
                
                // Each pair is parsed as hex, so decimal digits end up packed two per byte:
                // 123.45678.90-1 becomes 012345678901 and then 0x01, 0x23, 0x45, 0x67, 0x89, 0x01;
                // a non-hex character throws FormatException.
                for (int i = 0; i < 6; i++)
                { 
                    String byteString = _pis.Substring(i * 2, 2);
                    PIS[i] = Byte.Parse(byteString, NumberStyles.HexNumber);
                }

                if (_versaoFW == 2)
                {
                    // For version 2 a card string equal to zero keeps the 0xB0 fill from
                    // InitConfigEmpregado; long.Parse reads decimal, so a value with hex letters
                    // throws here.
                    if (long.Parse(_cartao) != 0)
                    {
                        for (int i = 0; i < 8; i++)
                        {
                            String byteString = _cartao.Substring(i * 2, 2);
                            Cartao[i] = Byte.Parse(byteString, NumberStyles.HexNumber);
                        }
                    }
                    if (long.Parse(_cartaoProx) != 0)
                    {
                        for (int i = 0; i < 8; i++)
                        {
                            String byteString = _cartaoProx.Substring(i * 2, 2);
                            CartaoProx[i] = Byte.Parse(byteString, NumberStyles.HexNumber);
                        }
                    }
                    if (long.Parse(_teclado) != 0)
                    {
                        for (int i = 0; i < 8; i++)
                        {
                            String byteString = _teclado.Substring(i * 2, 2);
                            Teclado[i] = Byte.Parse(byteString, NumberStyles.HexNumber);
                        }
                    }
                }
                else
                {
                    // Other versions always overwrite the fill, so an empty card string becomes
                    // eight 0x00 bytes.
                    for (int i = 0; i < 8; i++)
                    {
                        String byteString = _cartao.Substring(i * 2, 2);
                        Cartao[i] = Byte.Parse(byteString, NumberStyles.HexNumber);
                    }

                    for (int i = 0; i < 8; i++)
                    {
                        String byteString = _cartaoProx.Substring(i * 2, 2);
                        CartaoProx[i] = Byte.Parse(byteString, NumberStyles.HexNumber);
                    }

                    for (int i = 0; i < 8; i++)
                    {
                        String byteString = _teclado.Substring(i * 2, 2);
                        Teclado[i] = Byte.Parse(byteString, NumberStyles.HexNumber);
                    }
                }
            
                // Nome stays 52 bytes only if Encoding.Default maps every character, char 176
                // included, to one byte.
                Nome = System.Text.Encoding.Default.GetBytes(_nome.ToCharArray());

                //campo nome exibição
                if (_nome_exibicao.ToString().Trim().Length > 0)
                {
                    if (_versaoFW == 2)
                    {
                        Byte[] NM_EXIB = System.Text.Encoding.Default.GetBytes(_nome_exibicao.ToCharArray());
                        // The encoded bytes are cut to 16, and a shorter result leaves the
                        // remaining bytes at 0x00.
                        Array.Copy(NM_EXIB, 0, Nome_exibicao, 0, Math.Min(NM_EXIB.Length, Nome_exibicao.Length));
                    }
                    else
                    {
                        Byte[] NM_EXIB = System.Text.Encoding.Default.GetBytes(_nome_exibicao.ToCharArray());
                        Array.Copy(NM_EXIB, 0, Nome_exibicao, 0, Math.Min(NM_EXIB.Length, Nome_exibicao.Length));
                    }                                        
                }
                                  

                if (!_verificaBIO && !_duplaVerificacao)
                {
                    if (_senha.Length > 0)
                    {
                        // Padded to 4 and read as two hex pairs, so "123" gives 0x01, 0x23; an
                        // empty password gives 0xFF, 0xFF.
                        _senha = _senha.PadLeft(4, '0');
                        for (int i = 0; i < 2; i++)
                        {
                            String byteString = _senha.Substring(i * 2, 2);
                            Senha[i] = Byte.Parse(byteString, NumberStyles.HexNumber);
                        }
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
                    // On versions 2 and 3 double verification counts as biometric, so either flag
                    // yields 0xEE; on other versions double verification alone yields 0xDD.
                    if (_versaoFW == 2 || _versaoFW == 3)
                    {
                        if (_duplaVerificacao)
                        {
                            _duplaVerificacao = false;
                            _verificaBIO = true;
                        }
                    }

                    for (int i = 0; i < 2; i++)
                    {
                        Senha[i] = (Byte)(_verificaBIO ? 0xEE : 0xDD); //EE = Biometria  //DD = Replicador
                    }
                }

            }

            /// <summary>
            /// Gives every array the size the message layout expects, with the password at 0xFF,
            /// 0xFF and the card arrays at 0xB0, so the parameterless constructor still gives a
            /// complete record.
            /// </summary>
            private void InitConfigEmpregado()
            {
                PIS = new byte[6];
                Cartao = new byte[8];
                CartaoProx = new byte[8];
                Teclado = new byte[8];                
                Nome = new byte[52];
                Nome_exibicao = new byte[16];
                Senha = new byte[2];

                Senha[1] = 0xFF;
                Senha[0] = 0xFF;

                if (_versaoFW == 2)
                {
                    for (int i = 0; i < 16; i++)
                    {
                        Nome_exibicao[i] = 0x00;
                    }
                }
                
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

            }

            /// <summary>
            /// Pads a name to 16 characters by adding a space on the right, then one on the left,
            /// in turn: "ANA" becomes 6 spaces, ANA, 7 spaces. An empty name becomes 16 copies of
            /// char 176, and a name of 16 or more characters is returned unchanged.
            /// </summary>
            private string CentralizaNomeExibicao(string nome)
            {
                StringBuilder nomeCentralizado = new StringBuilder(nome);

                if(nome == string.Empty)
                {
                    while(nomeCentralizado.Length < 16)
                    {
                        nomeCentralizado.Append(Convert.ToChar(176));
                    }
                    return nomeCentralizado.ToString();
                }

                while(nomeCentralizado.Length < 16)
	            {
                    nomeCentralizado.Append(" ");
                    // Checked after each append so an odd amount of padding ends on the right and
                    // the length never passes 16.
                    if(nomeCentralizado.Length == 16)
                    {
                        return nomeCentralizado.ToString(); 
                    }
                    nomeCentralizado.Insert(0, " ");
	            }

                return nomeCentralizado.ToString();
            }

            #endregion
        }

        #endregion
    }
}
