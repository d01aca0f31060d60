/*
 * Builds the two-byte payload that turns each of two biometric readers on or off. GetData writes,
 * in order for Reader1 and then Reader2, the first byte of Util.Int64ToBCD of 1 when the reader is
 * enabled or of 0 when it is not, matching PARTIAL_MESSAGE_SIZE.
 */
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.biopoint
{
    internal class BioPointProgramBiometicReaderUse : AbstractMessage
    {
        public const int PARTIAL_MESSAGE_SIZE = 2;

        private bool _reader1;
        public bool Reader1
        {
            get { return _reader1; }
            set { _reader1 = value; }
        }

        private bool _reader2;
        public bool Reader2
        {
            get { return _reader2; }
            set { _reader2 = value; }
        }

        public override byte[] GetData()
        {
            return new byte[] { Util.Int64ToBCD(Reader1 ? 1 : 0)[0], Util.Int64ToBCD(Reader2 ? 1 : 0)[0] };
        }
    }
}
