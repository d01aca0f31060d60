/*
 * Holds a credential made of a card code and a PIS number, and sorts credentials by the numeric
 * value of the card code in the direction chosen by _crescentOrder.
 */
using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{
	/// <summary>
	/// Summary description for Credential.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual), Guid("CD6C8D17-870B-4bfa-A537-3C859572B16B")]

	public class Credential : IComparable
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

		private String _pis;
		public String Pis
		{
			get
			{
				return _pis;
			}
			set
			{				
				// Always stores exactly 12 characters: shorter values are left-padded with zeros
				// and longer ones keep their first 12, e.g. 123 becomes 000000000123.
				_pis = value.PadLeft(12, Char.Parse("0")).Substring(0,12);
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

		internal bool _crescentOrder;
		public Credential()
		{
			
		}

        /// <summary>
        /// Compares card codes as decimals, so 9 sorts before 10 in ascending order. _crescentOrder
        /// true gives ascending order and false gives descending, and codes that do not parse
        /// compare as equal.
        /// </summary>
        public int CompareTo(Object obj)
        {
            Credential registry = (Credential)obj;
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
