// Stand-in for the ZK device driver wrapper (class CZKEM of ZkmkeeperAnyCpuResolve), which is not
// available here. watchComm calls only Connect_Net, GetLastError and Disconnect (to connect the
// Face, PrintPointLi and BioLite types); the zkemkeeper stand-in has them, in the same form, and
// reaches the simulated ZK device of stubs/ZKDevice.
namespace ZkmkeeperAnyCpuResolve
{
    public class CZKEM : zkemkeeper.CZKEMClass
    {
    }
}
