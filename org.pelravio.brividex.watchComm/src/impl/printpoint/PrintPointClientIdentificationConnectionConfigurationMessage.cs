/*
 * Builds the client identification message as two fixed BCD bytes, a length byte and the
 * identification's bytes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using org.pelravio.brividex.watchComm.api;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("BB0D986D-E297-455f-BA0D-52BA06213F8F")]
    public class PrintPointClientIdentificationConnectionConfigurationMessage : AbstractMessage
    {

        private string _clientIdentification;
        private List<byte> _data;

        public string ClientIdentification
        {
            get { return _clientIdentification; }
            set { _clientIdentification = value; }
        }


        /// <summary>
        /// Counts the list filled by the last GetData call, so GetData must run first; before that
        /// _data is null and this throws.
        /// </summary>
        public override int GetSize()
        {
            return _data.Count;
        }

        public override byte[] GetData()
        {
            this._data = new List<byte>();

            this._data.Add(Util.Int64ToBCD(10)[0]);
            this._data.Add(Util.Int64ToBCD(1)[0]);
            // The length byte is the character count of ClientIdentification, which must be set
            // before GetData runs.
            this._data.Add((byte)this._clientIdentification.Length);
            this._data.AddRange(Util.StringToByteArray(this._clientIdentification));

            return this._data.ToArray();
        }
    }
}
