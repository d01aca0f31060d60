// Stand-in for System.Data.OleDb (Jet provider) over SQLite: parameters. See OleDbConnection.cs.
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;

namespace System.Data.OleDb
{
    public enum OleDbType
    {
        Boolean = 11,
        Char = 129,
        Date = 7,
        Integer = 3,
        Numeric = 131,
        VarChar = 200
    }

    /// <summary>
    /// A value to bind; only its position and Value reach SQLite.
    /// </summary>
    public class OleDbParameter : DbParameter
    {
        public OleDbParameter()
        {
        }

        public OleDbParameter(string name, object value)
        {
            ParameterName = name;
            Value = value;
        }

        public OleDbParameter(string name, OleDbType dataType)
        {
            ParameterName = name;
            OleDbType = dataType;
        }

        public OleDbParameter(string name, OleDbType dataType, int size) : this(name, dataType)
        {
            Size = size;
        }

        public OleDbType OleDbType { get; set; }
        /// <summary>
        /// DbType and OleDbType are separate here: setting one leaves the other as it is, and no
        /// constructor infers either from Value. In System.Data.OleDb the two are kept in step.
        /// </summary>
        public override DbType DbType { get; set; }
        /// <summary>
        /// This defaults to 0, which is no ParameterDirection member, unlike System.Data.OleDb,
        /// where it defaults to Input.
        /// </summary>
        public override ParameterDirection Direction { get; set; }
        public override bool IsNullable { get; set; }
        public override string ParameterName { get; set; }
        public override int Size { get; set; }
        public override string SourceColumn { get; set; }
        public override bool SourceColumnNullMapping { get; set; }
        public override object Value { get; set; }

        public override void ResetDbType()
        {
        }
    }

    public class OleDbParameterCollection : DbParameterCollection
    {
        private readonly List<DbParameter> lista = new List<DbParameter>();

        public override int Count { get { return lista.Count; } }
        public override object SyncRoot { get { return lista; } }

        public override int Add(object value)
        {
            lista.Add((DbParameter)value);
            return lista.Count - 1;
        }

        public override void AddRange(Array values)
        {
            foreach (object valor in values)
                Add(valor);
        }

        public override void Clear()
        {
            lista.Clear();
        }

        public override bool Contains(object value)
        {
            return lista.Contains((DbParameter)value);
        }

        public override bool Contains(string value)
        {
            return IndexOf(value) >= 0;
        }

        public override void CopyTo(Array array, int index)
        {
            ((ICollection)lista).CopyTo(array, index);
        }

        public override IEnumerator GetEnumerator()
        {
            return lista.GetEnumerator();
        }

        public override int IndexOf(object value)
        {
            return lista.IndexOf((DbParameter)value);
        }

        public override int IndexOf(string parameterName)
        {
            return lista.FindIndex(p => string.Equals(p.ParameterName, parameterName, StringComparison.OrdinalIgnoreCase));
        }

        public override void Insert(int index, object value)
        {
            lista.Insert(index, (DbParameter)value);
        }

        public override void Remove(object value)
        {
            lista.Remove((DbParameter)value);
        }

        public override void RemoveAt(int index)
        {
            lista.RemoveAt(index);
        }

        public override void RemoveAt(string parameterName)
        {
            lista.RemoveAt(IndexOf(parameterName));
        }

        protected override DbParameter GetParameter(int index)
        {
            return lista[index];
        }

        /// <summary>
        /// A missing name gives index -1 here, so the list throws ArgumentOutOfRangeException,
        /// unlike System.Data.OleDb, which throws IndexOutOfRangeException.
        /// </summary>
        protected override DbParameter GetParameter(string parameterName)
        {
            return lista[IndexOf(parameterName)];
        }

        protected override void SetParameter(int index, DbParameter value)
        {
            lista[index] = value;
        }

        protected override void SetParameter(string parameterName, DbParameter value)
        {
            lista[IndexOf(parameterName)] = value;
        }
    }
}
