/*
 * Encodes up to 15 credentials per block into a credential list message. GetSize adds a fixed
 * header (6 bytes, or 17 for PrintPointIII, which appends an 11-byte responsible CPF) to a
 * per-credential area from GetDataAreaSize. GetData fills a buffer of that size, plus one byte per
 * credential when the credential size is odd. Each credential is a card code packed with
 * Util.Int64ToBCD, six PIS bytes and an optional version byte. CredentialVector must be set before
 * either method.
 */
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;
using System;
using System.Text;
using org.pelravio.brividex.watchComm.impl.printpoint;
using org.pelravio.brividex.watchComm.impl.printpointli;


namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    internal class PrintPointCredentialMessage : AbstractMessage
    {

        #region MESSAGE_SIZE

        private const int MESSAGE_SIZE_OF_FIXED_AREA = 6;
        private const int MESSAGE_SIZE_OF_FIXED_AREA_PRINTPOINTIII = 17;

        #endregion

        #region propriedades

        private CredentialListActionType _actionTypeList;
        private short _credentialSize;
        private bool _usesVersion;
        private Credential[] _credentialVector;
        private byte _blockNumber;
        string _responsibleCPF;

        private WatchProtocolType _protocolType;
        #endregion

        #region constructor

        public PrintPointCredentialMessage(WatchProtocolType protocolType)
        {

            _protocolType = protocolType;
        }

        #endregion

        #region attributes

        public CredentialListActionType ActionTypeList
        {
            get { return _actionTypeList; }
            set { _actionTypeList = value; }
        }

        public Int16 CredentialSize
        {
            get { return _credentialSize; }
            set
            {
                // The size is the card code's length in characters and must be between 0 and 20.
                if (value < 0 || value > 20)
                {
                    throw new ArgumentException("The size of the credential must be informed of 0 to 20.");
                }
                _credentialSize = value;
            }
        }

        public bool UsesVersion
        {
            get { return _usesVersion; }
            set { _usesVersion = value; }
        }

        public byte BlockNumber
        {
            get { return _blockNumber; }
            set { _blockNumber = value; }
        }

        public Credential[] CredentialVector
        {
            get { return _credentialVector; }
            set { _credentialVector = value; }
        }

        public string ResponsibleCPF
        {
            get { return _responsibleCPF; }
            set { _responsibleCPF = value; }
        }

        #endregion

        #region AbstractMessage
        public override byte[] GetData()
        {
            // GetSize counts half of an odd size rounded down, but the code is padded to an even
            // length below, so each credential needs one more byte: size 9 gives a 10-byte area
            // plus 1.
            byte[] data = new byte[GetSize() + (GetCredentialsNumberInThisMessage() * (_credentialSize % 2))];

            int cont = 0;
            // The header is the raw block number, then the credential count, action type and size
            // as given, converted with Int64ToBCD, then a zero byte and a flag byte carrying
            // UsesVersion.
            data[cont++] = _blockNumber;
            data[cont++] = Util.Int64ToBCD(Int64.Parse(GetCredentialsNumberInThisMessage().ToString()))[0];
            data[cont++] = Util.Int64ToBCD((int)_actionTypeList)[0];
            data[cont++] = Util.Int64ToBCD(Int64.Parse(_credentialSize.ToString()))[0];
            data[cont++] = Util.SwitchBits(false, false, false, false, false, false, false, false);
            data[cont++] = Util.SwitchBits(false, false, false, false, _usesVersion, false, false, false);


            // Odd sizes round up to even so the digits pack two per byte; the field keeps the new
            // value, so later GetSize and GetData calls use it too.
            _credentialSize = Convert.ToInt16(_credentialSize + (_credentialSize % 2 == 0 ? 0 : 1));

            for (int i = 0; i < GetCredentialsNumberInThisMessage(); i++)
            {

                string indexCredential = "99";
                Credential credential = _credentialVector[i];
                // The code is zero-padded on the left to the size and cut to its first characters;
                // both it and the PIS must be digits only, or Int64.Parse throws.
                credential.CardCode = credential.CardCode.PadLeft(_credentialSize, char.Parse("0")).Substring(0, _credentialSize);

                byte[] aux;
                // Codes over 16 digits are split into the first 10 and the rest, because "99" plus
                // 20 digits makes 22 digits and exceeds Int64, while "99" plus 16 makes 18 and
                // fits.
                if (_credentialSize > 16)
                {
                    aux = new byte[6];
                    // The "99" prefix keeps leading zeros through parsing; after the reversal,
                    // element 0 is skipped and the next five bytes, ten digits, are copied.
                    aux = Util.Int64ToBCD(System.Int64.Parse(indexCredential + credential.CardCode.Substring(0, 10)));
                    Array.Reverse(aux);
                    for (int j = 1; j < 6; j++)
                    {
                        data[cont++] = aux[j];
                    }

                    aux = new byte[(_credentialSize / 2) - 4];
                    aux = Util.Int64ToBCD(System.Int64.Parse(indexCredential + credential.CardCode.Substring(10)));
                    Array.Reverse(aux);
                    // The remainder fills size / 2 - 5 bytes, for example 5 bytes for size 20, so
                    // the two parts together give size / 2 bytes.
                    for (int j = 1; j < ((_credentialSize / 2) - 4); j++)
                    {
                        data[cont++] = aux[j];
                    }
                }
                else
                {
                    aux = new byte[(_credentialSize / 2) + 1];
                    aux = Util.Int64ToBCD(System.Int64.Parse(indexCredential + credential.CardCode));
                    Array.Reverse(aux);
                    // Writes half the credential size in bytes, matching the data area computed
                    // in GetDataAreaSize.
                    for (int j = 1; j < ((_credentialSize / 2) + 1); j++)
                    {
                        data[cont++] = aux[j];
                    }
                }

                aux = new byte[7];
                // Six PIS bytes are copied, matching the fixed 6 in GetDataAreaSize; when
                // UsesVersion is set, the raw version byte follows.
                aux = Util.Int64ToBCD(System.Int64.Parse(indexCredential + credential.Pis));
                Array.Reverse(aux);
                for (int j = 1; j < 7; j++)
                {
                    data[cont++] = aux[j];
                }
                if (_usesVersion)
                    data[cont++] = credential.Version;

            }
            // PrintPointIII appends the responsible CPF, zero-padded to 11 and written as the low
            // UTF-16 byte of each character; these are the 11 extra bytes in its fixed area.
            if (_protocolType == WatchProtocolType.PrintPointIII)
            {
                _responsibleCPF = _responsibleCPF.PadLeft(11, '0');
                for (int i = 0; i < _responsibleCPF.Length; i++)
                {
                    data[cont++] = System.Text.Encoding.Unicode.GetBytes(_responsibleCPF.Substring(i, 1))[0];
                }

            }
            return data;
        }

        /// <summary>
        /// Realiza os calculos de tamanho da mensagem.
        /// </summary>
        /// <returns>int com o tamanho da mensagem</returns>
        public override int GetSize()
        {
            if (_protocolType == WatchProtocolType.PrintPointIII)
            {
                return MESSAGE_SIZE_OF_FIXED_AREA_PRINTPOINTIII + (GetCredentialsNumberInThisMessage() * GetDataAreaSize());
            }
            else
            {
                return MESSAGE_SIZE_OF_FIXED_AREA + (GetCredentialsNumberInThisMessage() * GetDataAreaSize());
            }
        }

        private int GetDataAreaSize()
        {
            // Each credential takes size / 2 rounded down, plus 6 PIS bytes, plus 1 for the
            // version when used.
            return Convert.ToInt32(_credentialSize / 2) + 6 + (_usesVersion ? 1 : 0);
        }

        public int GetCredentialsNumberInThisMessage()
        {
            // At most 15 credentials go into one message, and later entries in the vector are left
            // out of it.
            if (_credentialVector.Length > 15)
            {
                return 15;
            }
            else
            {
                return _credentialVector.Length;
            }
        }
        #endregion
    }
}
