/*
 * Holds a start and end value as plain strings in a COM-visible class with an AutoDual interface;
 * nothing parses, validates or orders them.
 */
using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{
	[Guid("AB55F247-D316-4787-B267-ADF4ED26A84E")]
	[ClassInterface(ClassInterfaceType.AutoDual)]    
	public class ShiftTable
    {
		private String _inicio;

		public String Inicio
		{
		  get { return _inicio; }
		  set { _inicio = value; }
		}
		private String _fim;

		public String Fim
		{
		  get { return _fim; }
		  set { _fim = value; }
		}
        

	}

}
