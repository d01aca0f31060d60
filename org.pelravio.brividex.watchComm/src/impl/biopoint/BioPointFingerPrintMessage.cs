/*
 * Represents one BioPoint fingerprint packet in either direction. The byte-array constructor
 * parses a packet received from the device, decoding BCD fields for the packet total, packet
 * number, packet counter, card and finger types. When a field fails to decode, it sets IsValid to
 * false instead of throwing. A message made with the parameterless constructor can be encoded by
 * GetData into a 16-byte header followed by the BCD fingerprint, sized by GetSize. Received
 * messages refuse GetData.
 */
using System;
using org.pelravio.brividex.watchComm.impl.printpoint;
using org.pelravio.brividex.watchComm.api;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.impl.biopoint
{
	[ClassInterface(ClassInterfaceType.AutoDual), Guid("309458CD-FC36-4418-9E8A-DA45DC691923")]

	public class BioPointFingerPrintMessage : AbstractMessage
	{
		/// <summary>
		/// Header length shared by both directions: 4 fixed bytes, two 5-byte card segments, a type
		/// byte and one more fixed byte.
		/// </summary>
		public const int PARTIAL_MESSAGE_SIZE = 16;
		public const int MAX_FINGERPRINT_SIZE = 239;
		/// <summary>
		/// Only the receiving constructor sets this, to ReceiveMessage, which makes GetData throw.
		/// </summary>
		private EPrintPointAccessTypeClass _printPointAccessTypeClass;

		private String _fingerPrint;
		public String FingerPrint
		{
			get { return _fingerPrint; }
			set { _fingerPrint = value; }
		}

		private EFingerPrintType _fingerprintTypeOne;
		public EFingerPrintType FingerprintTypeOne
		{
			get { return _fingerprintTypeOne; }
			set { _fingerprintTypeOne = value; }
		}

		private EFingerPrintType _fingerprintTypeTwo;
		public EFingerPrintType FingerprintTypeTwo
		{
			get { return _fingerprintTypeTwo; }
			set { _fingerprintTypeTwo = value; }
		}

		private String _card;
		public String Card
		{
			get { return _card; }
			set { _card = value; }
		}
		internal Int16 TotalPackets
		{
			get { return _totalPackets; }
			set { _totalPackets = value; }
		}
		internal Int16 PacketNumber
		{
			get { return _packetNumber; }
			set { _packetNumber = value; }
		}
		internal Int16 PacketsCounter
		{
			get { return _packetsCounter; }
			set { _packetsCounter = value; }
		}

		private Int16 _totalPackets;
		private Int16 _packetNumber;
		private Int16 _packetsCounter;
		private bool _isValid;
		public bool IsValid
		{
			get { return _isValid; }
			set { _isValid = value; }
		}

		private byte[] _dataArea;
		public byte[] DataArea
		{
			get { return _dataArea; }
			set { _dataArea = value; }
		}
		internal BioPointFingerPrintMessage()
		{
		}

		internal BioPointFingerPrintMessage(Byte[] data)
		{
			Int16 counter = 0;

			_isValid = true;
			//pega a mensagem que veio do equipamento
			_dataArea = data;
			//indica que essa mensagem é de recebimento

			_printPointAccessTypeClass = EPrintPointAccessTypeClass.ReceiveMessage;

			//define o tamanho do fingerprint
			Int16 fingerprintSize = (Int16)(data.Length - PARTIAL_MESSAGE_SIZE);
			//cria o vetor que irá armazenar o fingerprint
			Byte[] fingerprint = new Byte[fingerprintSize];
			// Received layout: byte 0 is the packet total, byte 1 the packet number, bytes 2-3 the
			// packet counter, bytes 4-13 the card, byte 14 the finger types, and the fingerprint
			// starts at byte 15.
			Byte[] BCDTotalPackets, packetNumber, bcdPacketsCounter, bcdCard;

			String baseType;

			//define o total de pacotes do fingerprint.
			try
			{
				BCDTotalPackets = new Byte[1];
				BCDTotalPackets[0] = data[counter++];
				TotalPackets = Int16.Parse(Util.BCDToData(BCDTotalPackets));
			}
			catch
			{
				_isValid = false;
			}

			//define o número do pacote do fingerprint
			try
			{
				packetNumber = new Byte[1];
				packetNumber[0] = data[counter++];
				PacketNumber = Int16.Parse(Util.BCDToData(packetNumber));
			}
			catch
			{
				_isValid = false;
			}

			//define o contador do pacote
			bcdPacketsCounter = new Byte[2];
			// The two counter bytes are reversed before BCDtoInt64; counter moves by one here and
			// by one more below, so it reaches 4 for the card.
			Array.Copy(data, counter++, bcdPacketsCounter, 0, 2);
			Array.Reverse(bcdPacketsCounter);

			try
			{
				PacketsCounter = Int16.Parse(Util.BCDtoInt64(bcdPacketsCounter).ToString());
			}
			catch
			{
				_isValid = false;
			}

			counter++;

			//converte o cartão para string
			bcdCard = new Byte[10];
			Array.Copy(data, counter++, bcdCard, 0, 10);
			Array.Reverse(bcdCard);

			try
			{
				Card = Util.BCDtoInt64(bcdCard).ToString();
			}
			catch
			{
				_isValid = false;
			}

			// counter is 5 after the card copy, and adding 9 brings it to 14, the finger type
			// byte.
			counter += 9;

			//converte o tipo do fingerprint para string			
			Byte[] fingertype = new Byte[1];
			fingertype[0] = data[counter++];
			Byte[] finger = fingertype;
			// The type byte decodes to two digits that give the two finger types, e.g. digits 12
			// give type one 1 and type two 2.
			baseType = Util.BCDToData(finger);

			try
			{
				FingerprintTypeOne = (EFingerPrintType)Int16.Parse(baseType.Substring(0, 1));
				FingerprintTypeTwo = (EFingerPrintType)Int16.Parse(baseType.Substring(1, 1));
			}
			catch
			{
				_isValid = false;
			}

			counter++;

			//pega o fingerprint e converte para string			
			Array.Copy(data, counter, fingerprint, 0, fingerprint.Length);

			try
			{
				FingerPrint = Util.BCDToData(fingerprint);
			}
			catch
			{
				_isValid = false;
			}
		}
		public override byte[] GetData()
		{
			//mensagens recebidas do equipamento não podem ser enviadas
			if (_printPointAccessTypeClass == EPrintPointAccessTypeClass.ReceiveMessage)
			{
				throw new NotSupportedException();
			}

			Int32 counter = 0;
			Byte[] bcdWorkArea = new Byte[0];
			String completeWithThreeNines = "99";
			String amountOfFilledUpWithCeros = "";
			String firstSegment = "";
			String secondSegment = "";
			Byte[] messageBytes = new Byte[this.GetSize()];				

			messageBytes[counter++] = Util.Int64ToBCD(Int64.Parse("1"))[0];
			messageBytes[counter++] = Util.Int64ToBCD(Int64.Parse("1"))[0];
			messageBytes[counter++] = Util.Int64ToBCD(Int64.Parse("00"))[0];
			messageBytes[counter++] = Util.Int64ToBCD(Int64.Parse("01"))[0];

			// Builds a 22-digit string from 99 plus the card zero-padded to 20 digits, e.g. card
			// 12345 gives 9900000000000000012345. This is split into 990000000000 and 99 followed
			// by the last 10 digits, 990000012345.
			amountOfFilledUpWithCeros = completeWithThreeNines + this._card.PadLeft(20, Char.Parse("0")).Substring(0, 20);

			firstSegment = amountOfFilledUpWithCeros.Substring(0, 12);
			secondSegment = completeWithThreeNines + amountOfFilledUpWithCeros.Substring(12, amountOfFilledUpWithCeros.Length - 12);

			bcdWorkArea = new Byte[5];
			// Only five elements of each Int64ToBCD result are written, taken from index 4 down to
			// 0, so they go out in reverse order.
			bcdWorkArea[0] = Util.Int64ToBCD(Int64.Parse(firstSegment))[4];
			bcdWorkArea[1] = Util.Int64ToBCD(Int64.Parse(firstSegment))[3];
			bcdWorkArea[2] = Util.Int64ToBCD(Int64.Parse(firstSegment))[2];
			bcdWorkArea[3] = Util.Int64ToBCD(Int64.Parse(firstSegment))[1];
			bcdWorkArea[4] = Util.Int64ToBCD(Int64.Parse(firstSegment))[0];

			for (int i = 0; i < bcdWorkArea.Length; i++)
			{
				messageBytes[counter++] = bcdWorkArea[i];
			}

			bcdWorkArea = new Byte[5];
			bcdWorkArea[0] = Util.Int64ToBCD(Int64.Parse(secondSegment))[4];
			bcdWorkArea[1] = Util.Int64ToBCD(Int64.Parse(secondSegment))[3];
			bcdWorkArea[2] = Util.Int64ToBCD(Int64.Parse(secondSegment))[2];
			bcdWorkArea[3] = Util.Int64ToBCD(Int64.Parse(secondSegment))[1];
			bcdWorkArea[4] = Util.Int64ToBCD(Int64.Parse(secondSegment))[0];

			for (int i = 0; i < bcdWorkArea.Length; i++)
			{
				messageBytes[counter++] = bcdWorkArea[i];
			}

			// Joins the two type values as decimal digits, so types 1 and 2 form 12 before BCD
			// encoding, which matches how the receiving constructor splits them.
			messageBytes[counter++] = Util.Int64ToBCD(Int64.Parse(((Byte)this._fingerprintTypeOne).ToString() + ((Byte)this._fingerprintTypeTwo).ToString()))[0];
			messageBytes[counter++] = 01;

			Byte[] BCDFingerPrint = Util.DataToBCD(_fingerPrint);

			foreach (Byte value in BCDFingerPrint)
			{
				messageBytes[counter++] = value;
			}

			return messageBytes;
		}
		public override Int32 GetSize()
		{
			Int32 size;
			Int32 totalFingerPrintLength = 0;
			// The fingerprint text needs one byte per two characters, rounded up: 7 characters
			// need 4 bytes, which gives a size of 20.
			totalFingerPrintLength = this.FingerPrint.Length / 2 + (this.FingerPrint.Length % 2 == 0 ? 0 : 1);
			size = PARTIAL_MESSAGE_SIZE + totalFingerPrintLength;
			return size;
		}
		/// <summary>
		/// _dataArea is set only by the receiving constructor.
		/// </summary>
		public override String ToString()
		{
			String str = "BioPoint FingerPrint Message";
			str += "\nCard: " + _card;
			str += "\nFingerPrint: " + _fingerPrint;
			str += "\nIs Valid: " + _isValid;
			str += "\nData Area: " + Util.ConvertMonitoringMessage(_dataArea);
			return str;
		}
	}
}
