namespace BrimeNo.GerenciadorRep.Da
{
    /// <summary>
    /// Reader kinds of a REP (TipoTerminal) and reader technologies, as their numbers are stored.
    /// </summary>
    public static class ConsultaRep
    {
        public enum TipoReader
        {
            Biometria = 1,
            Barras = 2,
            Proximidade = 3,
            Magnetico = 4,
            NaoSelecionado = 5,
            BiometriaBarras = 6,
            BiometriaProx = 7,
            PontoBiometria = 8,
            PontoBarras = 9,
            PontoProximidade = 10,
            PontoBiometriaBarras = 11,
            PontoBiometriaProx = 12,
            InnerRepPlus = 13,
            InnerRepPlusBioProx = 14,
            InnerRepPlusBioBarras = 15
        }

        public enum TecnologiaReader
        {
            Prox = 2
        }
    }
}
