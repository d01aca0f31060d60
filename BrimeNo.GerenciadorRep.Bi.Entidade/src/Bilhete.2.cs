/*
 * Holds one punch record read from a device: device id, pis, NSR, card number, enrollment, date,
 * time and a processed flag. It also holds filter settings for querying such records: a date
 * range, a card-filter flag, multi-device options and a device-id list. The class contains only
 * fields and pass-through properties, with no logic.
 */
using System;


namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    public class Bilhete
    {
        private int _repId;
        /// <summary>
        /// Date and time are kept in two separate DateTime fields, and nothing here combines them
        /// or keeps them consistent.
        /// </summary>
        private DateTime _hora;
        private DateTime _data;
        private long _carimbo;
        private bool _processado;
        private string _pis;
        private uint _nsr;
        /// <summary>
        /// DataDe and DataAte sit beside the TemIntervaloData flag, but no code links them, so
        /// callers decide whether the range is applied.
        /// </summary>
        private DateTime _dataDe;
        private DateTime _dataAte;
        private bool _temFiltroCartao;
        private bool _temIntervaloData;
        private bool _todosRepPorEmpregador;
        private bool _multiRep;
        /// <summary>
        /// RepIds is a single string, so any separator or format for multiple ids is up to its
        /// producers and consumers.
        /// </summary>
        private string _repIds;
        /// <summary>
        /// UInt64 and ulong are the same type, so Cartao exposes this field directly.
        /// </summary>
        private UInt64 _cartao;
        private int _bilheteId;
        private string _matricula;
        private string _descricaoRep;
        private string _numTerminal;

        public int RepId { get => _repId; set => _repId = value; }
        public string Pis { get => _pis; set => _pis = value; }
        public uint Nsr { get => _nsr; set => _nsr = value; }
        public long Carimbo { get => _carimbo; set => _carimbo = value; }
        public DateTime Data { get => _data; set => _data = value; }
        public DateTime Hora { get => _hora; set => _hora = value; }
        public bool Processado { get => _processado; set => _processado = value; }
        public DateTime DataDe { get => _dataDe; set => _dataDe = value; }
        public DateTime DataAte { get => _dataAte; set => _dataAte = value; }
        public bool TemFiltroCartao { get => _temFiltroCartao; set => _temFiltroCartao = value; }
        public bool TemIntervaloData { get => _temIntervaloData; set => _temIntervaloData = value; }
        public bool MultiRep { get => _multiRep; set => _multiRep = value; }
        public bool TodosRepPorEmpregador { get => _todosRepPorEmpregador; set => _todosRepPorEmpregador = value; }
        public string RepIds { get => _repIds; set => _repIds = value; }
        public ulong Cartao { get => _cartao; set => _cartao = value; }
        public string Matricula { get => _matricula; set => _matricula = value; }
        public int BilheteId { get => _bilheteId; set => _bilheteId = value; }
        public string DescricaoRep { get => _descricaoRep; set => _descricaoRep = value; }
        public string NumTerminal { get => _numTerminal; set => _numTerminal = value; }
    }
}
