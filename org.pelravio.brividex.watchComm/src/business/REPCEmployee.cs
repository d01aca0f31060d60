/*
 * Holds an employee's name, password and CPF, each stored at a fixed width, and sorts employees by
 * CPF number.
 */
using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{
	[ClassInterface(ClassInterfaceType.AutoDual), Guid("C138EAB3-05CE-4B94-91AB-4BCD89A4B623")]

	public class REPCEmployee : IComparable
	{
		protected String _name;
		public virtual String Name
		{
			get
			{
				return _name;
			}
			set
			{
				// Name is always 52 characters: null becomes empty, then the text is space-padded
				// on the right or cut to its first 52.
				_name = (value == null ? "" : value).PadRight(52, Char.Parse(" ")).Substring(0,52);
			}
		}

		protected String _password;
		public virtual String Password
		{
			get
			{
				return _password;
			}
			set
			{
				// Password is zero-padded on the left to 6 characters, e.g. 42 becomes 000042;
				// longer values keep their first 6.
				_password = (value == null ? "" : value).PadLeft(6, Char.Parse("0")).Substring(0,6);
			}
		}

		private String _cpf;
		public String Cpf
		{
			get
			{
				return _cpf;
			}
			set
			{
				// CPF is zero-padded on the left to 12 characters, e.g. 123 becomes 000000000123.
				_cpf = (value == null ? "" : value).PadLeft(12, Char.Parse("0")).Substring(0,12);
			}
		}

		internal bool _crescentOrder;
        /// <summary>
        /// Parses the CPF as Int64, so leading zeros do not affect the order. The direction follows
        /// _crescentOrder, and a CPF that fails to parse compares as equal.
        /// </summary>
        public int CompareTo(Object obj)
        {
            REPCEmployee registry = (REPCEmployee)obj;
            try
            {
                if (Int64.Parse(this.Cpf) < Int64.Parse(registry.Cpf))
                {
                    return (_crescentOrder) ? -1 : 1;
                }
                else if (Int64.Parse(this.Cpf) > Int64.Parse(registry.Cpf))
                {
                    return (_crescentOrder) ? 1 : -1;
                }
                else
                {
                    return 0;
                }
            }
            catch
            {
                return 0;
            }
        }
		public REPCEmployee()
		{
			
		}
	}
}
