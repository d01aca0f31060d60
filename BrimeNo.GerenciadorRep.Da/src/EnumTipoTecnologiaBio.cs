namespace BrimeNo.GerenciadorRep.Da
{
    /// <summary>
    /// Biometric technology of a terminal, as the numbers are stored.
    /// </summary>
    public enum EnumTipoTecnologiaBio
    {
        EBioNP = 1,
        EBioNPLF = 6,
        EBioLeitor = 7
    }
}
