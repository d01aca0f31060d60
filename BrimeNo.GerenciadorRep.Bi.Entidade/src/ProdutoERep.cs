namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    /// <summary>
    /// Product whose reply Empregador(byte[], int) decodes: Genesis keeps a 6-byte CEI, EpRep a
    /// 7-byte one.
    /// </summary>
    public enum ProdutoERep
    {
        Genesis = 0,
        EpRep = 2
    }
}
