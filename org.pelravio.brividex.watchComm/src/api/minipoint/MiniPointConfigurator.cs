/*
 * Sends one configuration command over TCP: the serial port number goes out as four bytes and a
 * one-byte reply must be zero, and the connection is closed in the finally block whenever it was
 * created.
 */
using System;
using System.Runtime.InteropServices;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.api.minipoint
{
    [ClassInterface(ClassInterfaceType.AutoDual), 
	Guid("FE44C0F4-F6D8-4ddd-9EBF-DA19BCCCE0CA")]
    public class MiniPointConfigurator
    {
        public static void SetSerialPort(string ip, int port, int serialPort)
        {
            TCPComm _con = null;

            try
            {
                _con = new TCPComm(ip, port);

                _con.Open();
                Byte[] command = new Byte[4];

                // The port is sent most significant byte first, so 4001 (0x0FA1) is sent as 00 00
                // 0F A1.
                command[0] = (Byte)(serialPort >> 24);
                command[1] = (Byte)(serialPort >> 16);
                command[2] = (Byte)(serialPort >> 8);
                command[3] = (Byte)(serialPort);

                
                _con.Send(command);
                Byte[] _data_return = new Byte[1];

                int _size = _con.Receive(_data_return);

                // A reply of any other length, including none, ends the call without error; only a
                // single nonzero byte is rejected.
                if (_size == 1)
                {
                    if (_data_return[0] != 0)
                    {
                        throw new InvalidOperationException("Service has returned a invalid status for this operation.");
                    }
                }
            }
            catch
            {
                // Every exception from the try block, including the status error above, is
                // replaced by this one, so callers see one type and message for both failures.
                throw new InvalidOperationException("Configurator has failed to configure remote service.");
            }
            finally
            {
                if (_con != null)
                {
                    _con.Close();
                }
            }
        }       
    }
}
