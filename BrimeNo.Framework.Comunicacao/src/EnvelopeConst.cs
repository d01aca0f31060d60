using System;

namespace BrimeNo.Framework.Comunicacao
{
	/// <summary>
	/// Envelope layout: a four-byte start marker, then fixed header offsets, with the payload
	/// starting at byte 13.
	/// </summary>
	public struct EnvelopeConst
	{
		#region Envelope REP

		// Start Byte 1 do Envelope
		public const byte ENVELOP_T1000_START_1 = 0x37;
		// Start Byte 2 do Envelope
        public const byte ENVELOP_T1000_START_2 = 0x59;
		// Start Byte 3 do Envelope
        public const byte ENVELOP_T1000_START_3 = 0x90;
		// Start Byte 4 do Envelope
        public const byte ENVELOP_T1000_START_4 = 0xE9;

		/// <summary>
		/// Start marker for the non-T1000 envelope; it is checked at the same offsets 0 to 3.
		/// </summary>
		public const byte ENVELOP_START_1 = 0x90;
		public const byte ENVELOP_START_2 = 0xA9;
		public const byte ENVELOP_START_3 = 0xC4;
		public const byte ENVELOP_START_4 = 0xE1;

		// Byte indicando o início do Envelope T1000.
		public const byte PROT_BUFFER_POS_START_B1 = 0;
		// Byte indicando o início do Envelope T1000.
		public const byte PROT_BUFFER_POS_START_B2 = 1;
		// Byte indicando o início do Envelope T1000.
		public const byte PROT_BUFFER_POS_START_B3 = 2;
		// Byte indicando o início do Envelope T1000.
		public const byte PROT_BUFFER_POS_START_B4 = 3;

		// BufferTerminal - MSB
		public const byte PROT_BUFFER_POS_TERM_MSB = 4;
		// BufferTerminal - LSB
		public const byte PROT_BUFFER_POS_TERM_LSB = 5;
		// NSU do software
		public const byte PROT_BUFFER_POS_NSU_SW = 6;
		// NSU da mensagem de transmissao.
		public const byte PROT_BUFFER_POS_NSU_TX = 7;
		// NSU da mensagem de recepcao.
		public const byte PROT_BUFFER_POS_NSU_RX = 8;
		// Tipo criptografia - MSB
		public const byte PROT_BUFFER_POS_CRIPTO_MSB = 9;
		// Tipo criptografia - LSB
		public const byte PROT_BUFFER_POS_CRIPTO_LSB = 10;
		// Tamanho da mensagem a ser transmitida - MSB
		public const byte PROT_BUFFER_POS_TAM_MSB = 11;
		// Tamanho da mensagem a ser transmitida - LSB
		public const byte PROT_BUFFER_POS_TAM_LSB = 12;
		// Primeiro Byte da Mensagem
		public const byte PROT_BUFFER_POS_MSG = 13;
		#endregion
	}
}
