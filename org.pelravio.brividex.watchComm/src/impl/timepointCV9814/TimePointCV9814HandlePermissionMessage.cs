/*
 * Builds the fixed 60-byte message that adds or removes a permission code with up to 14 daily time
 * slots. The layout is one flag byte, three code bytes, and 14 slots of four BCD bytes each (start
 * hour, start minute, end hour, end minute). Unused slots are filled with zeros. GetData reads all
 * three properties at call time, so they must be set first.
 */
using System;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;

namespace org.pelravio.brividex.watchComm.impl.timepointCV9814
{
    /// <summary>
    /// Manage Permission Pin (MPP) message.
    /// SET 99999 0 0000 23 59 99 23 59 99 23 59 99 23 59 99 23 59 99 23 59 99 23 59 99 23 59 99 23 59 99 23 59 99 23 59 99 23 59 99 23 59 99 23 59 99 23 59
    /// </summary>
    internal class TimePointCV9814HandlePermissionMessage : AbstractMessage
    {
        #region Private Fields

        /// <summary>
        /// 60 = 1 flag byte + 3 code bytes + 14 slots × 4 bytes.
        /// </summary>
        private const int MESSAGE_SIZE = 60;
        private string _permissionCode;
        private TimeSlot[] _permissionSlots;
        private bool _includePermission;

        #endregion

        #region Constructor

        public TimePointCV9814HandlePermissionMessage()
        {
        }

        #endregion

        #region Properties

        public string PermissionCode
        {
            get { return _permissionCode; }
            // Null becomes empty, then the code is padded with leading zeros and cut to six
            // characters. For example, "42" becomes "000042".
            set { _permissionCode = (value ?? String.Empty).PadLeft(6, Char.Parse("0")).Substring(0, 6); }
        }

        public TimeSlot[] PermissionSlots
        {
            get { return _permissionSlots; }
            set { _permissionSlots = value; }
        }

        public bool IncludePermission
        {
            get { return _includePermission; }
            set { _includePermission = value; }
        }

        #endregion

        #region Public Methods

        public override byte[] GetData()
        {
            byte[] result = new byte[GetSize()];
            int index = 0;
            // The flag is BCD 0 when the permission is included and 1 otherwise.
            result[index++] = (Util.Int64ToBCD(_includePermission ? 0 : 1)[0]);

            var bcdBuffer = new byte[4];

            const string prefix = "99";

            // "99" plus the six-digit code is parsed and converted to BCD, and its first three
            // bytes are written in reverse order. If PermissionCode was never set, the text is
            // just "99".
            bcdBuffer = Util.Int64ToBCD(Int64.Parse(prefix + _permissionCode));
            result[index++] = bcdBuffer[2];
            result[index++] = bcdBuffer[1];
            result[index++] = bcdBuffer[0];

            // When including, PermissionSlots must be non-null and hold at most 14 entries. More
            // entries run past the 60-byte array, and a null array throws in the loop.
            if (_includePermission)
            {
                // Saves the effective permission slots.
                foreach (TimeSlot slot in _permissionSlots)
                {
                    result[index++] = (Util.Int64ToBCD(slot.InitialTime.Hour)[0]);
                    result[index++] = (Util.Int64ToBCD(slot.InitialTime.Minute)[0]);
                    result[index++] = (Util.Int64ToBCD(slot.FinalTime.Hour)[0]);
                    result[index++] = (Util.Int64ToBCD(slot.FinalTime.Minute)[0]);
                }

                // Example: 3 supplied slots leave 11 to zero-fill, so index ends at 4 + 14 × 4 =
                // 60.
                int qtd = 14 - _permissionSlots.Length;
                // Fills the remaining slots with 00:00:00:00.
                for (int i = 0; i < qtd; i++)
                {
                    result[index++] = (Util.Int64ToBCD(0)[0]);
                    result[index++] = (Util.Int64ToBCD(0)[0]);
                    result[index++] = (Util.Int64ToBCD(0)[0]);
                    result[index++] = (Util.Int64ToBCD(0)[0]);
                }
            }
            else
            {
                // Saves 14 slots as 00:00:00:00.
                for (int i = 0; i < 14; i++)
                {
                    result[index++] = (Util.Int64ToBCD(0)[0]);
                    result[index++] = (Util.Int64ToBCD(0)[0]);
                    result[index++] = (Util.Int64ToBCD(0)[0]);
                    result[index++] = (Util.Int64ToBCD(0)[0]);
                }
            }
            return result;
        }

        public override int GetSize()
        {
            return MESSAGE_SIZE;
        }

        #endregion
    }
}
