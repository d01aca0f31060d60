/*
 * Holds an employer's identity data (CNPJ or CPF, CEI, company name, location) together with
 * sortable lists of REP devices, employees and ticket files. An instance is either created empty
 * or parsed from a raw byte record. In that record the identity bytes become uppercase hex strings
 * and the text fields are decoded, cleaned and trimmed. The `produto` argument picks the byte
 * layout. The properties are plain pass-throughs to the backing fields, and ToString exposes the
 * description.
 */
using System;
using System.Text;
using BrimeNo.GerenciadorRep.Ferramentas;

namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    public class Empregador
    {
        #region Campos
        private int _empregadorId = 0;
        private int _empregadorIdSenior = 0;
        private string _empregadorDesc = "";
        private string _razaoSocial = "";
        private string _cnpj = "";
        private string _cpf = "";
        private string _cnpj_cpf = "";
        private string _cei = "";
        private string _local = "";
        private string _convencaoColetiva = "";
        private SortableBindingList<RepBase> _listaRep;
        private SortableBindingList<Empregado> _listaEmpregado;
        /// <summary>
        /// Not created by InicializaListas, so ListaArquivo stays null until a caller assigns it.
        /// </summary>
        private SortableBindingList<ArquivoBilhete> _listaArquivo;
        /// <summary>
        /// Stays true for empty instances; the byte constructor overwrites it from the flag byte at
        /// index 2.
        /// </summary>
        private bool _isCnpj = true;
        #endregion

        #region Construtores
        public Empregador()
        {
            InicializaListas();
        }
        /// <summary>
        /// Reads fixed offsets from `dados`: flag at index 2, identity at 3–9, CEI from 10, then
        /// 150 bytes of company name and 100 bytes of location. The array must reach offset 266, or
        /// 267 when `produto` is 2, otherwise Array.Copy throws. Neither the byte-array constructor
        /// nor any other code shown fills Cnpj_Cpf.
        /// </summary>
        public Empregador(byte[] dados, int produto)
        {
            InicializaListas();
            byte[] byteAux = null;
            if (produto.Equals(0))
            {
                // For produto 0 a flag value of 1 marks a CNPJ; any other value sends the same
                // seven bytes into the CPF instead.
                if (dados[2] == 1)
                {
                    _isCnpj = true;
                    byteAux = new byte[7];
                    Array.Copy(dados, 3, byteAux, 0, 7);
                    // Each byte is written as uppercase hex padded to two characters, so seven
                    // bytes give 14 characters; for example 0x05 becomes "05" and 0xAB becomes
                    // "AB".
                    for (int j = 0; j < 7; j++)
                        _cnpj += byteAux[j].ToString("X").PadLeft(2, '0');
                }
                else
                {
                    _isCnpj = false;
                    byteAux = new byte[7];
                    Array.Copy(dados, 3, byteAux, 0, 7);
                    for (int j = 0; j < 7; j++)
                        _cpf += byteAux[j].ToString("X").PadLeft(2, '0');
                }

                byteAux = new byte[6];
                Array.Copy(dados, 10, byteAux, 0, 6);
                StringBuilder a = new StringBuilder();

                // Only the first CEI byte is checked. If it equals 176, the whole CEI is left
                // empty even if later bytes hold data.
                if (byteAux[0] != Convert.ToByte(176))
                {
                    for (int j = 0; j < 6; j++)
                        _cei += byteAux[j].ToString("X").PadLeft(2, '0');
                }
                else
                    _cei = string.Empty;

                byteAux = new byte[150];
                Array.Copy(dados, 16, byteAux, 0, 150);
                // Encoding.Default depends on the platform's code page. Characters produced from
                // byte 176 are turned into spaces before Trim, so they are removed at both ends.
                _razaoSocial = Encoding.Default.GetString(byteAux).Replace(Convert.ToChar(Convert.ToByte(176)), ' ').Trim();
                // The description starts as a copy of the company name. Later changes to
                // RazaoSocial do not update it.
                _empregadorDesc = _razaoSocial;

                byteAux = new byte[100];
                Array.Copy(dados, 166, byteAux, 0, 100);
                _local = Encoding.Default.GetString(byteAux).Replace(Convert.ToChar(Convert.ToByte(176)), ' ').Trim();

            }
            else
            {
                int _ajuste = 0;
                // For every product other than 0 the CNPJ flag value is 49 rather than 1.
                if (dados[2] == 49)
                {
                    _isCnpj = true;
                    byteAux = new byte[7];
                    Array.Copy(dados, 3, byteAux, 0, 7);
                    for (int j = 0; j < 7; j++)
                        _cnpj += byteAux[j].ToString("X").PadLeft(2, '0');
                }
                else
                {
                    _isCnpj = false;
                    byteAux = new byte[7];
                    Array.Copy(dados, 3, byteAux, 0, 7);
                    for (int j = 0; j < 7; j++)
                        _cpf += byteAux[j].ToString("X").PadLeft(2, '0');
                }

                // Produto 2 has a seven-byte CEI instead of six. Every field after the CEI
                // therefore moves one byte later.
                if (produto.Equals(2))
                {
                    byteAux = new byte[7];
                    Array.Copy(dados, 10, byteAux, 0, 7);
                    StringBuilder a = new StringBuilder();
                    // Shifts the company name to bytes 17–166 and the location to 167–266.
                    _ajuste = 1;

                    if (byteAux[0] != Convert.ToByte(176))
                    {
                        for (int j = 0; j < 7; j++)
                            _cei += byteAux[j].ToString("X").PadLeft(2, '0');
                    }
                    else
                        _cei = string.Empty;
                }
                else
                {
                    byteAux = new byte[6];
                    Array.Copy(dados, 10, byteAux, 0, 6);
                    StringBuilder a = new StringBuilder();

                    if (byteAux[0] != Convert.ToByte(176))
                    {
                        for (int j = 0; j < 6; j++)
                            _cei += byteAux[j].ToString("X").PadLeft(2, '0');
                    }
                    else
                        _cei = string.Empty;
                }

                byteAux = new byte[150];
                Array.Copy(dados, 16 + _ajuste, byteAux, 0, 150);
                _razaoSocial = Encoding.Default.GetString(byteAux).Replace(Convert.ToChar(Convert.ToByte(176)), ' ').Trim();
                _empregadorDesc = _razaoSocial;
                byteAux = new byte[100];
                Array.Copy(dados, 166 + _ajuste, byteAux, 0, 100);
                _local = Encoding.Default.GetString(byteAux).Replace(Convert.ToChar(Convert.ToByte(176)), ' ').Trim();
            }

        }
        #endregion

        #region Metodos

        /// <summary>
        /// Called by both constructors so that ListaRep and ListaEmpregado are never null on a new
        /// instance.
        /// </summary>
        private void InicializaListas()
        {
            _listaRep = new SortableBindingList<RepBase>();
            _listaEmpregado = new SortableBindingList<Empregado>();
        }
        #endregion

        #region Propriedades
        public int Empresa { get; set; }

        public string EmpregadorDesc
        {
            get { return _empregadorDesc; }
            set { _empregadorDesc = value; }
        }
        public int EmpregadorId
        {
            get { return _empregadorId; }
            set { _empregadorId = value; }
        }
        public int EmpregadorIdSenior
        {
            get { return _empregadorIdSenior; }
            set { _empregadorIdSenior = value; }
        }

        public string RazaoSocial
        {
            get { return _razaoSocial; }
            set { _razaoSocial = value; }
        }

        public string Cnpj
        {
            get { return _cnpj; }
            set { _cnpj = value; }
        }
        public bool isCnpj
        {
            get { return _isCnpj; }
            set { _isCnpj = value; }
        }
        public string Cpf
        {
            get { return _cpf; }
            set { _cpf = value; }
        }
        public string Cnpj_Cpf
        {
            get { return _cnpj_cpf; }
            set { _cnpj_cpf = value; }
        }

        public string Cei
        {
            get { return _cei; }
            set { _cei = value; }
        }
        public string Local
        {
            get { return _local; }
            set { _local = value; }
        }
        public string ConvencaoColetiva
        {
            get { return _convencaoColetiva; }
            set { _convencaoColetiva = value; }
        }
        public SortableBindingList<Empregado> ListaEmpregado
        {
            get { return _listaEmpregado; }
            set { _listaEmpregado = value; }
        }

        public SortableBindingList<RepBase> ListaRep
        {
            get { return _listaRep; }
            set { _listaRep = value; }
        }

        public SortableBindingList<ArquivoBilhete> ListaArquivo
        {
            get { return _listaArquivo; }
            set { _listaArquivo = value; }
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Returns EmpregadorDesc, so lists and combo boxes show the company name that the byte
        /// constructor copied into it, or an empty string for a new empty instance.
        /// </summary>
        public override string ToString()
        {
            return _empregadorDesc;
        }
        #endregion
    }
}
