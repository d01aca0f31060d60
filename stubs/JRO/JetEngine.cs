// Stand-in for JRO (Microsoft Jet and Replication Objects, COM): the JetEngine compaction the
// data layer calls, done on the SQLite file that stands in for the Access database. Compiled into
// BrimeNo.GerenciadorRep.Da with the JetOleDb stand-in.
using System.IO;
using System.Runtime.InteropServices;

namespace JRO
{
    public interface JetEngine
    {
        void CompactDatabase(string SourceConnection, string Destconnection);
    }

    [ProgId("JRO.JetEngine")]
    public class JetEngineClass : JetEngine
    {
        /// <summary>
        /// Writes a compacted copy of the source database to the destination file, which must not
        /// exist yet. Both arguments are OLE DB connection strings; their Data Source names the files.
        /// </summary>
        public void CompactDatabase(string SourceConnection, string Destconnection)
        {
            string destino = System.Data.OleDb.OleDbConnection.ArquivoDe(Destconnection);
            if (File.Exists(destino))
                throw new IOException("Database already exists: " + destino);

            using (var origem = new System.Data.OleDb.OleDbConnection(SourceConnection))
            {
                origem.Open();
                using (var comando = origem.CreateCommand())
                {
                    comando.CommandText = "VACUUM INTO @destino";
                    comando.Parameters.Add(new System.Data.OleDb.OleDbParameter("@destino", destino));
                    comando.ExecuteNonQuery();
                }
            }
        }
    }
}
