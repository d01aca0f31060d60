/*
 * Card list state: not loaded 0, loaded and enabled 1, loaded but disabled 2.
 */
namespace org.pelravio.brividex.watchComm.impl.micropointip
{
    public enum ECardListStatus
    {
        NotLoaded = 0,
        LoadedEnabled = 1,
        LoadedDisabled = 2,
    }
}
