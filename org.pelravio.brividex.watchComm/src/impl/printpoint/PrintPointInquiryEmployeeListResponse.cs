/*
 * Parses a raw employee-list reply into PrintPointEmployee objects inside the constructor. It
 * skips byte 0 and reads a one-byte BCD count. For each employee it then reads a fixed 61-byte
 * record: six BCD bytes of PIS, 52 name bytes and three BCD bytes of password. The message is only
 * ever read, so GetData and GetSize throw NotImplementedException.
 */
using System;
using System.Collections.Generic;
using System.Text;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{   
    internal class PrintPointInquiryEmployeeListResponse : AbstractMessage
    {
        private List<PrintPointEmployee> _employees = new List<PrintPointEmployee>();
        public List<PrintPointEmployee> Employees
        {
            get { return _employees; }
        }

        internal PrintPointInquiryEmployeeListResponse(byte[] data)
        {
           
            String pis = "";
            String name = "";
            String password = "";

            // Byte 0 is skipped and the count is read at index 1. With count n the data needs at
            // least 2 + 61n bytes (124 for two employees), or indexing throws
            // IndexOutOfRangeException.
            int index = 1;
            byte[] temp = null;

            int total;
            total = Int32.Parse(Util.BCDtoInt32(new byte[] { data[index++] }).ToString());
           
            for (int i = 0; i < total; i++)
            {
                temp = new byte[6];
                // Bytes are copied into temp back to front before Util.BCDtoInt64 converts them;
                // the password uses the same order.
                temp[5] = data[index++];
                temp[4] = data[index++];
                temp[3] = data[index++];
                temp[2] = data[index++];
                temp[1] = data[index++];
                temp[0] = data[index++];
              
                // Padded back to 12 digits because the numeric conversion drops leading zeros.
                pis = Util.BCDtoInt64(temp).ToString().PadLeft(12, '0');
                
                name = String.Empty;
                for (int x = 0; x < 52; x++)
                {
                    // Each name byte is decoded alone with the system default code page; all 52
                    // characters are kept, with no trimming.
                    name += Encoding.Default.GetChars(new byte[] { data[index++] })[0];
                }

                temp = new byte[3];
                temp[2] = data[index++];
                temp[1] = data[index++];
                temp[0] = data[index++];
                
                // Padded to 6 digits for the same reason as the PIS.
                password = Util.BCDtoInt64(temp).ToString().PadLeft(6, '0');

                var employee = new PrintPointEmployee();
                employee.Pis = pis;
                employee.Name = name;
                employee.Password = password;
                _employees.Add(employee);
            }
        }

        public override byte[] GetData()
        {
            throw new NotImplementedException();
        }

        public override int GetSize()
        {
            throw new NotImplementedException();
        }
    }    
}
