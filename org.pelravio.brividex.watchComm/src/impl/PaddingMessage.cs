/*
 * Wraps a raw byte buffer as a message and returns the same array from GetData. A one-byte flag
 * message builds on it, storing 0x01 for enabled and 0x00 for disabled.
 */
using System;
using org.pelravio.brividex.watchComm.business;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl{
	internal class PaddingMessage:AbstractMessage{
		byte [] data;
		public byte [] Data{
			get{ return data; }
			set{ data = value; }
		}
		public PaddingMessage(UInt32 size){
			data = new byte[size];
		}
		public override byte [] GetData(){
			return data;
		}
	}
	internal class GenericEnableLogDeniedAccessMessage: PaddingMessage{
		public bool Enable {
			// Any nonzero byte reads as true.
			get { return ( (Data[0] != 0x00)? true: false);}
			set { Data[0] = (value)? (byte)0x01: (byte)0x00;}
		}
		public GenericEnableLogDeniedAccessMessage(bool enable)
			: base(1)
		{
			Enable = enable;
		}
		public GenericEnableLogDeniedAccessMessage()
			: base(1)
		{
			Data[0] = 0x00;
		}
	}
}
