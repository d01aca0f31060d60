/*
 * Event data for a socket error: an integer error code plus either a text message or an
 * EnumMsgErro value, depending on which constructor is used.
 */
using System;

namespace BrimeNo.Framework.Comunicacao
{
    public class SocketExceptionEventoEventArgs : System.EventArgs
    {

        private int _errorCode;

        private string _msg;
        private EnumMsgErro _enumMsg;

        /// <summary>
        /// Leaves EnumMsg at the enum's default zero value.
        /// </summary>
        public SocketExceptionEventoEventArgs(int errorCode, string msg)
        {
            _errorCode = errorCode;
            _msg = msg;
        }

        /// <summary>
        /// Leaves msg null.
        /// </summary>
        public SocketExceptionEventoEventArgs(int errorCode, EnumMsgErro enumMsg)
        {
            _errorCode = errorCode;
            _enumMsg = enumMsg;
        }

        public int ErrorCode
        {
            get { return _errorCode; }
        }

        public string msg
        {
            get { return _msg; }
        }

        public EnumMsgErro EnumMsg
        {
            get { return _enumMsg; }
        }

    }
}
