/*
 * Holds a socket together with a fixed 3000-byte data buffer.
 */
namespace BrimeNo.Framework.Comunicacao
{
    using System.Net.Sockets;

    public class CSocketPacket
    {
        public byte[] dataBuffer = new byte[0xbb8];
        public Socket thisSocket;
    }
}
