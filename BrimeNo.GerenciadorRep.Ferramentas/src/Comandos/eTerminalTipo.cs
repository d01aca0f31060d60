/*
 * Names the numeric terminal model codes; each member's value is the stored code, so renumbering a
 * member changes what existing records mean. The numbering skips 4, 5 and 23, so casting one of
 * those numbers to the enum gives a value with no name, which ToString prints as the bare number.
 */
namespace BrimeNo.GerenciadorRep.Ferramentas.Comandos
{
    /// <summary>
    /// Terminal model codes (TipoTerminalMetaDado.terminalId). 1 to 12 are the older models,
    /// 13 and up the TipoInnerRepPlus codes.
    /// </summary>
    public enum eTerminalTipo
    {
        InnerBioPonto = 1,
        InnerBarPonto = 2,
        InnerProxPonto = 3,
        InnerBioBarPonto = 6,
        InnerBioProxPonto = 7,
        InnerBlackBioPonto = 8,
        InnerBlackBarPonto = 9,
        InnerBlackProxPonto = 10,
        InnerBlackBioBarPonto = 11,
        InnerBlackBioProxPonto = 12,
        InnerPlusWindows = 13,
        InnerPlusBioProx = 14,
        InnerPlusBioBar = 15,
        InnerPlusDemoWindows = 16,
        InnerPlusLinuxHid = 17,
        InnerPlusDemoLinuxHid = 18,
        InnerPlusLinux = 19,
        InnerPlusDemoLinux = 20,
        TaskInova3 = 21,
        InnerPlus = 22,
        InnerBlack373Linux = 24,
        InnerBlack373HID = 25,
        InnerPlusWindowsLM = 26,
        InnerPlusDemoWindowsLM = 27,
        TaskInova4LM = 28,
        TaskInova4Linux = 29,
        TaskInova4373LM = 30,
        TaskInova4373Linux = 31,
        InnerBlack373LM = 32,
        Inner4PontoLinux = 33,
        Inner4PontoHID = 34,
        Inner4PontoLM = 35
    }
}
