namespace BrimeNo.Framework.Comunicacao
{
    /// <summary>
    /// Product of an envelope: it chooses the start marker, the scrambling constants and the
    /// trailer (checksum or HMAC).
    /// </summary>
    public enum EnumProdutos_EnvelopeTCP : byte
    {
        RepNaoPlus = 1,
        RepPlus = 2
    }
}
