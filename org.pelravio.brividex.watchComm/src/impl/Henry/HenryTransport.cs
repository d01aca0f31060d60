/*
 * Sends one request over an already connected TcpClient, then polls the socket until a complete
 * response frame arrives or the timeout runs out, and returns all bytes received.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;

namespace org.pelravio.brividex.watchComm.impl.Henry
{
    public class HenryTransport
    {
        /// <summary>
        /// Each poll sleeps 50 ms, so the default 5000 ms allows 100 polls. A null msg returns an
        /// empty array without sending, and a disconnected client throws. A timeout throws "Not
        /// response.", and if Send reports 0 bytes an empty array is returned.
        /// </summary>
        public Byte[] SendAndReceivePackage(byte[] msg, TcpClient tcpClient, int timeoutMs = 5000)
        {
            int PollMs = 50;
            byte[] packageReceived = new byte[10000];

            List<Byte> lstDataRecieved = new List<byte>();

            int waitResponse = timeoutMs / PollMs;

            bool ByteComplete = false;

            int hasRead = 0;
            if (msg != null)
            {
                if (tcpClient.Connected)
                {
                    if (tcpClient.Client.Send(msg) > 0)
                    {
                        int StartPosition = -1;
                        int StopPosition = -1;
                        int packageSize = 0;

                        do
                        {
                            // Receive is only called once bytes are available, so the wait stays
                            // bounded by timeoutMs.
                            hasRead = tcpClient.Client.Available > 0 ? tcpClient.Client.Receive(packageReceived) : 0;
                            if (hasRead > 0)
                            {
                                Byte[] auxPackage = new Byte[hasRead];
                                System.Array.Copy(packageReceived, auxPackage, hasRead);
                                lstDataRecieved.AddRange(auxPackage);

                                // The start is the first byte equal to 2 in the accumulated data.
                                // It is looked up until found and then kept.
                                if (StartPosition == -1)
                                    StartPosition = lstDataRecieved.IndexOf(2);

                                // The two bytes after the start form a little-endian length: for
                                // bytes 0x05, 0x00, packageSize is 5.
                                if (StartPosition != -1 && lstDataRecieved.Count > StartPosition + 2)
                                {
                                    packageSize = lstDataRecieved[StartPosition + 1];
                                    packageSize += lstDataRecieved[StartPosition + 2] << 8;
                                }
                                // The frame counts as ended when the byte at index packageSize + 4
                                // of the accumulated list equals 3. With packageSize 5, that is
                                // index 9.
                                if (lstDataRecieved.Count > packageSize + 4)
                                {
                                    if (lstDataRecieved[packageSize + 4] == 3)
                                        StopPosition = packageSize + 4;
                                }
                            }

                            Thread.Sleep(PollMs);
                            waitResponse--;
                            ByteComplete = StartPosition > -1 && StopPosition > -1 && StopPosition > StartPosition;
                        } while (!ByteComplete && waitResponse > 0);

                        if (!ByteComplete)
                            throw new Exception("Not response.");
                    }
                }
                else
                    throw new Exception("Device not conected.");
            }

            return lstDataRecieved.ToArray();
        }
    }
}
