namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    /// <summary>
    /// Códigos dos tipos de firmwares disponíveis (valor bin)
    /// </summary>
    public enum EFirmwareType
    {
        /// <summary>
        /// Zero, the unassigned default, is REP, and codes run 0 to 8 with no gaps.
        /// </summary>
        REP = 0,
        MiniREPSuprema = 1,
        MiniREPSagem = 2,
        REPHome = 3,
        REPIII = 4,
        MiniREPInmetro = 5,
        MiniREPInmetroPlus = 6,
        MiniRepC = 7,
        RepC = 8,
    }
}
