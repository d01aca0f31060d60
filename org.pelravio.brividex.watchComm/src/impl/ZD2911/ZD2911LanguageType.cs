/*
 * Device language codes: English 0, the unset default, and Chinese 1.
 */
namespace org.pelravio.brividex.watchComm.impl.ZD2911
{
    public enum ZD2911LanguageType
    {
        English = 0,
        Chinese = 1,
    }
}
