/*
 * For each of three protocol types, opens and closes a WatchComm connection to a fresh simulated
 * ZK device and checks the TCPComm Connected flag. It then expects DeviceConnectionException when
 * opening against a port with no listener.
 */
using System.Net;
using System.Net.Sockets;
using org.pelravio.brividex.watchComm.api;
using Watch = org.pelravio.brividex.watchComm.impl.WatchComm;
using Xunit;

namespace Brimeno.Tests.WatchCommSdk
{
    // Face, PrintPointLi and BioLite connect through ZkmkeeperAnyCpuResolve.CZKEM to the simulated
    // ZK device; their other operations are the stubs of the protocol classes.
    public class ZkFamilyTests
    {
        [Theory]
        [InlineData(WatchProtocolType.Face)]
        [InlineData(WatchProtocolType.PrintPointLi)]
        [InlineData(WatchProtocolType.BioLite)]
        public void ConnectsThroughTheZkDriver(WatchProtocolType type)
        {
            var device = new ZKDevice.Device(0);
            // The device's listening port is read back from Port.
            IComm comm = new TCPComm("127.0.0.1", device.Port);
            var w = new Watch(type, comm, 1, "", WatchConnectionType.ConnectedMode, "1.0.0");
            w.OpenConnection();
            Assert.True(comm.Connected);
            w.CloseConnection();
            Assert.False(comm.Connected);

            // A port bound and released at once, so nothing listens there and opening must fail.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int closed = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var none = new Watch(type, new TCPComm("127.0.0.1", closed), 1, "", WatchConnectionType.ConnectedMode, "1.0.0");
            Assert.Throws<DeviceConnectionException>(() => none.OpenConnection());
        }
    }
}
