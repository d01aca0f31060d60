/*
 * Builds the fixed-length payload of an UpdateAESParameters message. The setters pad the key, IV,
 * user and password with spaces to fixed widths, and GetData writes them one byte per character
 * into one array. All four properties must be set before GetData, since it reads the backing
 * fields directly.
 */
using org.pelravio.brividex.watchComm.api;
using System.Text;
namespace org.pelravio.brividex.watchComm.impl.printpoint {
    internal class PrintPointUpdateAESParametersMessage : AbstractMessage {
        /// <summary>
        /// 30 covers the two 15-character credential fields, and 32 and 16 are the key and IV
        /// widths, so 15+15+32+16 = 78 bytes.
        /// </summary>
        public const int MESSAGE_SIZE = 30 + 32 + 16;

        private string _key;
        private string _vectorIV;
        private string _user;
        private string _password;
        
        public string Key {
            get { return _key; }
            // Pads on the left, so a 30-character key gets two leading spaces.
            set { _key = value.PadLeft(32, char.Parse(" ")); }
        }
        
        public string VectorIV {
            get { return _vectorIV; }
            set { _vectorIV = value.PadLeft(16, char.Parse(" ")); }
        }

        public string User {
            get { return _user; }
            // Credentials pad on the right, so "admin" gets ten trailing spaces.
            set { _user = value.PadRight(15, char.Parse(" ")); }
        }
        
        public string Password {
            get { return _password; }
            set { _password = value.PadRight(15, char.Parse(" ")); }
        }
        
        public PrintPointUpdateAESParametersMessage() : base(MessageType.UpdateAESParameters) { 
                  
        }
        public override byte[] GetData() {
            byte[] data = new byte[GetSize()];
            int aux = 0;
            // Fields go in the order key, IV, user, password, at offsets 0, 32, 48 and 63.
            for (int j = 0; j < this._key.Length; j++) {
                data[aux++] = (Encoding.GetEncoding(1252).GetBytes(this._key.Substring(j, 1)))[0];
            }
            for (int j = 0; j < this._vectorIV.Length; j++) {
                data[aux++] = (Encoding.GetEncoding(1252).GetBytes(this._vectorIV.Substring(j, 1)))[0];
            }
            for (int j = 0; j < this._user.Length; j++) {
                // User and password use the system default encoding and keep only the first byte
                // of each character.
                data[aux++] = (Encoding.Default.GetBytes(this._user.Substring(j, 1)))[0];
            }
            for (int j = 0; j < this._password.Length; j++) {
                data[aux++] = (Encoding.Default.GetBytes(this._password.Substring(j, 1)))[0];
            }

            return data;
        }
        public override int GetSize() {
            return MESSAGE_SIZE;
        }
       
    }
}
