/*
 * Builds the 10-byte body of a BioPoint exclude-fingerprint message from a card number string. The
 * number is split into two 12-digit halves, and five bytes of each half's Util.Int64ToBCD result
 * are written.
 */
using org.pelravio.brividex.watchComm.impl;using System;
using org.pelravio.brividex.watchComm.api;
namespace org.pelravio.brividex.watchComm.impl.biopoint {
    internal class BioPointExcludeFingerPrintMessage : AbstractMessage {


        /// <summary>
        /// Holds two five-byte halves of the card number.
        /// </summary>
        public const int PARTIAL_MESSAGE_SIZE = 0x0a;
        private string _cardNumber;


        // Encapsulation

        public string CardNumber {
            set {
                _cardNumber = value;
            }
            get {
                return _cardNumber;
            }
        }

        public override byte[] GetData() {

            int index = 0;
            byte[] cardBytes = new byte[0];
            string sufix = "99";
            string hex = "";
            string left = "";
            string right = "";
            // The buffer always has GetSize() bytes. An empty card number leaves all ten bytes at
            // zero.
            byte[] message = new byte[GetSize()];

            if (_cardNumber.Length > 0) {
                // The card number is left-padded to 20 digits and "99" is placed in front. For
                // example, "12345" gives hex = "99" followed by "00000000000000012345". Numbers
                // longer than 20 digits keep only their leftmost 20.
                hex = sufix + _cardNumber.PadLeft(20, '0').Substring(0, 20);
                // With the "12345" example, left = "990000000000" and right = "99" + "0000012345"
                // = "990000012345".
                left = hex.Substring(0, 12);
                right = sufix + hex.Substring(12);

                cardBytes = new byte[5];
                // BCD bytes are copied from index 4 down to index 0, filling message positions 0
                // to 4, and positions 5 to 9 for the right half.
                cardBytes[0] = Util.Int64ToBCD(Int64.Parse(left))[4];
                cardBytes[1] = Util.Int64ToBCD(Int64.Parse(left))[3];
                cardBytes[2] = Util.Int64ToBCD(Int64.Parse(left))[2];
                cardBytes[3] = Util.Int64ToBCD(Int64.Parse(left))[1];
                cardBytes[4] = Util.Int64ToBCD(Int64.Parse(left))[0];

                for (int i = 0; i < cardBytes.Length; i++) {
                    message[index++] = cardBytes[i];
                }

                cardBytes = new byte[5];
                cardBytes[0] = Util.Int64ToBCD(Int64.Parse(right))[4];
                cardBytes[1] = Util.Int64ToBCD(Int64.Parse(right))[3];
                cardBytes[2] = Util.Int64ToBCD(Int64.Parse(right))[2];
                cardBytes[3] = Util.Int64ToBCD(Int64.Parse(right))[1];
                cardBytes[4] = Util.Int64ToBCD(Int64.Parse(right))[0];

                for (int i = 0; i < cardBytes.Length; i++) {
                    message[index++] = cardBytes[i];
                }
            }
            return message;
        }

        public override int GetSize() {
            return PARTIAL_MESSAGE_SIZE;
        }
    }
}
