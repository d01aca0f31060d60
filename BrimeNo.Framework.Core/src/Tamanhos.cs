namespace Framework.Core
{
    /// <summary>
    /// Size limits of text columns, passed to the data layer's parameters.
    /// </summary>
    public static class Tamanhos
    {
        public const int Texto10 = 10;
        public const int Texto255 = 255;
    }
}
