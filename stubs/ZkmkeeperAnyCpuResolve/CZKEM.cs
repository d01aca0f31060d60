// Stand-in for the ZK device driver wrapper (class CZKEM of ZkmkeeperAnyCpuResolve), which is not
// available here. Only the members org.pelravio.brividex.watchComm calls; they do nothing yet.
namespace ZkmkeeperAnyCpuResolve
{
    public class CZKEM
    {
        public bool Connect_Net(string ipAddress, int port)
        {
            throw new System.NotImplementedException();
        }

        public bool GetLastError(ref int errorCode)
        {
            throw new System.NotImplementedException();
        }

        public void Disconnect()
        {
            throw new System.NotImplementedException();
        }
    }
}
