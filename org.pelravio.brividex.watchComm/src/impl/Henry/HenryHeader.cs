/*
 * Builds and parses framed byte messages. LoadHeader joins index, command, a fixed "00" error
 * field and optional data with '+' separators. When a key is given it replaces that text with the
 * AES IV followed by the ciphertext, then wraps the payload as start byte, two size bytes,
 * payload, XOR checksum and end byte. LoadObject reads such a frame back into a HenryMessage and
 * decrypts it first when a key is given. The ForLog properties keep the plaintext form of the
 * frames handled.
 */
using System;

namespace org.pelravio.brividex.watchComm.impl.Henry {
    public class HenryHeader {
        /// <summary>
        /// The frame layout is STX (0x02), size low byte, size high byte, payload, checksum, ETX
        /// (0x03); HEADER_MIN_SIZE counts those five fixed bytes.
        /// </summary>
        public const byte HEADER_START_BTYE = 0x02;
        public const int HEADER_START_BTYE_SIZE = 1;
        public const byte HEADER_END_BTYE = 0x03;
        public const int HEADER_END_BTYE_SIZE = 1;
        public const byte HEADER_MIN_SIZE = 5;
        public const char HEADER_SEP_1 = '+';
        public const char HEADER_SEP_2 = ']';
        public const char HEADER_SEP_3 = '[';
        public const char HEADER_SEP_4 = '}';
        /// <summary>
        /// These are the byte counts of the checksum and of the two-byte size field, and every
        /// length calculation below uses them.
        /// </summary>
        static int CHECK_SUM = 1;
        static int MIN_STEPS = 2;

        /// <summary>
        /// DataTX keeps the last unencrypted outgoing frame. DataRX holds the whole received frame,
        /// or only the decrypted payload when a key is used.
        /// </summary>
        public byte[] DataTX { get; set; }
        public byte[] DataRX { get; set; }
        public byte[] DataTXForLog { get; set; }
        public byte[] DataRXForLog { get; set; }

        /// <summary>
        /// Builds the same frame that LoadHeader builds, but from the plain text, so the log shows
        /// the content before any encryption.
        /// </summary>
        private void LoadDataTXForLog(System.Text.StringBuilder aux) {
            Int32 i = 0;
            Int32 x;
            byte checksum = 0;
            Int32 tamanho = aux.ToString().Length;
            Int32 posicoesTamTudo = 1 + MIN_STEPS + tamanho + 1 + CHECK_SUM;
            byte[] dataTX2 = new byte[posicoesTamTudo];
            dataTX2[i++] = HEADER_START_BTYE;
            // Example: 10 text bytes give a 15-byte frame, so the low size byte becomes 15 - 5 =
            // 10 and the high byte 0. The field therefore carries the payload length while the
            // frame stays under 256 bytes.
            dataTX2[i++] = (byte)(posicoesTamTudo & 0xFF);
            x = dataTX2[i - 1] - HEADER_MIN_SIZE;
            dataTX2[i - 1] = (byte)x;
            dataTX2[i++] = (byte)((posicoesTamTudo >> 8) & 0xFF);
            for(Int32 j = 0; j < tamanho; j++) {
                dataTX2[i++] = (byte)aux[j];
            }

            // The XOR runs from the low size byte through the last payload byte and leaves out
            // STX, the checksum slot and ETX.
            for(Int32 k = 1; k < posicoesTamTudo - 2; k++) {
                checksum ^= dataTX2[k];
            }
            dataTX2[i++] = checksum;
            dataTX2[i++] = HEADER_END_BTYE;
            DataTXForLog = dataTX2;
        }

