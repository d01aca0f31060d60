/*
 * Holds one biometric user: employee and employer ids, name, status, password, template strings,
 * security levels, card numbers, pis and CPF. It also converts between a template hex string and
 * bytes. Each pair of characters becomes one byte, and each byte becomes two lowercase hex digits.
 */
using System;
using System.Linq;
using System.Text;


namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    public class UsuarioBio
    {
        private int _id;
        private ulong _idBiometria;
        private int _empregadoId;
        private int _idResultado;
        private string _nome;
        private string _status;
        private string _senha;
        private bool _selecionado;
        private string _template1;
        private string _template2;
        private string _template1LC;
        private string acao;
        private int _empregadorID;
        private int _tipoTemplate;
        private int _InfoNivelSeguranca;
        private int _NivelSeguranca;
        /// <summary>
        /// NumeroSmart, NumeroProx and NumeroBarras are auto-properties with no explicit backing
        /// fields.
        /// </summary>
        public UInt64 NumeroSmart { get; set; }
        public UInt64 NumeroProx { get; set; }
        public UInt64 NumeroBarras { get; set; }
        private string _pis;
        private string _cpf;

        public string Acao { get => acao; set => acao = value; }

        public UsuarioBio()
        {
        }

        /// <summary>
        /// Id and TemplatesId both read and write _id, so setting one changes the other.
        /// </summary>
        public int Id { get => _id; set => _id = value; }
        public int EmpregadorID { get => _empregadorID; set => _empregadorID = value; }
        public int TipoTemplate { get => _tipoTemplate; set => _tipoTemplate = value; }
        public ulong IdBiometria { get => _idBiometria; set => _idBiometria = value; }
        public int EmpregadoId { get => _empregadoId; set => _empregadoId = value; }
        public int IdResultado { get => _idResultado; set => _idResultado = value; }
        public string Nome { get => _nome; set => _nome = value; }
        public string Status { get => _status; set => _status = value; }
        public string Senha { get => _senha; set => _senha = value; }
        public string Template1 { get => _template1; set => _template1 = value; }
        public int TemplatesId { get => _id; set => _id = value; }
        public string Template2 { get => _template2; set => _template2 = value; }
        public string Template1LC { get => _template1LC; set => _template1LC = value; }
        public bool Selecionado { get => _selecionado; set => _selecionado = value; }
        public int InfoNivelSeguranca { get => _InfoNivelSeguranca; set => _InfoNivelSeguranca = value; }
        public int NivelSeguranca { get => _NivelSeguranca; set => _NivelSeguranca = value; }
        public string Pis { get => _pis; set => _pis = value; }
        public string Cpf { get => _cpf; set => _cpf = value; }

        /// <summary>
        /// Each two-character chunk is parsed as base-16, for example "0aFF" becomes {0x0A, 0xFF},
        /// and upper and lower case both work. An odd length such as "abc" sizes the array at 1,
        /// then Substring(2, 2) throws ArgumentOutOfRangeException. A non-hex character makes
        /// Convert.ToUInt32 throw FormatException. Two hex digits never exceed 255, so
        /// Convert.ToByte cannot overflow.
        /// </summary>
        public byte[] ConverterTemplateStringParaByteArray(string templateBase)
        {
            int j = 0;
            byte[] template = new byte[templateBase.Length / 2];
            for (int i = 0; i < templateBase.Length; i = i + 2)
            {
                var toAdd = templateBase.Substring(i, 2);

                // Parsing to UInt32 first and then narrowing is safe from overflow because the
                // chunk holds at most two digits.
                template[j] = Convert.ToByte(Convert.ToUInt32(toAdd, 16));

                j++;
            }

            return template;
        }

        /// <summary>
        /// This is the inverse of the method above, but its output is always lowercase, so "0AFF"
        /// round-trips to "0aff".
        /// </summary>
        private string ConverterTemplateByteArrayParaString(byte[] template)
        {
            var strTemplate = new StringBuilder();
            foreach (byte t in template)
            {
                // "x" drops leading zeros, so PadLeft restores them, for example byte 5 gives "5",
                // then "05", which keeps two characters per byte.
                strTemplate.Append(t.ToString("x").PadLeft(2, '0'));
            }
            return strTemplate.ToString();
        }
    }

}
