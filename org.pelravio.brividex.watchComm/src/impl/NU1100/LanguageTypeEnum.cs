/*
 * Device language codes: English 0, simplified Chinese 1, traditional Chinese 2.
 */
namespace org.pelravio.brividex.watchComm.impl.NU1100
{
    public enum LanguageTypeEnum
    {
        English = 0,
        Chinese_Simplified = 1,
        Chinese_Traditional = 2,
    }
}