        /// <summary>
        /// Returns the frame to send. A non-null aesKey also needs a non-null aesIV, because the
        /// IV's bytes are read and placed ahead of the ciphertext; dataTemp is passed on only on
        /// that path.
        /// </summary>
        public byte[] LoadHeader(byte[] idx, byte[] cmd, byte[] data, byte[] dataTemp = null, byte[] aesKey = null, byte[] aesIV = null) {
            Int32 cmdSize = cmd.Length;
            Int32 idSize = idx.Length;
            Int32 dataSize = data.Length;
            byte checksum = 0;
            Int32 posicoesTamTudo;
            Int32 tamanho = 0;
            string error = "00";
            Int32 x;
            System.Text.StringBuilder aux = new System.Text.StringBuilder();
            Int32 j;
            for(j = 0; j < idSize; j++) {
                aux.Append((char)idx[j]);
            }
            aux.Append(HEADER_SEP_1);
            Int32 k;
            for(k = 0; k < cmdSize; k++) {
                aux.Append((char)cmd[k]);
            }
            aux.Append(HEADER_SEP_1);
            Int32 l;
            for(l = 0; l < error.Length; l++) {
                aux.Append(error[l]);
            }
            // With empty data no trailing '+' is written, so index "01" and command "RR" give
            // "01+RR+00".
            if(dataSize > 0) {
                aux.Append(HEADER_SEP_1);
                Int32 m;
                for(m = 0; m < dataSize; m++) {
                    aux.Append((char)data[m]);
                }
            }

            this.LoadDataTXForLog(aux); //to log before encrypt

            // The encrypted payload is the IV bytes followed by the ciphertext. The added 16
            // counts the IV, so the IV has to be 16 bytes for the copy loop and the frame length
            // to agree.
            if(aesKey != null) {
                byte[] toWrite = HenryEncrypt.EncryptStringToBytes_Aes(aux.ToString(), aesKey, aesIV, dataTemp);
                tamanho = toWrite.Length;
                aux.Remove(0, aux.Length);
                Int32 n;
                for(n = 0; n < aesIV.Length; n++) {
                    aux.Append((char)(aesIV[n] & 0xFF));
                }
                Int32 p;
                for(p = 0; p < tamanho; p++) {
                    aux.Append((char)(toWrite[p] & 0xFF));
                }
                tamanho += 16;

            } else {
                tamanho = aux.ToString().Length;
            }

            posicoesTamTudo = 1 + MIN_STEPS + tamanho + 1 + CHECK_SUM;
            Int32 position = 0;
            byte[] dataTX = new byte[posicoesTamTudo];
            dataTX[position++] = HEADER_START_BTYE;
            dataTX[position++] = (byte)(posicoesTamTudo & 0xFF);
            x = dataTX[position - 1] - HEADER_MIN_SIZE;
            dataTX[position - 1] = (byte)x;
            dataTX[position++] = (byte)((posicoesTamTudo >> 8) & 0xFF);
            for(Int32 z = 0; z < tamanho; z++) {
                dataTX[position++] = (byte)aux[z];
            }
            checksum = 0;
            Int32 y;
            for(y = 1; y < posicoesTamTudo - 2; y++) {
                checksum ^= dataTX[y];
            }
            dataTX[position++] = checksum;
            dataTX[position++] = HEADER_END_BTYE;
            // Encrypted frames are returned but not stored in DataTX.
            if(aesKey == null) {
                DataTX = dataTX;
            }
            return dataTX;
        }

