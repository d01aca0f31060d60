/*
 * Groups an employee's identity (name, PIS, CPF), the REP and employer ids, four unsigned
 * credential numbers, a Senha and two verification flags, together with free-text Status,
 * TipoAtualizacao and Descricao. Every member is a plain get/set with no checks, so callers keep
 * the values consistent.
 */
using System;

namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    public class StatusAtualizacao
    {
        /// <summary>
        /// Propriedade armazena o Nome da pessoa
        /// </summary>
        private string _nome;
        /// <summary>
        /// Propriedade armazena o EmpregadoId 
        /// </summary>
        private int _empregadoId;
        /// <summary>
        /// Propriedade armazena o Status 
        /// </summary>
        private string _status;
        /// <summary>
        /// Propriedade armazena o REP id 
        /// </summary>
        private int _repId;
        /// <summary>
        /// Propriedade armazena o PIS 
        /// </summary>
        private string _pis;

        private string _Descricao;

        public string NomeExibicao { get; set; }

        private string _tipoAtualizacao;

        /// <summary>
        /// NumProx, NumBarras, Numero and Teclado are ulong, matching the UInt64 card fields of
        /// RelatorioEmpregados and CartaoEmpregado, so values move between them without conversion;
        /// 0 is the unset value.
        /// </summary>
        public ulong NumProx { get; set; }

        public ulong NumBarras { get; set; }

        public ulong Numero { get; set; }

        public ulong Teclado { get; set; }

        public Boolean duplaVerificacao { get; set; }

        public Boolean VerificacaoBio { get; set; }

        public String Senha { get; set; }

        /// <summary>
        /// id is distinct from EmpregadoId and EmpregadorId; nothing in this class ties the three
        /// together.
        /// </summary>
        public Int32 id { get; set; }

        private int _empregadorId;

        public int EmpregadorId
        {
            get { return _empregadorId; }
            set { _empregadorId = value; }
        }


        /// <summary>
        /// Plain string, not an enum, so no set of allowed values is enforced here.
        /// </summary>
        public string TipoAtualizacao
        {
            get { return _tipoAtualizacao; }
            set { _tipoAtualizacao = value; }
        }
        public string Descricao
        {
            get { return _Descricao; }
            set { _Descricao = value; }
        }
        public string Pis
        {
            get { return _pis; }
            set { _pis = value; }
        }

        public int RepId
        {
            get { return _repId; }
            set { _repId = value; }
        }

        /// <summary>
        /// Sets nothing, so strings start null, numbers 0 and both flags false.
        /// </summary>
        public StatusAtualizacao()
        {

        }
        #region ATRIBUIOS

        public string Nome
        {
            get { return _nome; }
            set { _nome = value; }
        }
        public int EmpregadoId
        {
            get { return _empregadoId; }
            set { _empregadoId = value; }
        }
        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }
        private string _cpf;

        public string Cpf
        {
            get { return _cpf; }
            set { _cpf = value; }
        }

        
       
     
     

        #endregion
    }
}
