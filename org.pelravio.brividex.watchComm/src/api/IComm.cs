using System;

namespace org.pelravio.brividex.watchComm.api
{
    /// <summary>
    /// One connection abstraction serves every device family. The boolean flags and device object
    /// properties tell an implementation which SDK object applies to the current device.
    /// </summary>
    public interface IComm
    {
        
        /// <summary>
        /// Executa a abertura da conexão
        /// </summary>
        void Open();

        /// <summary>
        /// Executa o fechamento da conexão
        /// </summary>
        void Close();
        /// <summary>
        /// Close(bool force) is the overload with an explicit force flag; what forcing does is left
        /// to each implementation.
        /// </summary>
        void Close(bool force);

        /// <summary>
        /// Envia dados
        /// </summary>
        /// <param name="data"></param>
        void Send(byte[] data);

        /// <summary>
        /// Recebe dados
        /// </summary>
        /// <param name="data"></param>
        /// <returns>quantidade de bytes recebidos</returns>
        int Receive(byte[] data);


        /// <summary>
        /// Configura o timeout
        /// </summary>
        /// <param name="timeOut"></param>
        void SetTimeOut(int timeOut);

        void SetSendBufferSize(Int64 bufferSize);
        /// <summary>
        /// The timeout is set as int but read back as uint.
        /// </summary>
        uint GetTimeOut();

        String IPAddress { get; }

        String EncryptionKeyComm { get; set; }

        int IPPort { get; }

        string Password { get; }

        /// <summary>
        /// Only the device object that matches the flag set below is expected to be in use.
        /// </summary>
        ZkmkeeperAnyCpuResolve.CZKEM ZkemkeeperObject { get; set; }

        Riss.Devices.Device Zd2911DeviceObject { get; set; }

        Riss.Devices.DeviceConnection Zd2911DeviceConnectionObject { get; set; }

        Boolean Zd2911 { get; set; }

        bool Connected { get; }

        bool Zkemkeeper { get; set; }

        bool Zkemkeeperbz900 { get; set; }

        bool FaceHanvon { get; set; }

        bool FaceAccess { get; set; }

        bool NU1100 { get; set; }

        bool InBio { get; set; }

        /// <summary>
        /// This pointer is the native InBio handle, used only when InBio is true.
        /// </summary>
        IntPtr InBioPtrObject { get; set; }

        System.Net.Sockets.TcpClient TCPLClient { get; set; }

        OperationType OperationType { get; set; }

        Inttelix.Device.FaceAccess.FaceAccessDevice FaceAccessDevice { get; set; }

    }
}
