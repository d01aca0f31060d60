// TEMP
// answers its own identification and connection-end frames.
using System.Collections.Generic;

namespace WatchCommDevices
{
    public class MicroPointIpDevice : Device
    {
        public override byte[] Cut(List<byte> buffer)
        {
            buffer.Clear();
            return null;
        }

        public override IEnumerable<byte[]> Answer(byte[] frame)
        {
            yield break;
        }
    }
}
