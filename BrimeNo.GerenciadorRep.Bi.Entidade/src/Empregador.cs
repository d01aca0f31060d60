/*
 * Represents an employer: its identifiers, name and location, plus lists of REPs, employees and
 * bilhete files. The parameterless constructor leaves every string empty. The byte constructor
 * decodes a device buffer whose layout depends on the product code. It fills the CNPJ or CPF, the
 * CEI, the name and the location, and copies the name into the description that ToString returns.
 * Both constructors create only the REP and employee lists, so ListaArquivo stays null until it is
 * assigned.
 */
using System;
using System.Text;
using BrimeNo.GerenciadorRep.Ferramentas;


namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    public class Empregador
    {
        #region Membros

        private int _empregadorId;
        private int _empregadorIdSenior;
        private string _empregadorDesc = "";
        private string _razaoSocial = "";
        private string _cnpj = "";
        private string _cpf = "";
        /// <summary>
        /// Neither constructor fills _cnpj_cpf; it holds only what Cnpj_Cpf is given.
        /// </summary>
        private string _cnpj_cpf = "";
        private string _cei = "";
        private string _local = "";
        private string _convencaoColetiva = "";
        /// <summary>
        /// Defaults to true; the byte constructor sets it from the identifier-type byte.
        /// </summary>
        private bool _isCnpj = true;

        private SortableBindingList<RepBase> _listaRep;
        private SortableBindingList<Empregado> _listaEmpregado;
        private SortableBindingList<ArquivoBilhete> _listaArquivo;


        #endregion

        #region Construtor

        public Empregador()
        {
            InicializaListas();
        }

        /// <summary>
        /// Formata os dados de um array de bytes para aplicação.
        /// </summary>
        public Empregador(byte[] dados, int produto)
        {
            // Decodes a fixed-layout employer block. Bytes 0 and 1 are not read. Byte 2 picks CNPJ
            // or CPF. Bytes 3 to 9 hold the identifier. The CEI starts at byte 10, followed by the
            // 150-byte name and the 100-byte location. The buffer must hold at least 266 bytes, or
            // 267 for EpRep, or Array.Copy throws.
            InicializaListas();
            byte[] arrayDado = null;

            // Every product except Genesis marks a CNPJ with byte 0x31, and EpRep also reads a
            // 7-byte CEI. Genesis is handled in the else branch.
            if (!produto.Equals((int)ProdutoERep.Genesis))
            {

                // Any value other than 0x31 is treated as a CPF.
                if (dados[2].Equals(0x31))
                {
                    _isCnpj = true;

                    arrayDado = new byte[7];
                    Array.Copy(dados, 3, arrayDado, 0, 7);
                    // Each byte becomes two uppercase hex digits, so 7 bytes give 14 characters.
                    // PadLeft keeps a byte such as 0x05 as 05 rather than 5. The digits are
                    // appended to the initial empty string.
                    for (int i = 0; i < 7; i++) { _cnpj += arrayDado[i].ToString("X").PadLeft(2, '0'); }
                }
                else
                {
                    _isCnpj = false;
                    arrayDado = new byte[7];
                    Array.Copy(dados, 3, arrayDado, 0, 7);
                    for (int i = 0; i < 7; i++) { _cpf += arrayDado[i].ToString("X").PadLeft(2, '0'); }
                }

                // valorAdc shifts the name and location by one byte when the CEI takes 7 bytes,
                // which places them at 17 and 167 rather than 16 and 166.
                int valorAdc = 0;
                if (produto.Equals((int)ProdutoERep.EpRep))
                {
                    arrayDado = new byte[7];
                    Array.Copy(dados, 10, arrayDado, 0, 7);

                    valorAdc = 1;

                    // A first CEI byte of 0xB0 means there is no CEI; the remaining bytes are then
                    // ignored and Cei is empty.
                    if (arrayDado[0] != 0xB0)
                    {
                        for (int i = 0; i < 7; i++) { _cei += arrayDado[i].ToString("X").PadLeft(2, '0'); }
                    }
                    else
                    {
                        _cei = string.Empty;
                    }
                }
                else
                {
                    arrayDado = new byte[6];
                    Array.Copy(dados, 10, arrayDado, 0, 6);

                    if (arrayDado[0] != 0xB0)
                    {
                        for (int i = 0; i < 6; i++) { _cei += arrayDado[i].ToString("X").PadLeft(2, '0'); }
                    }
                    else
                    {
                        _cei = string.Empty;
                    }
                }

                arrayDado = new byte[150];
                Array.Copy(dados, 16 + valorAdc, arrayDado, 0, 150);
                // Replace turns each U+00B0 character into a space, so Trim removes it along with
                // the padding. Whether byte 0xB0 decodes to that character depends on the code
                // page behind Encoding.Default.
                _razaoSocial = Encoding.Default.GetString(arrayDado).Replace(Convert.ToChar(0xb0), ' ').Trim();

                // The description starts as the name, and it is what ToString shows.
                _empregadorDesc = _razaoSocial;

                arrayDado = new byte[100];
                Array.Copy(dados, 166 + valorAdc, arrayDado, 0, 100);
                _local = Encoding.Default.GetString(arrayDado).Replace(Convert.ToChar(0xb0), ' ').Trim();
                
            }
            else
            {

                // Genesis marks a CNPJ with 0x01 rather than 0x31 and always has a 6-byte CEI, so
                // its name and location offsets never shift.
                if (dados[2].Equals(0x01))
                {
                    _isCnpj = true;

                    arrayDado = new byte[7];
                    Array.Copy(dados, 3, arrayDado, 0, 7);
                    for (int i = 0; i < 7; i++) { _cnpj += arrayDado[i].ToString("X").PadLeft(2, '0'); }
                }
                else
                {
                    _isCnpj = false;
                    arrayDado = new byte[7];
                    Array.Copy(dados, 3, arrayDado, 0, 7);
                    for (int i = 0; i < 7; i++) { _cpf += arrayDado[i].ToString("X").PadLeft(2, '0'); }
                }

                arrayDado = new byte[6];
                Array.Copy(dados, 10, arrayDado, 0, 6);

                if (arrayDado[0] != 0xB0)
                {
                    for (int i = 0; i < 6; i++) { _cei += arrayDado[i].ToString("X").PadLeft(2, '0'); }
                }
                else
                {
                    _cei = string.Empty;
                }

                arrayDado = new byte[150];
                Array.Copy(dados, 16, arrayDado, 0, 150);
                _razaoSocial = Encoding.Default.GetString(arrayDado).Replace(Convert.ToChar(0xb0), ' ').Trim();

                _empregadorDesc = _razaoSocial;

                arrayDado = new byte[100];
                Array.Copy(dados, 166, arrayDado, 0, 100);
                _local = Encoding.Default.GetString(arrayDado).Replace(Convert.ToChar(0xb0), ' ').Trim();

            }
        }

        private void InicializaListas()
        {
            _listaRep = new SortableBindingList<RepBase>();
            _listaEmpregado = new SortableBindingList<Empregado>();
        }

        #endregion Construtor


        #region Propriedades

        public int Empresa { get; set; }
        public string EmpregadorDesc
        {
            get { return _empregadorDesc; }
            set { _empregadorDesc = value; }
        }
        public Int32 EmpregadorId
        {
            get { return _empregadorId; }
            set { _empregadorId = value; }
        }
        public Int32 EmpregadorIdSenior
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
        /// <summary>
        /// The list setters store the reference they are given, so changes a caller makes to that
        /// list show up in this employer.
        /// </summary>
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

        /// <summary>
        /// Returns the description, which is empty on a default-constructed instance until
        /// EmpregadorDesc is set.
        /// </summary>
        public override string ToString()
        {
            return _empregadorDesc;
        }
    }
}
