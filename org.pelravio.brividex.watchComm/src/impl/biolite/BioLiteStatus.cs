/*
 * Adds no members of its own; all status handling comes from AbstractCHstatus.
 */
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.impl;

namespace org.pelravio.brividex.watchComm.impl.biolite
{
    public class BioLiteStatus : AbstractCHstatus
    {
        public BioLiteStatus()
        { 
        }
    }
}
