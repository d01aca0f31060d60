/*
 * Plain data holder in which every property reads and writes its own private backing field, with
 * no validation or derived values. The string fields start as empty strings. The numeric fields
 * start at 0 and the flags at false until they are set.
 */
using System;

namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    public class EnvioRep
    {
        private Int64 _ID;
        private Int64 _empregadorID;
        private Int64 _Rep;
        private Int32 _TipoRegistro;
        private bool _Enviado;
        private Boolean _RepClient;
        /// <summary>
        /// Erro and the other initialised strings read as "" before any set, but a setter can still
        /// store null.
        /// </summary>
        private String _Erro = "";
        private String _AcaoTemplate = "";
        private int _ModeloFim;
        private int _ModeloTemplate;
        private Boolean _ChamadaClient;
        private String _cpf_responsavel = "";
        private String _chave_publica_rep_plus = "";

        public int ModeloTemplate
        {
            get { return _ModeloTemplate; }
            set { _ModeloTemplate = value; }
        }

        /// <summary>
        /// The CPF text is stored as given, with no padding or formatting applied here.
        /// </summary>
        public String Cpf_responsavel
        {
            get { return _cpf_responsavel; }
            set { _cpf_responsavel = value; }
        }

        public String Chave_publica_rep_plus
        {
            get { return _chave_publica_rep_plus; }
            set { _chave_publica_rep_plus = value; }
        }

        /// <summary>
        /// The empty constructor leaves every field at its initializer or default value.
        /// </summary>
        public EnvioRep()
        {
        }

        public Int64 ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        public Int64 empregadorID
        {
            get { return _empregadorID; }
            set { _empregadorID = value; }
        }

        public Int64 Rep
        {
            get { return _Rep; }
            set { _Rep = value; }
        }

        public Int32 TipoRegistro
        {
            get { return _TipoRegistro; }
            set { _TipoRegistro = value; }
        }

        public Boolean Enviado
        {
            get { return _Enviado; }
            set { _Enviado = value; }
        }

        public Boolean RepClient
        {
            get { return _RepClient; }
            set { _RepClient = value; }
        }

        public String Erro
        {
            get { return _Erro; }
            set { _Erro = value; }
        }

        public String AcaoTemplate
        {
            get { return _AcaoTemplate; }
            set { _AcaoTemplate = value; }
        }

        public int ModeloFim
        {
            get { return _ModeloFim; }
            set { _ModeloFim = value; }
        }

        public Boolean ChamadaClient
        {
            get { return _ChamadaClient; }
            set { _ChamadaClient = value; }
        }
    }
}
