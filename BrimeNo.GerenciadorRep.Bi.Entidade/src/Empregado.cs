/*
 * Holds one employee's record and decodes it from a raw byte block in one of two fixed layouts,
 * chosen by the repPlus flag. The constructor copies slices of the block into fields. Numeric
 * slices become hex text for the PIS, CPF and password, text slices are decoded with
 * Encoding.Default, and 8-byte card slices become numbers. Reserved password values set the
 * biometric or dual-verification flags instead of a password. Equals compares the decoded and
 * assigned values field by field and treats any exception as a mismatch.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    public class Empregado
    {
        private Int32 _empregadoId;
        private Int32 _empregadorId;
        private String _nome;
        private String _pis;
        /// <summary>
        /// Card number used for matching: the repPlus layout fills it from the proximity card, else
        /// from the barcode card, and the other layout fills it from its single card slot.
        /// </summary>
        private ulong _cartao;
        private String _nomeExibicao;
        private String _senha;
        private Boolean _verificaBiometria;
        private Boolean _duplaVerificacao;
        private Int32 _acaoImportacao;
        private ulong _cartaoBarras;
        private ulong _cartaoProx;
        private Boolean _processado;
        private ulong _teclado;

        public ulong CartaoBarras { get => _cartaoBarras; set => _cartaoBarras = value; }
        public ulong CartaoProx { get => _cartaoProx; set => _cartaoProx = value; }
        public ulong Teclado { get => _teclado; set => _teclado = value; }

        public Boolean Processado
        {
            get { return _processado; }
            set { _processado = value; }
        }

        /// <summary>
        /// Reads back only the digits of the stored text, so "123.456.789-01" comes out as
        /// "12345678901"; the setter stores the value as given.
        /// </summary>
        public string Cpf
        {
            get { return somentenumeros(this._cpf); }
            set { this._cpf = value; }
        }

        private string _cpf;

        /// <summary>
        /// Keeps every character for which Char.IsDigit is true, in order; null or empty input
        /// gives an empty string, never null.
        /// </summary>
        public string somentenumeros(string texto)
        {
            StringBuilder _retorno = new StringBuilder();
            // agora tiramos os caracteres caso tenha no cpf 
            if (texto != null && texto.Length > 0)
            {
                foreach (char c in texto)
                {
                    if (Char.IsDigit(c))
                    {
                        _retorno.Append(c);
                    }
                }
            }
            return _retorno.ToString();
        }

        public string Matricula { get; set; }

        public string Log { get; set; }

        public Empregado()
        {
        }

        /// <summary>
        /// Decodes a raw record. The repPlus layout reads offsets 0 to 99 and the other layout 0 to
        /// 83, so a shorter array makes Array.Copy throw. gravaCPF matters only for repPlus and
        /// picks whether the first six bytes fill the CPF or the PIS.
        /// </summary>
        public Empregado(byte[] dados, Boolean repPlus, Boolean gravaCPF)
        {
            try
            {
                byte[] _valor = null;
                StringBuilder _hexa = null;
                // _cpf is still null here, so this turns it into an empty string that the CPF loop
                // below appends to.
                this._cpf = somentenumeros(this._cpf);
                if (repPlus)
                {
                    _valor = new byte[6];
                    Array.Copy(dados, 0, _valor, 0, 6);
                    if (!gravaCPF)
                    {
                        // _pis starts null, and null plus a string is that string, so six bytes
                        // give twelve hex digits; for example 12 34 56 78 90 12 gives
                        // "123456789012", and the Substring keeps all twelve.
                        for (int i = 0; i < 6; i++)
                        {
                            _pis = _pis + _valor[i].ToString("X").PadLeft(2, '0');
                        }
                        _pis = _pis.Substring(0, 12);
                    }
                    else
                    {
                        for (int i = 0; i < 6; i++)
                        {
                            this._cpf = this._cpf + _valor[i].ToString("X").PadLeft(2, '0');
                        }

                        // Drops the first of the twelve hex digits to leave eleven: bytes 01 23 45
                        // 67 89 01 give "012345678901" and then "12345678901".
                        this._cpf = this._cpf.Substring(1);


                    }

                    _valor = new byte[52];
                    Array.Copy(dados, 6, _valor, 0, 52);
                    // Characters with code 176 become spaces before trimming; NUL characters are
                    // not replaced here, and Trim does not remove them.
                    _nome = System.Text.Encoding.Default.GetString(_valor).Replace(Convert.ToChar(176), ' ').Trim();
                    _valor = new byte[2];
                    Array.Copy(dados, 58, _valor, 0, 2);
                    for (int i = 0; i < 2; i++)
                    {
                        // Two bytes give four hex digits, e.g. 12 34 gives "1234".
                        _senha = _senha + _valor[i].ToString("X").PadLeft(2, '0');
                    }
                    // FFFF leaves no password; EEEE sets the biometric check and DDDD sets dual
                    // verification, and both of these also clear the password.
                    if (_senha.ToUpper().Equals("FFFF"))
                    {
                        _senha = String.Empty;
                    }
                    if (_senha.ToUpper().Equals("EEEE"))
                    {
                        _senha = String.Empty;
                        _verificaBiometria = true;
                    }
                    if (_senha.ToUpper().Equals("DDDD"))
                    {
                        _senha = String.Empty;
                        _duplaVerificacao = true;
                    }

                    // pegando os 16 didgitos do nome de exibição
                    _valor = new byte[16];
                    Array.Copy(dados, 60, _valor, 0, 16);
                    // Unlike the name, NUL characters are also turned into spaces here, so
                    // trailing NUL padding is trimmed away.
                    _nomeExibicao = System.Text.Encoding.Default.GetString(_valor).Replace(Convert.ToChar(176), ' ').Replace('\0', ' ').Trim();

                    // buscando o cartao de barras
                    _valor = new byte[8];
                    Array.Copy(dados, 76, _valor, 0, 8);
                    _hexa = new StringBuilder();
                    for (int i = 0; i < 8; i++)
                    {
                        _hexa.Append(_valor[i].ToString("X").PadLeft(2, '0'));
                    }
                    if (_hexa.ToString().Equals("B0B0B0B0B0B0B0B0"))
                    {
                        _cartaoBarras = 0;
                    }
                    else
                    {
                        // The hex text is parsed as a decimal number, so each byte carries two
                        // decimal digits: bytes 00 00 00 00 00 01 23 45 read as "0000000000012345"
                        // and give 12345.
                        _cartaoBarras = Convert.ToUInt64(_hexa.ToString());
                    }

                    // buscando o cartao prox
                    _valor = new byte[8];
                    Array.Copy(dados, 84, _valor, 0, 8);
                    _hexa = new StringBuilder();
                    for (int i = 0; i < 8; i++)
                    {
                        _hexa.Append(_valor[i].ToString("X").PadLeft(2, '0'));
                    }
                    if (_hexa.ToString().Equals("B0B0B0B0B0B0B0B0"))
                    {
                        _cartaoProx = 0;
                    }
                    else
                    {
                        _cartaoProx = Convert.ToUInt64(_hexa.ToString());
                    }

                    // The proximity card wins over the barcode card; if both are 0, _cartao keeps
                    // its default of 0.
                    if (_cartaoProx != 0)
                    {
                        _cartao = _cartaoProx;
                    }
                    else if (_cartaoBarras != 0)
                    {
                        _cartao = _cartaoBarras;
                    }

                    _valor = new byte[8];
                    Array.Copy(dados, 92, _valor, 0, 8);
                    _hexa = new StringBuilder();
                    for (int i = 0; i < 8; i++)
                    {
                        _hexa.Append(_valor[i].ToString("X").PadLeft(2, '0'));
                    }
                    if (_hexa.ToString().Equals("B0B0B0B0B0B0B0B0"))
                    {
                        _teclado = 0;
                    }
                    else
                    {
                        _teclado = Convert.ToUInt64(_hexa.ToString());
                    }

                }
                else
                {
                    //De 07E4 a 07E9 PIS
                    _valor = new byte[6];
                    Array.Copy(dados, 0, _valor, 0, 6);
                    for (int i = 0; i < 6; i++)
                    {
                        // In this layout all twelve hex digits go to the PIS, gravaCPF is ignored
                        // and no CPF is read.
                        _pis = _pis + _valor[i].ToString("X").PadLeft(2, '0');
                    }

                    //De 07EA a 07F1 Cartao
                    _valor = new byte[8];
                    Array.Copy(dados, 6, _valor, 0, 8);
                    _hexa = new StringBuilder();
                    for (int i = 0; i < 8; i++)
                    {
                        _hexa.Append(_valor[i].ToString("X").PadLeft(2, '0'));
                    }
                    // This layout has a single card field. All-B0 bytes mark an empty card slot.
                    if (_hexa.ToString().Equals("B0B0B0B0B0B0B0B0"))
                    {
                        _cartao = 0;
                    }
                    else
                    {
                        _cartao = Convert.ToUInt64(_hexa.ToString());
                    }

                    // This layout has no separate barcode, proximity or keypad slots, so all three
                    // mirror the single card number.
                    _cartaoBarras = _cartao;
                    _cartaoProx = _cartao;
                    _teclado = _cartao;

                    //De 07F2 a 0825 Nome
                    _valor = new byte[52];
                    Array.Copy(dados, 14, _valor, 0, 52);
                    _nome = System.Text.Encoding.Default.GetString(_valor).Replace(Convert.ToChar(176), ' ').Trim();

                    // De 0826 a 0835 Nome exibição
                    _valor = new byte[16];
                    Array.Copy(dados, 66, _valor, 0, 16);
                    // A first byte of 176 means the display name is unset. Otherwise 176 padding
                    // becomes a space before trimming, and NUL is kept.
                    if (_valor[0] != 176)
                    {
                        _nomeExibicao = System.Text.Encoding.Default.GetString(_valor).Replace(Convert.ToChar(176), ' ').Trim();
                    }
                    else
                    {
                        _nomeExibicao = String.Empty;
                    }


                    //De 0837 a 0838 Senha
                    _valor = new byte[2];
                    Array.Copy(dados, 82, _valor, 0, 2);
                    for (int i = 0; i < 2; i++)
                    {
                        _senha = _senha + _valor[i].ToString("X").PadLeft(2, '0');
                    }
                    // Only FFFF and EEEE are recognised in this layout; DDDD stays as the password
                    // text "DDDD", and DuplaVerificacao stays false.
                    if (_senha.ToUpper().Equals("FFFF"))
                    {
                        _senha = String.Empty;
                    }
                    if (_senha.ToUpper().Equals("EEEE"))
                    {
                        _senha = String.Empty;
                        _verificaBiometria = true;
                    }

                }
            }
            catch (Exception)
            {
                // Exceptions, including Array.Copy range errors and card number parse failures,
                // reach the caller unchanged.
                throw;
            }
        }

        /// <summary>
        /// Defaults to an empty string; the byte constructor never sets it.
        /// </summary>
        private String _personId = String.Empty;
        public string PersonId
        {
            get { return _personId; }
            set { _personId = value; }
        }

        /// <summary>
        /// Starts as an empty list, so callers can add templates without a null check; the byte
        /// constructor never fills it.
        /// </summary>
        private List<TemplatesBio> _templates = new List<TemplatesBio>();

        public List<TemplatesBio> Templates
        {
            get { return _templates; }
            set { _templates = value; }
        }

        public Int32 EmpregadoId
        {
            get { return _empregadoId; }
            set { _empregadoId = value; }
        }

        public Int32 EmpregadorId
        {
            get { return _empregadorId; }
            set { _empregadorId = value; }
        }

        public String Nome
        {
            get { return _nome; }
            set { _nome = value; }
        }

        public String Pis
        {
            get { return _pis; }
            set { _pis = value; }
        }

        public ulong Cartao
        {
            get { return _cartao; }
            set { _cartao = value; }
        }

        public String NomeExibicao
        {
            get { return _nomeExibicao; }
            set { _nomeExibicao = value; }
        }

        public String Senha
        {
            get { return _senha; }
            set { _senha = value; }
        }

        public Boolean VerificaBiometria
        {
            get { return _verificaBiometria; }
            set { _verificaBiometria = value; }
        }

        public Boolean DuplaVerificacao
        {
            get { return _duplaVerificacao; }
            set { _duplaVerificacao = value; }
        }

        public Int32 AcaoImportacao
        {
            get { return _acaoImportacao; }
            set { _acaoImportacao = value; }
        }

        /// <summary>
        /// Returns false for a non-Empregado or null argument, for a null Nome or NomeExibicao on
        /// either side, or for a null Pis on the argument, because the resulting exception is
        /// caught. Names compare case-insensitively through ToUpper. Only the argument's PIS has
        /// dashes and dots stripped, so an argument "123.45678.90-1" matches a stored "12345678901"
        /// but not the reverse. Cpf, Matricula, Log, DuplaVerificacao, AcaoImportacao, Processado
        /// and Templates are not compared.
        /// </summary>
        public override bool Equals(object obj)
        {
            try
            {
                Empregado emp = (Empregado)(obj);
                return
                this.Nome.ToUpper() == emp.Nome.ToUpper()
                && this.NomeExibicao.ToUpper() == emp.NomeExibicao.ToUpper()
                && this.PersonId == emp.PersonId
                && this.Pis == emp.Pis.Replace("-", "").Replace(".", "")
                && this.Teclado == emp.Teclado
                && this.Senha == emp.Senha
                && this.Cartao == emp.Cartao
                && this.CartaoBarras == emp.CartaoBarras
                && this.CartaoProx == emp.CartaoProx
                && this.EmpregadoId == emp.EmpregadoId
                && this.EmpregadorId == emp.EmpregadorId
                && this.VerificaBiometria == emp.VerificaBiometria;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
