/*
 * Stores one credential's card code, CPF and version byte behind an auto-dual COM class interface.
 * It orders credentials by the numeric value of their card codes, ascending or descending
 * according to _crescentOrder.
 */
using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{
	/// <summary>
	/// A credential whose holder is identified by CPF instead of PIS.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual), Guid("B7CE395F-810B-41A2-9F0D-394B0F60F196")]

	public class CredentialWithCpf : IComparable
	{
		private String _cardCode;
		public String CardCode
		{
			get
			{
				return _cardCode;
			}
			set
			{
				_cardCode = value;
			}
		}

		private String _cpf;
		public String Cpf
		{
			get
			{
				return _cpf;
			}
			// Pads on the left with zeros, then keeps the leading 11 characters: "123" becomes
			// "00000000123". A null value throws here.
			set
			{				
				// Normalised to exactly 11 characters, as Credential does with the PIS.
				_cpf = value.PadLeft(11, Char.Parse("0")).Substring(0,11);
			}
		}

		private Byte _version;
		public Byte Version
		{
			get
			{
				return _version;
			}
			set
			{
				_version = value;
			}
		}

		/// <summary>
		/// Starts false, so CompareTo sorts descending unless code in this assembly sets it.
		/// </summary>
		internal bool _crescentOrder;
		public CredentialWithCpf()
		{
			
		}

        /// <summary>
        /// If either card code fails to parse, the catch returns 0 and the two sort as equal. A
        /// null obj reaches the catch through registry.CardCode and also returns 0. An object of
        /// another type fails at the cast, which sits outside the try, so its InvalidCastException
        /// escapes.
        /// </summary>
        public int CompareTo(Object obj)
        {
            CredentialWithCpf registry = (CredentialWithCpf)obj;
            try
            {
                if (Decimal.Parse(this.CardCode) < Decimal.Parse(registry.CardCode))
                {
                    return (_crescentOrder) ? -1 : 1;
                }
                else if (Decimal.Parse(this.CardCode) > Decimal.Parse(registry.CardCode))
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
	}
}
