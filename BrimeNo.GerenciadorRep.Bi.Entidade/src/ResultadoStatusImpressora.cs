/*
 * Carries the outcome of one printer status check for one equipment: identifier, description,
 * group, check time, communication state, process state, and messages and states for two printers.
 * Callers either pass most values through the ten-argument constructor or use the empty
 * constructor and then the setters. Every property is a direct pass-through to its private field,
 * with no checks. The two REP_PLUS printer states are set only through their properties.
 */
using System;
using BrimeNo.GerenciadorRep.Ferramentas;

namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    public class ResultadoStatusImpressora
    {
        /// <summary>
        /// Leaves every string null and every int and enum field at its underlying value 0, which
        /// need not be a named enum member.
        /// </summary>
        public ResultadoStatusImpressora()
        {
        
        }

        /// <summary>
        /// Copies each argument into its field; the order of assignment is free because no field
        /// depends on another. The check time is kept as the caller's string, unparsed. The two
        /// STATUS_IMPRESSORA_REP_PLUS fields have no parameter here and keep underlying value 0
        /// unless set afterwards.
        /// </summary>
        public ResultadoStatusImpressora(int repID, String repDesc,
            String mensagemImpressora1, String mensagemImpressora2,
            String horario, int grupoRep,
            Constantes.STATUS_COMUNICACAO statusComunic,
            Constantes.STATUS_IMPRESSORA statusImpressora1,
            Constantes.STATUS_IMPRESSORA statusImpressora2,
            Constantes.STATUS_PROCESSO_VERIFICA_IMPRESSORA statusProcesso)
        {
            _repID = repID;
            _rep_desc = repDesc;
            _msgImpressora1 = mensagemImpressora1;
            _msgImpressora2 = mensagemImpressora2;
            _horarioVerificacao = horario;
            _comunicacao = statusComunic;
            _statusImpressora1 = statusImpressora1;
            _statusImpressora2 = statusImpressora2;
            _statusProcesso = statusProcesso;
            _grupoRepId = grupoRep;
        }
        private int _repID;
        private String _rep_desc;
        private String _msgImpressora1;
        private String _msgImpressora2;
        private String _horarioVerificacao;
        private Constantes.STATUS_PROCESSO_VERIFICA_IMPRESSORA _statusProcesso;
        private Constantes.STATUS_COMUNICACAO _comunicacao;
        private Constantes.STATUS_IMPRESSORA _statusImpressora1;
        /// <summary>
        /// Parallel to the STATUS_IMPRESSORA pair but typed with a separate enum. Neither
        /// constructor assigns these, so they hold underlying value 0 until their setters run.
        /// </summary>
        private Constantes.STATUS_IMPRESSORA_REP_PLUS _statusImpressoraRepPlus1;
        private Constantes.STATUS_IMPRESSORA_REP_PLUS _statusImpressoraRepPlus2;
        private Constantes.STATUS_IMPRESSORA _statusImpressora2;
        private int _grupoRepId;

        public int RepID
        {
            get { return _repID; }
            set { _repID = value; }
        }
        public String Rep_desc
        {
            get { return _rep_desc; }
            set { _rep_desc = value; }
        }
        public String MsgImpressora1
        {
            get { return _msgImpressora1; }
            set { _msgImpressora1 = value; }
        }
        public String MsgImpressora2
        {
            get { return _msgImpressora2; }
            set { _msgImpressora2 = value; }
        }
        public String HorarioVerificacao
        {
            get { return _horarioVerificacao; }
            set { _horarioVerificacao = value; }
        }
        public Constantes.STATUS_PROCESSO_VERIFICA_IMPRESSORA StatusProcesso
        {
            get { return _statusProcesso; }
            set { _statusProcesso = value; }
        }
        public Constantes.STATUS_COMUNICACAO Comunicacao
        {
            get { return _comunicacao; }
            set { _comunicacao = value; }
        }
        public Constantes.STATUS_IMPRESSORA StatusImpressora1
        {
            get { return _statusImpressora1; }
            set { _statusImpressora1 = value; }
        }
        public Constantes.STATUS_IMPRESSORA_REP_PLUS StatusImpressoraRepPlus1
        {
            get { return _statusImpressoraRepPlus1; }
            set { _statusImpressoraRepPlus1 = value; }
        }
        public Constantes.STATUS_IMPRESSORA_REP_PLUS StatusImpressoraRepPlus2
        {
            get { return _statusImpressoraRepPlus2; }
            set { _statusImpressoraRepPlus2 = value; }
        }
        public Constantes.STATUS_IMPRESSORA StatusImpressora2
        {
            get { return _statusImpressora2; }
            set { _statusImpressora2 = value; }
        }
        /// <summary>
        /// The constructor fills this from its grupoRep argument, even though that argument is
        /// listed sixth.
        /// </summary>
        public int grupoRepId
        {
            get { return _grupoRepId; }
            set { _grupoRepId = value; }
        }
    }
}
