/*
 * Builds a fixed 30-byte payload of a user name followed by a password, each padded with spaces to
 * 15 characters by its setter. GetData encodes one character at a time with Encoding.Default and
 * keeps the first byte of each. Both properties must be set before GetData is called.
 */
namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    using org.pelravio.brividex.watchComm.api;
    using System.Runtime.CompilerServices;
    using System.Text;

    internal class PrintPointUpdateCommunicationUser : AbstractMessage
    {
        public const int MESSAGE_SIZE = 30;
        private string _user;
        private string _password;

        public PrintPointUpdateCommunicationUser() : base(MessageType.UpdateAESParameters)
        {
        }

        public override byte[] GetData()
        {
            byte[] buffer = new byte[this.GetSize()];
            int index = 0;
            for (int i = 0; i < this._user.Length; i++)
            {
                buffer[index++] = Encoding.Default.GetBytes(this._user.Substring(i, 1))[0];
            }
            for (int j = 0; j < this._password.Length; j++)
            {
                buffer[index++] = Encoding.Default.GetBytes(this._password.Substring(j, 1))[0];
            }
            return buffer;
        }

        public override int GetSize()
        {
            return 30;
        }

        public string User
        {
            get
            {
                return this._user;
            }
            set
            {
                // Values longer than 15 characters are not cut, so user and password together must
                // stay within the 30 bytes GetData writes into.
                this._user = value.PadRight(15, ' ');
            }
        }

        public string Password
        {
            get
            {
                return this._password;
            }
            set
            {
                this._password = value.PadRight(15, ' ');
            }
        }
    }
}
