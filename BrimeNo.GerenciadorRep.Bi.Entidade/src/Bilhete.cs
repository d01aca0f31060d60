using System;

namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    public class Bilhete
    {
        private int _repId;
        /// <summary>
        /// Date and time are kept in two separate DateTime fields, and nothing here combines them,
        /// so whatever date part _hora holds and whatever time part _data holds is kept exactly as
        /// the caller stored it.
        /// </summary>
        private System.DateTime _hora;
        private System.DateTime _data;
        private long _carimbo;
        private bool _processado;
        private string _pis;
        /// <summary>
        /// _nsr is unsigned, so it cannot hold negative numbers, unlike the int NSR fields in
        /// RepAFD.
        /// </summary>
        private uint _nsr;
        /// <summary>
        /// None of these fields has an initializer: unset DateTime fields stay at
        /// DateTime.MinValue, strings stay null and flags stay false.
        /// </summary>
        private System.DateTime _dataDe;
        private System.DateTime _dataAte;
        private bool _temFiltroCartao;
        private bool _temIntervaloData;
        private bool _todosRepPorEmpregador;
        private bool _multiRep;
        /// <summary>
        /// _repIds is a string kept apart from the int _repId, and nothing here parses or checks
        /// its format.
        /// </summary>
        private string _repIds;
        /// <summary>
        /// _cartao is a ulong, so it holds card values up to 18446744073709551615.
        /// </summary>
        private ulong _cartao;
        private int _bilheteId;
        private string _matricula;
        private string _descricaoRep;
        private string _numTerminal;

        public int RepId
        {
            get { return _repId; }
            set { _repId = value; }
        }

        public string Pis
        {
            get { return _pis; }
            set { _pis = value; }
        }

        public uint Nsr
        {
            get { return _nsr; }
            set { _nsr = value; }
        }

        public long Carimbo
        {
            get { return _carimbo; }
            set { _carimbo = value; }
        }


        public System.DateTime Data
        {
            get { return _data; }
            set { _data = value; }
        }

        public System.DateTime Hora
        {
            get { return _hora; }
            set { _hora = value; }
        }

        public bool Processado
        {
            get { return _processado; }
            set { _processado = value; }
        }

        public System.DateTime DataDe
        {
            get { return _dataDe; }
            set { _dataDe = value; }
        }

        public System.DateTime DataAte
        {
            get { return _dataAte; }
            set { _dataAte = value; }
        }

        public bool TemFiltroCartao
        {
            get { return _temFiltroCartao; }
            set { _temFiltroCartao = value; }
        }

        public bool TemIntervaloData
        {
            get { return _temIntervaloData; }
            set { _temIntervaloData = value; }
        }

        public bool MultiRep
        {
            get { return _multiRep; }
            set { _multiRep = value; }
        }

        public bool TodosRepPorEmpregador
        {
            get { return _todosRepPorEmpregador; }
            set { _todosRepPorEmpregador = value; }
        }

        public string RepIds
        {
            get { return _repIds; }
            set { _repIds = value; }
        }

        public ulong Cartao
        {
            get { return _cartao; }
            set { _cartao = value; }
        }

        public string Matricula
        {
            get { return _matricula; }
            set { _matricula = value; }
        }

        public int BilheteId
        {
            get { return _bilheteId; }
            set { _bilheteId = value; }
        }

        public string DescricaoRep
        {
            get { return _descricaoRep; }
            set { _descricaoRep = value; }
        }

        public string NumTerminal
        {
            get { return _numTerminal; }
            set { _numTerminal = value; }
        }


    }
}
