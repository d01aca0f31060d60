/*
 * Face template formats whose only member is 0, the unset default.
 */
namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    public enum EFaceTemplateFormat
    {
        Visica = 0,
    }
}
