namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    /// <summary>
    /// Indica o nível de energia a ser utilizado na impressora
    /// </summary>
    public enum EPrintPointEnergyPrinter
    {
        /// <summary>
        /// Caso o nível de energia usado na impressora seja regular
        /// </summary>
        Regular = 0,
    
        /// <summary>
        /// Caso o nível de energia usado na impressora seja elevado
        /// </summary>
        Elevated = 1,
    
        /// <summary>
        /// Caso o nível de energia usado na impressora seja reduzido
        /// </summary>
        Reduced = 2,
    }
}
