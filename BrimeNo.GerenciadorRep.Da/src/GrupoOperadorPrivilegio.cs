/*
 * Reads and bulk-inserts rows of GrupoOperadorPrivilegio. Each row holds a group id and four
 * privilege values, stored as decimal and handled as Int64 in the entity. The insert path writes
 * rows with their own ids inside a transaction while auto-numbering is off. It then reseeds the
 * identity to the table's maximum id, so later automatic inserts continue after it.
 */
namespace BrimeNo.GerenciadorRep.Da {
	using System;
	using System.Data.Common;
    using System.Data.OleDb;
    using System.Collections.Generic;
    using BrimeNo.GerenciadorRep.Bi.Entidade;
    using BrimeNo.GerenciadorRep.Da.Conexao;
    using BrimeNo.GerenciadorRep.Ferramentas;

    public class GrupoOperadorPrivilegio : AcessoBanco
    {
        public GrupoOperadorPrivilegio()
        {
        }

        /// <summary>
        /// Returns one entity per row. An empty table gives an empty list, and an error partway
        /// through leaves the rows read so far.
        /// </summary>
        public List<Bi.Entidade.GrupoOperadorPrivilegio> PesquisarGrupoOperadorPrivilegio()
        {
            var listaPrivilegio = new List<Bi.Entidade.GrupoOperadorPrivilegio>();
            DbDataReader reader = null;
            String strcmd = "SELECT grupoOperadorPrivilegioId, grupoOperadorId, privilegioCadastro, privilegioConfiguracao, privilegioComunicacao, privilegioRelatorio  FROM GrupoOperadorPrivilegio";
            try
            {
                using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(strcmd))
                {
                    reader = ExecuteDataReader(command);
                    while (reader.Read())
                    {
                        var privilegio = new Bi.Entidade.GrupoOperadorPrivilegio();
                        privilegio.PrivilegioId = reader[0] is System.DBNull ? 0 : reader.GetInt32(0);
                        privilegio.GrupoOperadorId = reader[1] is System.DBNull ? 0 : reader.GetInt32(1);
                        // Each privilege decimal goes through Convert.ToInt64, which rounds a
                        // fraction to the nearest integer (ties to even) and throws
                        // OverflowException outside the Int64 range. For example, a stored 12
                        // becomes 12L, and NULL becomes 0.
                        privilegio.PrivilegioCadastro = Convert.ToInt64(reader[2] is System.DBNull ? 0 : reader.GetDecimal(2));
                        privilegio.PrivilegioConfiguracao = Convert.ToInt64(reader[3] is System.DBNull ? 0 : reader.GetDecimal(3));
                        privilegio.PrivilegioComunicacao = Convert.ToInt64(reader[4] is System.DBNull ? 0 : reader.GetDecimal(4));
                        privilegio.PrivilegioRelatorio = Convert.ToInt64(reader[5] is System.DBNull ? 0 : reader.GetDecimal(5));
                        listaPrivilegio.Add(privilegio);
                    }
                }
            }
            catch (OleDbException oleException)
            {
				this.TratarOleExcepTion(oleException);
            }
            catch (Exception ex)
            {
				this.TratarExceptionBase(ex);
            }
            finally
            {
                if (reader != null) reader.Close();
            }
            return listaPrivilegio;
        }

        /// <summary>
        /// Inserts each entity with its own grupoOperadorPrivilegioId. The return value counts loop
        /// iterations, including a row whose insert error went to the handlers. An empty list still
        /// commits and reseeds, and returns 0.
        /// </summary>
        public Int32 InserirListaGrupoOperadorPrivilegio(List<Bi.Entidade.GrupoOperadorPrivilegio> listaOperador)
        {
            string strcmd = "";
            string strMaxId = "";
            string strType = "";
            int totalRegistros = 0;
            int maxId = 0;

            strcmd = "INSERT INTO GrupoOperadorPrivilegio (grupoOperadorPrivilegioId, grupoOperadorId," +
                     "privilegioCadastro, privilegioConfiguracao, privilegioComunicacao, privilegioRelatorio) " +
                     "VALUES(@grupoOperadorPrivilegioId,@grupoOperadorId,@privilegioCadastro, @privilegioConfiguracao, @privilegioComunicacao,@privilegioRelatorio)";

            strMaxId = "SELECT MAX(grupoOperadorPrivilegioId) FROM GrupoOperadorPrivilegio";
            strType = "DBCC CHECKIDENT (GrupoOperadorPrivilegio, RESEED, ";
            // Auto-numbering is switched back on before ComitarTransacao, the reverse of the order
            // in which the two were started.
            IniciarTransacao();
            DesabilitarAutonumeracao("GrupoOperadorPrivilegio");
            foreach (var operador in listaOperador)
            {
                // Each row has its own try block, so one failed insert does not stop the rest of
                // the list.
                try
                {
                    using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(strcmd))
                    {
                        cmd.Parameters.Add(ValidaInteiro("@grupoOperadorPrivilegioId", operador.PrivilegioId));
                        cmd.Parameters.Add(ValidaInteiro("@grupoOperadorId", operador.GrupoOperadorId));
                        // The Int64 masks are passed whole, so bits above 31 are kept.
                        cmd.Parameters.Add(ValidaDecimal("@privilegioCadastro", operador.PrivilegioCadastro));
                        cmd.Parameters.Add(ValidaDecimal("@privilegioConfiguracao", operador.PrivilegioConfiguracao));
                        cmd.Parameters.Add(ValidaDecimal("@privilegioComunicacao", operador.PrivilegioComunicacao));
                        cmd.Parameters.Add(ValidaDecimal("@privilegioRelatorio", operador.PrivilegioRelatorio));
                        this.ExecuteNonQuery(cmd);
                    }
                }
                catch (OleDbException oleException)
                {
					this.TratarOleExcepTion(oleException);
                }
                catch (Exception ex)
                {
					this.TratarExceptionBase(ex);
                }

                totalRegistros++;
            }

            HabilitarAutonumeracao("GrupoOperadorPrivilegio");
            ComitarTransacao();
            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(strMaxId))
                {
                    // Runs after the commit; maxId stays 0 if this query fails and the handlers
                    // return.
                    maxId= RetornarPrimeiroCampo(cmd);                        
                }
            }
            catch (OleDbException oleException)
            {
				this.TratarOleExcepTion(oleException);
            }
            catch (Exception ex)
            {
				this.TratarExceptionBase(ex);
            }
            // Builds a SQL Server DBCC CHECKIDENT RESEED to the highest id. For example, MAX = 7
            // gives "DBCC CHECKIDENT (GrupoOperadorPrivilegio, RESEED, 7)", so with an increment
            // of 1 the next numbered row gets 8.
            strType = strType + maxId.ToString() + ")";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(strType))
                {
                    this.ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException oleException)
            {
				this.TratarOleExcepTion(oleException);
            }
            catch (Exception ex)
            {
				this.TratarExceptionBase(ex);
            }
            return totalRegistros;
        }

    }	
}
