// Stand-in for System.Data.OleDb (Jet provider) over SQLite: reader and adapter. See
// OleDbConnection.cs.
using System.Collections;
using System.Data.Common;

namespace System.Data.OleDb
{
    /// <summary>
    /// Reads the rows of a SQLite reader.
    /// </summary>
    public class OleDbDataReader : DbDataReader
    {
        private readonly DbDataReader leitor;

        internal OleDbDataReader(DbDataReader leitor)
        {
            this.leitor = leitor;
        }

        public override object this[int ordinal] { get { return leitor[ordinal]; } }
        public override object this[string name] { get { return leitor[name]; } }
        public override int Depth { get { return leitor.Depth; } }
        public override int FieldCount { get { return leitor.FieldCount; } }
        public override bool HasRows { get { return leitor.HasRows; } }
        public override bool IsClosed { get { return leitor.IsClosed; } }
        public override int RecordsAffected { get { return leitor.RecordsAffected; } }

        public override void Close() { leitor.Close(); }
        public override bool GetBoolean(int ordinal) { return leitor.GetBoolean(ordinal); }
        public override byte GetByte(int ordinal) { return leitor.GetByte(ordinal); }
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) { return leitor.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override char GetChar(int ordinal) { return leitor.GetChar(ordinal); }
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) { return leitor.GetChars(ordinal, dataOffset, buffer, bufferOffset, length); }
        /// <summary>
        /// This gives the wrapped reader's type name, not an OLE DB name such as DBTYPE_I4 as the
        /// System.Data.OleDb reader gives.
        /// </summary>
        public override string GetDataTypeName(int ordinal) { return leitor.GetDataTypeName(ordinal); }
        public override DateTime GetDateTime(int ordinal) { return leitor.GetDateTime(ordinal); }
        public override decimal GetDecimal(int ordinal) { return leitor.GetDecimal(ordinal); }
        public override double GetDouble(int ordinal) { return leitor.GetDouble(ordinal); }
        public override IEnumerator GetEnumerator() { return new DbEnumerator(this); }
        public override Type GetFieldType(int ordinal) { return leitor.GetFieldType(ordinal); }
        public override float GetFloat(int ordinal) { return leitor.GetFloat(ordinal); }
        public override Guid GetGuid(int ordinal) { return leitor.GetGuid(ordinal); }
        public override short GetInt16(int ordinal) { return leitor.GetInt16(ordinal); }
        public override int GetInt32(int ordinal) { return leitor.GetInt32(ordinal); }
        public override long GetInt64(int ordinal) { return leitor.GetInt64(ordinal); }
        public override string GetName(int ordinal) { return leitor.GetName(ordinal); }
        public override int GetOrdinal(string name) { return leitor.GetOrdinal(name); }
        public override DataTable GetSchemaTable() { return leitor.GetSchemaTable(); }
        public override string GetString(int ordinal) { return leitor.GetString(ordinal); }
        public override object GetValue(int ordinal) { return leitor.GetValue(ordinal); }
        public override int GetValues(object[] values) { return leitor.GetValues(values); }
        public override bool IsDBNull(int ordinal) { return leitor.IsDBNull(ordinal); }
        public override bool NextResult() { return leitor.NextResult(); }
        /// <summary>
        /// Errors while reading come out as the wrapped reader throws them; none are turned into
        /// OleDbException, which is what the System.Data.OleDb reader throws.
        /// </summary>
        public override bool Read() { return leitor.Read(); }
    }

    public class OleDbDataAdapter : DbDataAdapter
    {
        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
        {
            SelectCommand = new OleDbCommand(selectCommandText, selectConnection);
        }
    }
}
