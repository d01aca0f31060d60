/*
 * Declares NU1100Util, a public class with no members.
 */
namespace org.pelravio.brividex.watchComm.impl.NU1100
{
    public class NU1100Util
    {

    }
}
