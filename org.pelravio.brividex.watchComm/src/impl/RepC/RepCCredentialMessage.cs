/*
 * Builds a credential-list block: a six-byte header, then up to 15 credentials, then an 11-byte
 * responsible CPF. Each credential holds a BCD card code, a BCD CPF and an optional version byte.
 * GetSize and GetData read the same credential size, version flag and vector, so these must be set
 * before either is called. GetData also rounds the credential size up to even and rewrites each
 * credential's CardCode and the responsible CPF in place.
 */
using System;
using System.Linq;
using System.Text;
using org.pelravio.brividex.watchComm.business;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.RepC {
    public class RepCCredentialMessage : AbstractMessage {
        /// <summary>
        /// Six header bytes plus the 11 responsible-CPF bytes.
        /// </summary>
        private const int MESSAGE_SIZE_OF_FIXED_AREA = 17;
        private CredentialListActionType _actionTypeList;
        private short _credentialSize;
        private Boolean _usesVersion;
        private CredentialWithCpf[] _credentialVector;
        private byte _blockNumber;

        private string _responsibleCPF;

        private api.WatchProtocolType _protocolType;

        public RepCCredentialMessage(api.WatchProtocolType protocolType) {
            _protocolType = protocolType;
        }
        public CredentialListActionType ActionTypeList {
            get {
                return _actionTypeList;
            }
            set {
                _actionTypeList = value;
            }
        }
        public short CredentialSize {
            get {
                return _credentialSize;
            }
            set {
                // Values outside 0–20 throw before the field changes, so the previous size is
                // kept.
                if (value < 0 || value > 20) {
                    throw new ArgumentException("The size of the credential must be informed of 0 to 20.");
                }
                _credentialSize = value;
            }
        }
        public Boolean UsesVersion {
            get {
                return _usesVersion;
            }
            set {
                _usesVersion = value;
            }
        }
        public byte BlockNumber {
            get {
                return _blockNumber;
            }
            set {
                _blockNumber = value;
            }
        }
        public CredentialWithCpf[] CredentialVector {
            get {
                return _credentialVector;
            }
            set {
                _credentialVector = value;
            }
        }
        public string ResponsibleCPF {
            get {
                return _responsibleCPF;
            }
            set {
                _responsibleCPF = value;
            }
        }
        /// <summary>
        /// Do protocolo
        /// byte - NoBlocoCartoes
        /// byte - noCartoesBloco
        /// byte - TipoLista
        /// byte - TamanhoCartao
        /// byte - Restricoes
        /// byte - Restricoes
        /// Dados de cartões
        /// </summary>
        public override byte[] GetData() {
            byte[] data = new byte[GetSize()];
            int aux = 0;
            data[aux++] = _blockNumber;
            data[aux++] = Util.Int64ToBCD(Int64.Parse(GetCredentialsNumberInThisMessage().ToString()))[0];
            data[aux++] = Util.Int64ToBCD((int)_actionTypeList)[0];
            data[aux++] = Util.Int64ToBCD(Int64.Parse(_credentialSize.ToString()))[0];
            //Restricoes
            data[aux++] = Util.SwitchBits(false, false, false, false, false, false, false, false);
            data[aux++] = Util.SwitchBits(false, false, false, false, _usesVersion, false, false, false);


            // Odd sizes round up, so 15 becomes 16. This matches the (size + 1) / 2 byte count
            // that GetSize used, and the field keeps the even value afterwards.
            _credentialSize = Convert.ToInt16(_credentialSize + (_credentialSize % 2 == 0 ? 0 : 1));
            for (int i = 0; i < GetCredentialsNumberInThisMessage(); i++) {

                // The "99" prefix keeps leading zeros of the code from being lost when it is
                // parsed as Int64. The copy loops start at index 1 of the reversed BCD, so one
                // byte of each conversion is not copied.
                String withDefaultNumber = "99";
                byte[] auxData;
                CredentialWithCpf credential = _credentialVector[i];
                //sets the max length of the credential.
                credential.CardCode = credential.CardCode.PadLeft(_credentialSize, char.Parse("0")).Substring(0, _credentialSize);

                // Codes over 16 digits are split in two. The first 10 digits give five bytes, and
                // the rest give size / 2 - 5 bytes, so a size of 20 writes 5 + 5 bytes.
                if (this._credentialSize > 16) {
                    auxData = new byte[6];
                    auxData = Util.Int64ToBCD(Int64.Parse(withDefaultNumber + credential.CardCode.Substring(0, 10)));
                    Array.Reverse(auxData);
                    for (int j = 1; j < 6; j++) {
                        data[aux++] = auxData[j];
                    }
                    auxData = new byte[this._credentialSize / 2 - 4];
                    auxData = Util.Int64ToBCD(Int64.Parse(withDefaultNumber + credential.CardCode.Substring(10)));
                    Array.Reverse(auxData);
                    for (int j = 1; j < (this._credentialSize / 2) - 4; j++) {
                        data[aux++] = auxData[j];
                    }
                }
                else {
                    // Codes of up to 16 digits are written as size / 2 bytes, for example 8 bytes
                    // for size 16.
                    auxData = new byte[(this._credentialSize / 2) + 1];
                    auxData = Util.Int64ToBCD(Int64.Parse(withDefaultNumber + credential.CardCode));
                    Array.Reverse(auxData);
                    for (int j = 1; j < (this._credentialSize / 2) + 1; j++) {
                        data[aux++] = auxData[j];
                    }
                }


                auxData = new byte[7];
                auxData = Util.Int64ToBCD(Int64.Parse(withDefaultNumber + credential.Cpf));
                Array.Reverse(auxData);
                // Six CPF bytes are written, matching the 6 in GetDataAreaSize.
                for (int j = 1; j < 7; j++) {
                    data[aux++] = auxData[j];
                }
                if (_usesVersion) {
                    data[aux++] = credential.Version;
                }
            }

            // Each padded CPF character contributes the low byte of its UTF-16 code, so the digit
            // '1' becomes 0x31. A null ResponsibleCPF throws here.
            this._responsibleCPF = this._responsibleCPF.PadLeft(11, '0');
            for (int j = 0; j < this._responsibleCPF.Length; j++) {
                data[aux++] = (Encoding.Unicode.GetBytes(this._responsibleCPF.Substring(j, 1)))[0];
            }

            return data;
        }

        public override int GetSize() {
            // For example, 3 credentials of size 16 without version give 17 + 3 × (8 + 6) = 59
            // bytes, which is exactly what GetData writes.
            return MESSAGE_SIZE_OF_FIXED_AREA + (GetCredentialsNumberInThisMessage() * GetDataAreaSize());
        }

        private int GetDataAreaSize() {
            return Convert.ToInt32(((this._credentialSize + 1) / 2)) + 6 + (this._usesVersion ? 1 : 0);
        }

        public int GetCredentialsNumberInThisMessage() {
            // Only the first 15 credentials of the vector go into one message, and a null vector
            // throws.
            if (_credentialVector.Length > 15) {
                return 15;
            }
            return _credentialVector.Length;
        }
    }
}
