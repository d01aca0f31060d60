/*
 * A punch message with only the base defaults, whose GetData returns null instead of a byte
 * payload.
 */
using org.pelravio.brividex.watchComm.api;
using System;

namespace org.pelravio.brividex.watchComm.impl
{
    class BioLiteConcretePunchMessage : AbstractPunchMessage
    {
        public const UInt32 GENERIC_PUNCH_MESSAGE_SIZE = 14;

        public BioLiteConcretePunchMessage()
            : base()
        {
 	
        }

        public override byte[] GetData() 
        {
            return null;
        }
    }
}
