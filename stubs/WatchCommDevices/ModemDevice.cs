// Stand-in for the modem that puts a serial time clock on the network (see Device.cs): it only
// answers its own identification and connection-end frames.
using System.Collections.Generic;

namespace WatchCommDevices
{
    public class ModemDevice : Device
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
