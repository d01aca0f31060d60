/*
 * Declares five logging methods, one per severity, each taking a message and returning int.
 */
namespace acesso
{
    public interface IfaceVerbose
    {
        int verboseFATAL(string msg);
        int verboseERROR(string msg);
        int verboseWARN(string msg);
        int verboseINFO(string msg);
        int verboseDEBUG(string msg);
    }
}
