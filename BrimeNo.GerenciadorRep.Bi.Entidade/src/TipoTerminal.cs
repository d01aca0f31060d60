namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    /// <summary>
    /// Terminal model of a REP (TipoTerminalMetaDado) and its synchronisation state.
    /// </summary>
    public class TipoTerminal
    {
        public int TerminalId { get; set; }
        public string Descricao { get; set; }
        public string Ip { get; set; }
        public int Porta { get; set; }
        public ushort Numero { get; set; }
        public int RepId { get; set; }
        public bool Sincronizado { get; set; }
    }
}
