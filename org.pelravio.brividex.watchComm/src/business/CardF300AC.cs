/*
 * Carries an F300AC card as an optional numeric id plus a raw byte array, with string accessors
 * for COM callers. The bytes can be rendered two ways: all bytes as uppercase hex, or the first
 * four bytes read as one number in decimal.
 */
using System;
using System.Text;
using System.Linq;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business {
	[Guid("0C727FD5-4550-4caa-957D-FA5DC6C80BCF")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class CardF300AC {
        private long? _cardId = null;

        public long? CardId {
            get { return this._cardId; }
            set { this._cardId = value; }
        }
        /// <summary>
        /// Int64.Parse throws on text that is not a whole number. The getter below returns an empty
        /// string when no id is set.
        /// </summary>
        public void SetCardIdVb6(string idcard) {
            this._cardId = Int64.Parse(idcard);
        }
        public string GetCardIdVb6() {
            return this._cardId.ToString();
        }
        public byte[] data { get; set; }
        public void SetData(object value) {
            this.data = (byte[])value;
        }
        public string ToStringHex() {
            var returnStr = "";
            var strHex = new StringBuilder();
            for (var i = 0; i < this.data.Length; i++) {
                strHex.AppendFormat("{0:X2}", this.data[i]);
            }
            returnStr = strHex.ToString();
            return returnStr;
        }
        public string ToStrNumber() {
            Int64 number;
            var strNumber = new StringBuilder();
            strNumber.Append("0x");
            for (var i = 0; i < 4; i++) {
                strNumber.AppendFormat("{0:X2}", this.data[i]);
            }
            // Reads data[0..3] as one hex number with data[0] most significant, so bytes 00 01 02
            // 03 give 0x00010203, returned as "66051". Fewer than four bytes throws.
            number = Convert.ToInt64(strNumber.ToString(), 16);
            return number.ToString();
        }
	}
}