        /// <summary>
        /// Parses a received frame. If a check fails it returns the message built from four empty
        /// strings and leaves DataRX unchanged.
        /// </summary>
        public HenryMessage LoadObject(byte[] data, byte[] aesKey = null, byte[] aesIV = null) {
            HenryMessage object1 = new HenryMessage("", "", "", "");
            int i = 0;
            int x;
            int dataLength = data.Length;
            byte checksum = 0;
            int size;
            if(dataLength >= 5) { //minimo de 5 bytes (5 = palavra mais simples tam: 1, palavra: 1, cmd: 1, err: 2)
                if(data[i++] == HEADER_START_BTYE) {
                    size = data[i++];
                    size += data[i++] << 8;
                    // The little-endian 16-bit size plus the five fixed bytes has to reach at
                    // least the buffer length; otherwise the frame is ignored.
                    if(size + HEADER_MIN_SIZE >= data.Length) {
                        // After this step data[dataLength] is the checksum byte, and dataLength
                        // marks the end of the payload.
                        dataLength -= HEADER_END_BTYE_SIZE + CHECK_SUM; //fim e check
                        for(x = 1; x < dataLength; x++) {
                            checksum ^= data[x];
                        }
                        checksum = data[dataLength];

                        i = HEADER_START_BTYE_SIZE + MIN_STEPS; //2 para tamanho
                        if(checksum == data[dataLength]) {
                            string idx = "";
                            string cmd = "";
                            string err = "";
                            string dat = "";

                            if(aesKey != null) {
                                // Bytes 3 to 18 hold the 16-byte IV, and everything from there up
                                // to the checksum is ciphertext. A frame with no ciphertext
                                // returns the empty message.
                                int cipherLength = dataLength - (HEADER_START_BTYE_SIZE + MIN_STEPS + 16);
                                if(cipherLength <= 0) {
                                    return object1;
                                }
                                byte[] IV = new byte[16];
                                byte[] cipher = new byte[cipherLength];
                                x = 0;
                                for(; (i < 19) && (i < dataLength); i++) {
                                    IV[x] = (byte)(data[i] & 0xFF);
                                    x++;
                                }
                                x = 0;
                                for(; i < dataLength; i++) {
                                    cipher[x] = (byte)(data[i] & 0xFF);
                                    x++;
                                }
                                // After decryption, data becomes the bare payload with no frame
                                // header, so i is reset to 0 below.
                                byte[] decryptedData = HenryEncrypt.DecryptStringFromBytesAesToBytes(cipher, aesKey, IV);
                                dataLength = decryptedData.Length;
                                data = new byte[dataLength];
                                // Rebuilds a plaintext frame for logging. Its size bytes hold the
                                // decrypted length directly, and its checksum slot reuses the
                                // received checksum byte.
                                DataRXForLog = new byte[dataLength + HEADER_START_BTYE_SIZE + MIN_STEPS + CHECK_SUM + HEADER_END_BTYE_SIZE];
                                DataRXForLog[0] = HEADER_START_BTYE;
                                DataRXForLog[1] = (byte)(dataLength & 0xFF);
                                DataRXForLog[2] = (byte)((dataLength >> 8) & 0xFF);
                                x = 0;
                                for(; x < dataLength; x++) {
                                    data[x] = (byte)(decryptedData[x] & 0xFF);
                                    DataRXForLog[x + 3] = data[x];
                                }
                                DataRXForLog[DataRXForLog.Length - 2] = checksum;
                                DataRXForLog[DataRXForLog.Length - 1] = HEADER_END_BTYE;
                                i = 0;
                            } else {
                                DataRXForLog = data;
                            }
                            this.DataRX = data;
                            // Fields are split on '+': "01+RR+00+abc" yields Idx "01", Cmd "RR",
                            // Error "00" and Data "abc".
                            while((i < dataLength) && (data[i] != HEADER_SEP_1)) {
                                idx += (char)data[i++];
                            }
                            object1.Idx = idx;

                            ++i;  //+    
                            while((i < dataLength) && (data[i] != HEADER_SEP_1)) {
                                cmd += (char)data[i++];
                            }
                            object1.Cmd = cmd;

                            ++i;  //+    
                            // Error stops at four characters, and the loop below skips any further
                            // characters up to the next '+'.
                            while((i < dataLength) && (data[i] != HEADER_SEP_1) && (err.Length < 4)) {
                                err += (char)data[i++];
                            }
                            object1.Error = err;

                            while((i < dataLength) && (data[i] != HEADER_SEP_1)) {
                                ++i;  //+    
                            }
                            ++i;  //+    

                            // When there is no data part, i is already past the end, so Data is
                            // set to an empty string.
                            if(dataLength > 0) {
                                while(i < dataLength) {
                                    dat += (char)data[i++];
                                }
                                object1.Data = dat;
                            }

                        }
                    }

                }
            }

            return object1;
        }

    }
}
