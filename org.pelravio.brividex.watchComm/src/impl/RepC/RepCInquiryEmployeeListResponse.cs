/*
 * Decodes a received employee list reply into PrintPointEmployee objects, all in the constructor.
 * The message is receive-only, so GetData and GetSize throw NotSupportedException. After an unread
 * first byte, byte 1 holds the employee count in BCD. It is followed by one 61-byte record per
 * employee: 6 CPF bytes, 52 name bytes and 3 password bytes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using org.pelravio.brividex.watchComm.business;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.RepC
{
    /// <summary>
    /// InquiryEmployee's message.
    /// Ack: Data.
    /// </summary>
    internal class RepCInquiryEmployeeListResponse : AbstractMessage
    {
        #region Public Method
        public List<PrintPointEmployee> Employees
        { 
            get { return _employees; } 
        }

        private List<PrintPointEmployee> _employees = new List<PrintPointEmployee>();

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="data">Received data.</param>
        internal RepCInquiryEmployeeListResponse( byte[] data )
        {
			string strCPF = "";
			string name = "";
			string password = "";
			byte[] bAux;
			
			int i = 0;
			int iAux = 1;
			// The BCD count from byte 1 sets how many records are read, so data must hold at least
			// 2 + 61 × count bytes or IndexOutOfRangeException follows.
			int employeeAmount = Int32.Parse( Util.BCDtoInt32( new byte[] { data[iAux++] } ).ToString() );
			for( ; i < employeeAmount ; i++ )
			{
				// The six CPF bytes are stored reversed before conversion. The number is then
				// left-padded with zeros to 12 digits so leading zeros come back.
				bAux = new byte[ 6 ];
                bAux[5]	=	data[ iAux++ ];
                bAux[4]	=	data[ iAux++ ];
                bAux[3]	=	data[ iAux++ ];
                bAux[2]	=	data[ iAux++ ];
                bAux[1]	=	data[ iAux++ ];
                bAux[0]	=	data[ iAux++ ];
                strCPF	=	Util.BCDtoInt64( bAux ).ToString().PadLeft( 12, Char.Parse( "0" ) );
                
                name	=	String.Empty;
				// Each name byte is decoded alone with the system default encoding. All 52
				// characters are kept, padding included, with no trimming.
				for( int j = 0 ; j < 52 ; j++ )
				{
					name	+=	Encoding.Default.GetChars( new byte[]{ data[ iAux++ ]} )[ 0 ];
				}

                // The password's three bytes are reversed the same way, and the result is padded
                // to six digits.
                bAux = new byte[3];
                bAux[2]	=	data[ iAux++ ];
                bAux[1]	=	data[ iAux++ ];
                bAux[0]	=	data[ iAux++ ];
                password	=	Util.BCDtoInt64( bAux ).ToString().PadLeft( 6, Char.Parse( "0" ) );
				
				PrintPointEmployee employee = new PrintPointEmployee();
				employee.Cpf = strCPF;
				employee.Name = name;
				employee.Password = password;
				_employees.Add(employee);
			}
        }
        #endregion

        #region AbstractMessage Members

        /// <summary>
        /// Get message data.
        /// Not supported for a received message.
        /// </summary>
        /// <returns>Data to send.</returns>
        public override byte[] GetData()
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// Get message size.
        /// Not supported for a received message.
        /// </summary>
        /// <returns>Message size.</returns>
        public override int GetSize()
        {
            throw new NotSupportedException();
        }

        #endregion

    }
}
