using System;
using System.Text;

namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    /// <summary>
    /// Biometric user record: identifiers, templates, password and security level sent to a device.
    /// No validation happens here; every member is a plain get/set.
    /// </summary>
    public class UsuarioBio
    {

        #region Variaveis

        private int _id;
        private UInt64 _idBiometria;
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
        private int _idEnvioTemplate;
        private int _InfoNivelSeguranca;
        private int _NivelSeguranca;
        private string _pis;
        private string _cpf;

        #endregion

        public ulong NumeroSmart { get; set; }

        public ulong NumeroProx { get; set; }

        public ulong NumeroBarras { get; set; }
        
        public string Acao
        {
            get { return acao; }
            set { acao = value; }
        }
        
        public UsuarioBio() { }



        #region Propriedades
        /// <summary>
        /// Identificador do usuario biometrico no banco de dados 
        /// </summary>
        public Int32 Id
        {
            // Id and TemplatesId share the field _id, so setting either one changes both.
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Id do empregador.
        /// </summary>
        public Int32 EmpregadorID
        {
            get { return _empregadorID; }
            set { _empregadorID = value; }
        }

        /// <summary>
        /// Id do tipo de template.
        /// </summary>
        public Int32 TipoTemplate
        {
            get { return _tipoTemplate; }
            set { _tipoTemplate = value; }
        }

        /// <summary>
        /// ID Biometria
        /// </summary>
        public UInt64 IdBiometria
        {
            get { return _idBiometria; }
            set { _idBiometria = value; }
        }

        /// <summary>
        /// ID Empregado
        /// </summary>
        public int EmpregadoId
        {
            get { return _empregadoId; }
            set { _empregadoId = value; }
        }

        /// <summary>
        /// Identificador do resultado
        /// </summary>
        public int IdResultado
        {
            get { return _idResultado; }
            set { _idResultado = value; }
        }

        /// <summary>
        /// Nome do usuario.
        /// </summary>
        public string Nome
        {
            get { return _nome; }
            set { _nome = value; }
        }

        /// <summary>
        /// Obtém ou define o status referente a cadastro de biometria ("Selecionado" ou "Cadastrado").
        /// </summary>
        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// Obtém ou define a senha associada a biometria.
        /// </summary>
        public string Senha
        {
            get { return _senha; }
            set { _senha = value; }
        }

        /// <summary>
        /// Template da primeira digital.
        /// </summary>
        public string Template1
        {
            get { return _template1; }
            set { _template1 = value; }
        }


        /// <summary>
        /// Id de referência da tabela de templates;
        /// </summary>
        public Int32 TemplatesId
        {
            // Same field as Id, not a separate key. A template reference assigned here replaces
            // the user's Id.
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Template da segunda digital.
        /// </summary>
        public string Template2
        {
            get { return _template2; }
            set { _template2 = value; }
        }

        /// <summary>
        /// Kept apart from Template1 and Template2. Nothing in this class converts between them.
        /// </summary>
        public string Template1LC
        {
            get { return _template1LC; }
            set { _template1LC = value; }
        }

        /// <summary>
        /// Status de seleção do template na grid.
        /// </summary>
        public bool Selecionado
        {
            get { return _selecionado; }
            set { _selecionado = value; }

        }

        public int IdEnvioTemplate
        {
            get
            {
                return _idEnvioTemplate;
            }
            set { _idEnvioTemplate = value; }
        }

        public Int32 InfoNivelSeguranca
        {
            get
            {
                return _InfoNivelSeguranca;
            }
            set { _InfoNivelSeguranca = value; }
        }
        public Int32 NivelSeguranca
        {
            get
            {
                return _NivelSeguranca;
            }
            set { _NivelSeguranca = value; }
        }

        public string Pis
        {
            get
            {
                return _pis;
            }
            set { _pis = value; }

        }

        public string Cpf
        {
            get
            {
                return _cpf;
            }
            set { _cpf = value; }
        }

        /// <summary>
        /// Auto-property, false until set.
        /// </summary>
        public bool EnviadoEquipamento { get; set; }

        #endregion


        /// <summary>
        /// Formata a string de template em um array de bytes.
        /// </summary>
        public byte[] ConverterTemplateStringParaByteArray(string templateBase)
        {
            // Each pair of hex characters becomes one byte, so "0AFF" gives { 0x0A, 0xFF }. Upper
            // and lower case digits both parse. A null string throws. An odd length throws when
            // Substring reaches the last single character.
            int y = 0;
            // The array is sized to Length / 2, so an empty string gives an empty array.
            byte[] templateByteArray = new byte[templateBase.Length / 2];
            for (int i = 0; i < templateBase.Length; i += 2)
            {
                templateByteArray[y] = Convert.ToByte(Convert.ToUInt32(templateBase.Substring(i, 2), 16));
                y += 1;
            }

            return templateByteArray;
        }

        /// <summary>
        /// Formata o array de bytes do template deixando-o hexadecimal.
        /// </summary>
        private string ConverterTemplateByteArrayParaString(byte[] template)
        {
            // Reverse of ConverterTemplateStringParaByteArray, but the output is lowercase. For
            // example, { 0x0A, 0xFF } gives "0aff". PadLeft keeps a leading zero on bytes below
            // 0x10.
            StringBuilder templateBase = new StringBuilder();
            foreach (byte campo in template)
            {
                templateBase.Append(campo.ToString("x").PadLeft(2, '0'));
            }
            return templateBase.ToString();
        }

        /// <summary>
        /// Security level the template carries (InfoNivelSeguranca); MAXIMO when none was read.
        /// </summary>
        public enum NivelSegurancaTemplateTerminal
        {
            MINIMO = 0,
            MEDIO = 1,
            MAXIMO = 2
        }

        /// <summary>
        /// Security level the terminal applies (NivelSeguranca); basica when none was read.
        /// </summary>
        public enum NivelSegurancaTerminal
        {
            basica = 0,
            media = 1,
            alta = 2
        }
    }
}
