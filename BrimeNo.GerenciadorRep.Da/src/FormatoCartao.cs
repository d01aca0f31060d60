/*
 * Reads and writes card-format data across three places: a catalog table FormatoCartaoMetaDado,
 * the per-configuration choices in ConfiguracaoGeral, and the per-device links through rep and
 * RepConfiguracaoGeral. Every method follows one pattern. It builds a command through ConexaoDao's
 * provider, binds integer and string parameters with the inherited ValidaInteiro and ValidaString,
 * and runs the command with ExecuteDataReader or ExecuteNonQuery. While filling
 * FormatoCartaoEntidade objects it maps DBNull to 0 or "". Errors go to TratarOleExcepTion or
 * TratarExceptionBase, and every read closes its reader in finally. Only the batch insert uses the
 * inherited transaction calls, opening before its loop and committing after it.
 */
namespace BrimeNo.GerenciadorRep.Da
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Data.OleDb;
    using System.Data.SqlClient;
    using BrimeNo.GerenciadorRep.Bi.Entidade;
    using BrimeNo.GerenciadorRep.Da.Conexao;
    using FormatoCartaoEntidade = BrimeNo.GerenciadorRep.Bi.Entidade.FormatoCartao;

    /// <summary>
    /// Data-access class built on AcessoBanco. It declares no fields of its own, so each method
    /// gets its command from ConexaoDao on every call and keeps nothing between calls.
    /// </summary>
    public class FormatoCartao : AcessoBanco
    {
        public FormatoCartao()
        {
        }

        /// <summary>
        /// Returns every catalog row except ID 7, in ascending ID order. The list is empty rather
        /// than null when no rows match, or when an error handler returns instead of throwing.
        /// numDigitosFixos is not read, so these entities keep their constructed value.
        /// </summary>
        public List<FormatoCartaoEntidade> PesquisarFormatosCartao()
        {
            // The reader is declared outside the try so the finally block can close it even when
            // an exception is raised after ExecuteDataReader opened it. It stays null if the
            // command fails before that.
            DbDataReader reader = null;
            List<FormatoCartaoEntidade> list = new List<FormatoCartaoEntidade>();
            // The SQL is a constant with no parameters, so nothing from the caller reaches it.
            // DISTINCT collapses catalog rows that repeat the same ID, pattern and description.
            string sql = "SELECT DISTINCT FormatoCartaoID, FormatoCartao,descricaoFormato FROM FormatoCartaoMetaDado where FormatoCartaoID <> 7 ORDER BY FORMATOCARTAOID";
            try
            {
                using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // ExecuteDataReader comes from AcessoBanco. The reader it returns is consumed
                    // inside the using block but closed in finally, which runs after the command
                    // has been disposed.
                    reader = this.ExecuteDataReader(command);
                    while (reader.Read())
                    {
                        FormatoCartaoEntidade formato = new FormatoCartaoEntidade();
                        // Column positions follow the SELECT order: 0 is the ID, 1 the pattern, 2
                        // the description. A NULL ID becomes 0 and NULL text becomes "", so
                        // callers never see DBNull. A non-integer ID column would make GetInt32
                        // throw, and that exception lands in the generic catch below.
                        formato.formatoCartaoID = reader[0] is DBNull ? 0 : reader.GetInt32(0);
                        formato.formatoCartao = reader[1] is DBNull ? "" : reader.GetString(1);
                        formato.descricaoFormato = reader[2] is DBNull ? "" : reader.GetString(2);
                        list.Add(formato);
                    }
                }
            }
            catch (OleDbException exception)
            {
                // Provider errors reach this handler first, and the general catch below sees only
                // what is not an OleDbException. If either handler returns instead of throwing,
                // control falls through to the return with whatever rows were added so far.
                this.TratarOleExcepTion(exception);
            }
            catch (Exception exception2)
            {
                this.TratarExceptionBase(exception2);
            }
            finally
            {
                // The using block owns only the command, not the reader, so the reader is closed
                // here. The null check skips the close when the command failed before a reader
                // existed.
                if (reader != null)
                {
                    reader.Close();
                }
            }
            return list;
        }

        /// <summary>
        /// Same mapping as PesquisarFormatosCartao(), but with no WHERE or ORDER BY. ID 7 is
        /// therefore included, and rows come back in whatever order the database returns them.
        /// </summary>
        public List<FormatoCartaoEntidade> PesquisarFormatosCartaoMigracao()
        {
            DbDataReader reader = null;
            List<FormatoCartaoEntidade> list = new List<FormatoCartaoEntidade>();
            // Without a filter this returns every distinct catalog triple. A catalog ID stored
            // with two different patterns or descriptions appears once per combination.
            string sql = "SELECT DISTINCT FormatoCartaoID, FormatoCartao,descricaoFormato FROM FormatoCartaoMetaDado";
            try
            {
                using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    reader = this.ExecuteDataReader(command);
                    while (reader.Read())
                    {
                        FormatoCartaoEntidade formato = new FormatoCartaoEntidade();
                        formato.formatoCartaoID = reader[0] is DBNull ? 0 : reader.GetInt32(0);
                        formato.formatoCartao = reader[1] is DBNull ? "" : reader.GetString(1);
                        formato.descricaoFormato = reader[2] is DBNull ? "" : reader.GetString(2);
                        list.Add(formato);
                    }
                }
            }
            catch (OleDbException exception)
            {
                this.TratarOleExcepTion(exception);
            }
            catch (Exception exception2)
            {
                this.TratarExceptionBase(exception2);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
            return list;
        }

        /// <summary>
        /// Resolves the pattern one configuration uses for one format ID. The first UNION ALL
        /// branch returns the configuration's FormatoCartaoPadraoLivre when it is set and
        /// non-blank. The second returns the catalog's FormatoCartao when that free pattern is NULL
        /// or empty. Example: configuration 3 on format 0 with free pattern "ABC" yields "ABC";
        /// with NULL there, it yields the catalog text for ID 0.
        /// </summary>
        public FormatoCartaoEntidade PesquisarLstFormatosCartao(int FormatoId, int configuracaoId)
        {
            DbDataReader reader = null;
            FormatoCartaoEntidade io = new FormatoCartaoEntidade();
            // @configuracaoId and @FormatoCartaoId each appear in both branches of the text, yet
            // each is bound only once below.
            string sql = "SELECT DISTINCT ConfiguracaoGeral.FormatoCartaoID, FormatoCartaoPadraoLivre,descricaoFormato,NumDigitosFixos FROM FormatoCartaoMetaDado INNER JOIN ConfiguracaoGeral ON FormatoCartaoMetaDado.FormatoCartaoID = ConfiguracaoGeral.FormatoCartaoId WHERE ConfiguracaoGeral.ConfiguracaoId = @configuracaoId  AND ConfiguracaoGeral.FormatoCartaoId = @FormatoCartaoId and (FormatoCartaoPadraoLivre is not null and FormatoCartaoPadraoLivre <> ' ') UNION ALL SELECT DISTINCT ConfiguracaoGeral.FormatoCartaoID, FormatoCartao,descricaoFormato,NumDigitosFixos FROM FormatoCartaoMetaDado INNER JOIN ConfiguracaoGeral ON FormatoCartaoMetaDado.FormatoCartaoID = ConfiguracaoGeral.FormatoCartaoId WHERE ConfiguracaoGeral.ConfiguracaoId = @configuracaoId  AND ConfiguracaoGeral.FormatoCartaoId = @FormatoCartaoId and (FormatoCartaoPadraoLivre is null or FormatoCartaoPadraoLivre = '')";
            try
            {
                using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    command.Parameters.Add(this.ValidaInteiro("@configuracaoId", configuracaoId));
                    command.Parameters.Add(this.ValidaInteiro("@FormatoCartaoId", FormatoId));
                    reader = this.ExecuteDataReader(command);
                    // Only the first row returned is read. With no match the entity comes back as
                    // constructed, so a miss is never signalled by null.
                    if (reader.Read())
                    {
                        io.formatoCartaoID = reader[0] is DBNull ? 0 : reader.GetInt32(0);
                        io.formatoCartao = reader[1] is DBNull ? "" : reader.GetString(1);
                        io.descricaoFormato = reader[2] is DBNull ? "" : reader.GetString(2);
                        // The fourth column is NumDigitosFixos from the join; a NULL there becomes
                        // 0.
                        io.numDigitosFixos = reader[3] is DBNull ? 0 : reader.GetInt32(3);
                    }
                }
            }
            catch (OleDbException exception)
            {
                this.TratarOleExcepTion(exception);
            }
            catch (Exception exception2)
            {
                this.TratarExceptionBase(exception2);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
            return io;
        }

        /// <summary>
        /// Lists the formats joined to one configuration. IsNull picks the configuration's free
        /// pattern and falls back to the catalog FormatoCartao only when the free pattern is NULL.
        /// Unlike the UNION queries, an empty-string free pattern is returned as is. Example: free
        /// pattern NULL with catalog "ABC" gives "ABC", while free pattern "" gives "".
        /// </summary>
        public List<FormatoCartaoEntidade> PesquisarFormatosCartao(int configuracaoId)
        {
            DbDataReader reader = null;
            List<FormatoCartaoEntidade> list = new List<FormatoCartaoEntidade>();
            string sql = "SELECT DISTINCT FormatoCartaoId, IsNull(FormatoCartaoPadraoLivre,FormatoCartao),descricaoFormato FROM FormatoCartaoMetaDado INNER JOIN ConfiguracaoGeral ON FormatoCartaoMetaDado.FormatoCartaoId = ConfiguracaoGeral.formatoCartaoId where ConfiguracaoId = @ConfiguracaoId ORDER BY FORMATOCARTAOID";
            try
            {
                using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // The single configuration filter is bound here. The ID, the resolved pattern
                    // and the description are mapped the same way as in the other list methods.
                    command.Parameters.Add(this.ValidaInteiro("@configuracaoId", configuracaoId));
                    reader = this.ExecuteDataReader(command);
                    while (reader.Read())
                    {
                        FormatoCartaoEntidade formato = new FormatoCartaoEntidade();
                        formato.formatoCartaoID = reader[0] is DBNull ? 0 : reader.GetInt32(0);
                        formato.formatoCartao = reader[1] is DBNull ? "" : reader.GetString(1);
                        formato.descricaoFormato = reader[2] is DBNull ? "" : reader.GetString(2);
                        list.Add(formato);
                    }
                }
            }
            catch (OleDbException exception)
            {
                this.TratarOleExcepTion(exception);
            }
            catch (Exception exception2)
            {
                this.TratarExceptionBase(exception2);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
            return list;
        }

        /// <summary>
        /// Looks up one catalog row by ID with no configuration involved, so the pattern is always
        /// the catalog's FormatoCartao. If the ID does not exist, a freshly constructed, unchanged
        /// entity is returned.
        /// </summary>
        public FormatoCartaoEntidade PesquisarFormatosCartaoById(int FormatoID)
        {
            DbDataReader reader = null;
            FormatoCartaoEntidade io = new FormatoCartaoEntidade();
            // DISTINCT removes repeated identical triples; if several different rows share the ID,
            // only the first one read is mapped.
            string sql = "SELECT DISTINCT FormatoCartaoID, FormatoCartao,descricaoFormato FROM FormatoCartaoMetaDado where FormatoCartaoMetaDado.FormatoCartaoID = @FormatoID";
            try
            {
                using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    command.Parameters.Add(this.ValidaInteiro("@FormatoID", FormatoID));
                    reader = this.ExecuteDataReader(command);
                    if (reader.Read())
                    {
                        io.formatoCartaoID = reader[0] is DBNull ? 0 : reader.GetInt32(0);
                        io.formatoCartao = reader[1] is DBNull ? "" : reader.GetString(1);
                        io.descricaoFormato = reader[2] is DBNull ? "" : reader.GetString(2);
                    }
                }
            }
            catch (OleDbException exception)
            {
                this.TratarOleExcepTion(exception);
            }
            catch (Exception exception2)
            {
                this.TratarExceptionBase(exception2);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
            return io;
        }

        /// <summary>
        /// Runs the same query and mapping as PesquisarFormatosCartaoById. Nothing in this method
        /// starts, commits or ends a transaction itself.
        /// </summary>
        public FormatoCartaoEntidade PesquisarFormatosCartaoByIdComTransacao(int FormatoID)
        {
            DbDataReader reader = null;
            FormatoCartaoEntidade io = new FormatoCartaoEntidade();
            string sql = "SELECT DISTINCT FormatoCartaoID, FormatoCartao,descricaoFormato FROM FormatoCartaoMetaDado where FormatoCartaoMetaDado.FormatoCartaoID = @FormatoID";
            try
            {
                using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    command.Parameters.Add(this.ValidaInteiro("@FormatoID", FormatoID));
                    List<DbParameter> dbParameterCollection = new List<DbParameter>();
                    dbParameterCollection.Add(this.ValidaInteiro("@FormatoID", FormatoID));
                    reader = this.ExecuteDataReader(command);
                    if (reader.Read())
                    {
                        io.formatoCartaoID = reader[0] is DBNull ? 0 : reader.GetInt32(0);
                        io.formatoCartao = reader[1] is DBNull ? "" : reader.GetString(1);
                        io.descricaoFormato = reader[2] is DBNull ? "" : reader.GetString(2);
                    }
                }
            }
            catch (OleDbException exception)
            {
                this.TratarOleExcepTion(exception);
            }
            catch (Exception exception2)
            {
                this.TratarExceptionBase(exception2);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
            return io;
        }

        /// <summary>
        /// Follows a device through RepConfiguracaoGeral to its configuration, then into the
        /// catalog. It requires rep.formatoCartaoId to equal the configuration's formatoCartaoId.
        /// The first branch supplies the configuration's free pattern when it is non-blank; the
        /// second supplies the catalog pattern. The loop overwrites one entity on every row, so if
        /// several configurations link to the device, the values from the last row read are
        /// returned.
        /// </summary>
        public FormatoCartaoEntidade PesquisarFormatoCartaoByRepId(int repId)
        {
            DbDataReader reader = null;
            FormatoCartaoEntidade io = new FormatoCartaoEntidade();
            // Each UNION branch names its own parameter, so the same device ID is bound twice, as
            // @repId and @repId2.
            string sql = "SELECT DISTINCT FormatoCartaoMetaDado.FormatoCartaoID, FormatoCartaoPadraoLivre,descricaoFormato,numDigitosFixos  FROM FormatoCartaoMetaDado,rep,ConfiguracaoGeral,RepConfiguracaoGeral  where Rep.repId = RepConfiguracaoGeral.repId AND ConfiguracaoGeral.configuracaoId = RepConfiguracaoGeral.configuracaoId AND rep.formatoCartaoId = ConfiguracaoGeral.formatoCartaoId AND ConfiguracaoGeral.formatoCartaoId = FormatoCartaoMetaDado.FormatoCartaoID AND rep.repId = @repId and (FormatoCartaoPadraoLivre is not null and FormatoCartaoPadraoLivre <> ' ')   UNION ALL SELECT DISTINCT FormatoCartaoMetaDado.FormatoCartaoID, FormatoCartao ,descricaoFormato,numDigitosFixos  FROM FormatoCartaoMetaDado,rep,ConfiguracaoGeral,RepConfiguracaoGeral  where Rep.repId = RepConfiguracaoGeral.repId AND ConfiguracaoGeral.configuracaoId = RepConfiguracaoGeral.configuracaoId AND rep.formatoCartaoId = ConfiguracaoGeral.formatoCartaoId AND ConfiguracaoGeral.formatoCartaoId = FormatoCartaoMetaDado.FormatoCartaoID AND rep.repId = @repId2 and (FormatoCartaoPadraoLivre is null or FormatoCartaoPadraoLivre = ' ')  ";
            try
            {
                using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    command.Parameters.Add(this.ValidaInteiro("@repId", repId));
                    command.Parameters.Add(this.ValidaInteiro("@repId2", repId));
                    reader = this.ExecuteDataReader(command);
                    // A while loop, not an if: every row is read, and each one replaces the values
                    // set by the previous row.
                    while (reader.Read())
                    {
                        io.formatoCartaoID = reader[0] is DBNull ? 0 : reader.GetInt32(0);
                        io.formatoCartao = reader[1] is DBNull ? "" : reader.GetString(1);
                        io.descricaoFormato = reader[2] is DBNull ? "" : reader.GetString(2);
                    }
                }
            }
            catch (OleDbException exception)
            {
                this.TratarOleExcepTion(exception);
            }
            catch (Exception exception2)
            {
                this.TratarExceptionBase(exception2);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
            return io;
        }

        /// <summary>
        /// Returns a fixed set of catalog IDs in ascending order. The literal 0 in the SELECT sets
        /// numDigitosFixos to 0 for every row. This ID set and the one in
        /// PesquisarFormatosCartaoBarrasRepPlus share no member, and together they cover 0 through
        /// 15.
        /// </summary>
        public List<FormatoCartaoEntidade> PesquisarFormatosCartaoProxRepPlus(int configuracaoId)
        {
            DbDataReader reader = null;
            List<FormatoCartaoEntidade> list = new List<FormatoCartaoEntidade>();
            string sql = "SELECT DISTINCT FormatoCartaoID, FormatoCartao,descricaoFormato,0 FROM FormatoCartaoMetaDado WHERE FormatoCartaoID in (7,1,2,11,12,13,14,15) ORDER BY FORMATOCARTAOID";
            try
            {
                using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    reader = this.ExecuteDataReader(command);
                    while (reader.Read())
                    {
                        FormatoCartaoEntidade formato = new FormatoCartaoEntidade();
                        formato.formatoCartaoID = reader[0] is DBNull ? 0 : reader.GetInt32(0);
                        formato.formatoCartao = reader[1] is DBNull ? "" : reader.GetString(1);
                        formato.descricaoFormato = reader[2] is DBNull ? "" : reader.GetString(2);
                        formato.numDigitosFixos = reader[3] is DBNull ? 0 : reader.GetInt32(3);
                        list.Add(formato);
                    }
                }
            }
            catch (OleDbException exception)
            {
                this.TratarOleExcepTion(exception);
            }
            catch (Exception exception2)
            {
                this.TratarExceptionBase(exception2);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
            return list;
        }

        /// <summary>
        /// Counterpart of the previous list: catalog IDs 0, 3 to 6 and 8 to 10, in ascending order.
        /// Here too the literal column forces numDigitosFixos to 0.
        /// </summary>
        public List<FormatoCartaoEntidade> PesquisarFormatosCartaoBarrasRepPlus(int configuracaoId)
        {
            DbDataReader reader = null;
            List<FormatoCartaoEntidade> list = new List<FormatoCartaoEntidade>();
            string sql = "SELECT DISTINCT FormatoCartaoID, FormatoCartao,descricaoFormato,0 FROM FormatoCartaoMetaDado WHERE FormatoCartaoID in (0,3,4,5,6,8,9,10) ORDER BY FORMATOCARTAOID";
            try
            {
                using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    reader = this.ExecuteDataReader(command);
                    while (reader.Read())
                    {
                        FormatoCartaoEntidade formato = new FormatoCartaoEntidade();
                        formato.formatoCartaoID = reader[0] is DBNull ? 0 : reader.GetInt32(0);
                        formato.formatoCartao = reader[1] is DBNull ? "" : reader.GetString(1);
                        formato.descricaoFormato = reader[2] is DBNull ? "" : reader.GetString(2);
                        formato.numDigitosFixos = reader[3] is DBNull ? 0 : reader.GetInt32(3);
                        list.Add(formato);
                    }
                }
            }
            catch (OleDbException exception)
            {
                this.TratarOleExcepTion(exception);
            }
            catch (Exception exception2)
            {
                this.TratarExceptionBase(exception2);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
            return list;
        }

        /// <summary>
        /// Same two-branch resolution as PesquisarLstFormatosCartao, reading only the first row.
        /// The fallback branch qualifies FormatoCartaoMetaDado.FormatoCartao and compares the free
        /// pattern with ' ' where that method compares with ''.
        /// </summary>
        public FormatoCartaoEntidade PesquisarLstFormatosCartaoBarrasRepPlus(int formatoId, int configuracaoId)
        {
            DbDataReader reader = null;
            FormatoCartaoEntidade io = new FormatoCartaoEntidade();
            string sql = "SELECT DISTINCT ConfiguracaoGeral.FormatoCartaoID, FormatoCartaoPadraoLivre,descricaoFormato,NumDigitosFixos FROM FormatoCartaoMetaDado INNER JOIN ConfiguracaoGeral ON FormatoCartaoMetaDado.FormatoCartaoID = ConfiguracaoGeral.FormatoCartaoId WHERE ConfiguracaoGeral.ConfiguracaoId = @configuracaoId  AND ConfiguracaoGeral.FormatoCartaoId = @FormatoCartaoId and (FormatoCartaoPadraoLivre is not null and FormatoCartaoPadraoLivre <> ' ') UNION ALL SELECT DISTINCT ConfiguracaoGeral.FormatoCartaoID, FormatoCartaoMetaDado.FormatoCartao ,descricaoFormato,NumDigitosFixos FROM FormatoCartaoMetaDado INNER JOIN ConfiguracaoGeral ON FormatoCartaoMetaDado.FormatoCartaoID = ConfiguracaoGeral.FormatoCartaoId WHERE ConfiguracaoGeral.ConfiguracaoId = @configuracaoId  AND ConfiguracaoGeral.FormatoCartaoId = @FormatoCartaoId and (FormatoCartaoPadraoLivre is null or FormatoCartaoPadraoLivre = ' ')";
            try
            {
                using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    command.Parameters.Add(this.ValidaInteiro("@configuracaoId", configuracaoId));
                    command.Parameters.Add(this.ValidaInteiro("@FormatoCartaoId", formatoId));
                    reader = this.ExecuteDataReader(command);
                    if (reader.Read())
                    {
                        io.formatoCartaoID = reader[0] is DBNull ? 0 : reader.GetInt32(0);
                        io.formatoCartao = reader[1] is DBNull ? "" : reader.GetString(1);
                        io.descricaoFormato = reader[2] is DBNull ? "" : reader.GetString(2);
                        io.numDigitosFixos = reader[3] is DBNull ? 0 : reader.GetInt32(3);
                    }
                }
            }
            catch (OleDbException exception)
            {
                this.TratarOleExcepTion(exception);
            }
            catch (Exception exception2)
            {
                this.TratarExceptionBase(exception2);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
            return io;
        }

        /// <summary>
        /// Resolves the configuration's second format, FormatoCartaoIdProx, instead of
        /// FormatoCartaoId. The first branch returns FormatoCartaoPadraoAbatrack when it is set and
        /// non-blank; the second returns the catalog FormatoCartao for that ID. The join makes the
        /// returned FormatoCartaoIDProx equal to the catalog ID.
        /// </summary>
        public FormatoCartaoEntidade PesquisarLstFormatosCartaoProxRepPlus(int formatoId, int configuracaoId)
        {
            DbDataReader reader = null;
            FormatoCartaoEntidade io = new FormatoCartaoEntidade();
            // Both branches join the catalog on FormatoCartaoIdProx. Only the first row read is
            // mapped into the entity.
            string sql = "SELECT DISTINCT ConfiguracaoGeral.FormatoCartaoIDProx, FormatoCartaoPadraoAbatrack,descricaoFormato,NumDigitosFixos FROM FormatoCartaoMetaDado INNER JOIN ConfiguracaoGeral ON FormatoCartaoMetaDado.FormatoCartaoID = ConfiguracaoGeral.FormatoCartaoIdProx WHERE ConfiguracaoGeral.ConfiguracaoId = @configuracaoId  AND ConfiguracaoGeral.FormatoCartaoIdProx = @FormatoCartaoId AND (FormatoCartaoPadraoAbatrack is not null and FormatoCartaoPadraoAbatrack <> ' ') UNION ALL SELECT DISTINCT ConfiguracaoGeral.FormatoCartaoIDProx, FormatoCartaoMetaDado.FormatoCartao,descricaoFormato,NumDigitosFixos FROM FormatoCartaoMetaDado INNER JOIN ConfiguracaoGeral ON FormatoCartaoMetaDado.FormatoCartaoID = ConfiguracaoGeral.FormatoCartaoIdProx WHERE ConfiguracaoGeral.ConfiguracaoId = @configuracaoId  AND ConfiguracaoGeral.FormatoCartaoIdProx = @FormatoCartaoId  AND (FormatoCartaoPadraoAbatrack is null or FormatoCartaoPadraoAbatrack = '')";
            try
            {
                using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    command.Parameters.Add(this.ValidaInteiro("@configuracaoId", configuracaoId));
                    command.Parameters.Add(this.ValidaInteiro("@FormatoCartaoId", formatoId));
                    reader = this.ExecuteDataReader(command);
                    if (reader.Read())
                    {
                        io.formatoCartaoID = reader[0] is DBNull ? 0 : reader.GetInt32(0);
                        io.formatoCartao = reader[1] is DBNull ? "" : reader.GetString(1);
                        io.descricaoFormato = reader[2] is DBNull ? "" : reader.GetString(2);
                        io.numDigitosFixos = reader[3] is DBNull ? 0 : reader.GetInt32(3);
                    }
                }
            }
            catch (OleDbException exception)
            {
                this.TratarOleExcepTion(exception);
            }
            catch (Exception exception2)
            {
                this.TratarExceptionBase(exception2);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
            return io;
        }

        /// <summary>
        /// Device-level lookup on the FormatoCartaoId path, like PesquisarFormatoCartaoByRepId, but
        /// it also reads numDigitosFixos and overrides the pattern for two IDs. As there, the loop
        /// keeps the values of the last row read.
        /// </summary>
        public FormatoCartaoEntidade PesquisarFormatoCartaoBarrasByRepIdRepPlus(int repId)
        {
            DbDataReader reader = null;
            FormatoCartaoEntidade io = new FormatoCartaoEntidade();
            string sql = "SELECT DISTINCT FormatoCartaoMetaDado.FormatoCartaoID, FormatoCartaoPadraoLivre,descricaoFormato,numDigitosFixos  FROM FormatoCartaoMetaDado,rep,ConfiguracaoGeral,RepConfiguracaoGeral  where Rep.repId = RepConfiguracaoGeral.repId AND ConfiguracaoGeral.configuracaoId = RepConfiguracaoGeral.configuracaoId AND rep.formatoCartaoId = ConfiguracaoGeral.formatoCartaoId AND ConfiguracaoGeral.formatoCartaoId = FormatoCartaoMetaDado.FormatoCartaoID AND rep.repId = @repId and (FormatoCartaoPadraoLivre is not null and FormatoCartaoPadraoLivre <> ' ')   UNION ALL SELECT DISTINCT FormatoCartaoMetaDado.FormatoCartaoID, FormatoCartao,descricaoFormato,numDigitosFixos  FROM FormatoCartaoMetaDado,rep,ConfiguracaoGeral,RepConfiguracaoGeral  where Rep.repId = RepConfiguracaoGeral.repId AND ConfiguracaoGeral.configuracaoId = RepConfiguracaoGeral.configuracaoId AND rep.formatoCartaoId = ConfiguracaoGeral.formatoCartaoId AND ConfiguracaoGeral.formatoCartaoId = FormatoCartaoMetaDado.FormatoCartaoID AND rep.repId = @repId2 and (FormatoCartaoPadraoLivre is null or FormatoCartaoPadraoLivre = '')  ";
            try
            {
                using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    command.Parameters.Add(this.ValidaInteiro("@repId", repId));
                    command.Parameters.Add(this.ValidaInteiro("@repId2", repId));
                    reader = this.ExecuteDataReader(command);
                    while (reader.Read())
                    {
                        io.formatoCartaoID = reader[0] is DBNull ? 0 : reader.GetInt32(0);
                        // For IDs 5 and 6 the stored pattern is ignored. It is replaced by a fixed
                        // string of sixteen space-separated positions, 01 through 16, whatever
                        // either table holds. Example: a device on format 6 with free pattern
                        // "ABC" still gets the fixed string.
                        if ((io.formatoCartaoID == 5) || (io.formatoCartaoID == 6))
                        {
                            io.formatoCartao = "01 02 03 04 05 06 07 08 09 10 11 12 13 14 15 16";
                        }
                        else
                        {
                            io.formatoCartao = reader[1] is DBNull ? "" : reader.GetString(1);
                        }
                        io.descricaoFormato = reader[2] is DBNull ? "" : reader.GetString(2);
                        // numDigitosFixos comes from the same row as the ID, so when there are
                        // several rows it also ends up with the last row's value.
                        io.numDigitosFixos = reader[3] is DBNull ? 0 : reader.GetInt32(3);
                    }
                }
            }
            catch (OleDbException exception)
            {
                this.TratarOleExcepTion(exception);
            }
            catch (Exception exception2)
            {
                this.TratarExceptionBase(exception2);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
            return io;
        }

        /// <summary>
        /// Device-level counterpart of PesquisarLstFormatosCartaoProxRepPlus. The join matches
        /// rep.FormatoCartaoProxID to the configuration's FormatoCartaoIdProx. It picks
        /// FormatoCartaoPadraoAbatrack when non-blank and otherwise the catalog FormatoCartao, and
        /// the last row read wins.
        /// </summary>
        public FormatoCartaoEntidade PesquisarFormatoCartaoProxByRepIdRepPlus(int repId)
        {
            DbDataReader reader = null;
            FormatoCartaoEntidade io = new FormatoCartaoEntidade();
            string sql = "SELECT DISTINCT FormatoCartaoMetaDado.FormatoCartaoID, FormatoCartaoPadraoAbatrack,descricaoFormato,numDigitosFixos  FROM FormatoCartaoMetaDado,rep,ConfiguracaoGeral,RepConfiguracaoGeral  where Rep.repId = RepConfiguracaoGeral.repId AND ConfiguracaoGeral.configuracaoId = RepConfiguracaoGeral.configuracaoId AND rep.FormatoCartaoProxID = ConfiguracaoGeral.FormatoCartaoIdProx AND ConfiguracaoGeral.FormatoCartaoIdProx = FormatoCartaoMetaDado.FormatoCartaoID AND rep.repId = @repId and (FormatoCartaoPadraoAbatrack is not null and FormatoCartaoPadraoAbatrack <> ' ')   UNION ALL SELECT DISTINCT FormatoCartaoMetaDado.FormatoCartaoID, FormatoCartao ,descricaoFormato,numDigitosFixos  FROM FormatoCartaoMetaDado,rep,ConfiguracaoGeral,RepConfiguracaoGeral  where Rep.repId = RepConfiguracaoGeral.repId AND ConfiguracaoGeral.configuracaoId = RepConfiguracaoGeral.configuracaoId AND rep.FormatoCartaoProxID = ConfiguracaoGeral.FormatoCartaoIdProx AND ConfiguracaoGeral.FormatoCartaoIdProx = FormatoCartaoMetaDado.FormatoCartaoID AND rep.repId = @repId2 and (FormatoCartaoPadraoAbatrack is null or FormatoCartaoPadraoAbatrack = '')  ";
            try
            {
                using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    command.Parameters.Add(this.ValidaInteiro("@repId", repId));
                    command.Parameters.Add(this.ValidaInteiro("@repId2", repId));
                    reader = this.ExecuteDataReader(command);
                    while (reader.Read())
                    {
                        io.formatoCartaoID = reader[0] is DBNull ? 0 : reader.GetInt32(0);
                        io.formatoCartao = reader[1] is DBNull ? "" : reader.GetString(1);
                        io.descricaoFormato = reader[2] is DBNull ? "" : reader.GetString(2);
                        io.numDigitosFixos = reader[3] is DBNull ? 0 : reader.GetInt32(3);
                    }
                }
            }
            catch (OleDbException exception)
            {
                this.TratarOleExcepTion(exception);
            }
            catch (Exception exception2)
            {
                this.TratarExceptionBase(exception2);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
            return io;
        }

        /// <summary>
        /// Writes the free pattern, the format ID and the fixed-digit count onto every
        /// ConfiguracaoGeral row of one configuration. It returns the affected row count, which is
        /// 0 when the configuration does not exist. If an error handler returns instead of
        /// throwing, num stays 0, so a 0 can mean either no match or a failure.
        /// </summary>
        public int AtualizarFormatoPadraoLivreRepPlus(string NovoFormato, int formatoId, int NumDigitosFixos, int ConfiguracaoId)
        {
            int num = 0;
            string sql = " UPDATE ConfiguracaoGeral  SET FormatoCartaoPadraoLivre = @FormatoCartao,  FormatoCartaoId = @formatoId,  NumDigitosFixos = @NumDigitosFixos  WHERE ConfiguracaoId = @ConfiguracaoId";
            try
            {
                using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // The pattern is bound through ValidaString with a size argument of 100; the
                    // three integers go through ValidaInteiro.
                    command.Parameters.Add(this.ValidaString("@FormatoCartao", NovoFormato, 100));
                    command.Parameters.Add(this.ValidaInteiro("@formatoId", formatoId));
                    command.Parameters.Add(this.ValidaInteiro("@NumDigitosFixos", NumDigitosFixos));
                    command.Parameters.Add(this.ValidaInteiro("@ConfiguracaoId", ConfiguracaoId));
                    // ExecuteNonQuery's result is stored only when the statement completes, so any
                    // earlier exception leaves num at its initial 0.
                    num = this.ExecuteNonQuery(command);
                }
            }
            catch (OleDbException exception)
            {
                this.TratarOleExcepTion(exception);
            }
            catch (Exception exception2)
            {
                this.TratarExceptionBase(exception2);
            }
            return num;
        }

        /// <summary>
        /// Issues the same UPDATE with the same bindings as AtualizarFormatoPadraoLivreRepPlus. It
        /// opens no transaction of its own, so whether it is atomic with other writes depends on
        /// what the caller or the base class has set up.
        /// </summary>
        public int AtualizarFormatoPadraoLivreRepPlusComTransacao(string NovoFormato, int formatoId, int NumDigitosFixos, int ConfiguracaoId)
        {
            int num = 0;
            string sql = " UPDATE ConfiguracaoGeral  SET FormatoCartaoPadraoLivre = @FormatoCartao,  FormatoCartaoId = @formatoId,  NumDigitosFixos = @NumDigitosFixos  WHERE ConfiguracaoId = @ConfiguracaoId";
            try
            {
                using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    command.Parameters.Add(this.ValidaString("@FormatoCartao", NovoFormato, 100));
                    command.Parameters.Add(this.ValidaInteiro("@formatoId", formatoId));
                    command.Parameters.Add(this.ValidaInteiro("@NumDigitosFixos", NumDigitosFixos));
                    command.Parameters.Add(this.ValidaInteiro("@ConfiguracaoId", ConfiguracaoId));
                    num = this.ExecuteNonQuery(command);
                }
            }
            catch (OleDbException exception)
            {
                this.TratarOleExcepTion(exception);
            }
            catch (Exception exception2)
            {
                this.TratarExceptionBase(exception2);
            }
            return num;
        }

        /// <summary>
        /// Prox-path writer. It stores the pattern in FormatoCartaoPadraoAbatrack and the ID in
        /// FormatoCartaoIdProx, the two columns that PesquisarLstFormatosCartaoProxRepPlus and
        /// PesquisarFormatoCartaoProxByRepIdRepPlus read back. It returns the affected row count.
        /// </summary>
        public int AtualizarFormatoPadraoAbatrackRepPlus(string NovoFormato, int formatoId, int NumDigitosFixos, int ConfiguracaoId)
        {
            int num = 0;
            string sql = " UPDATE ConfiguracaoGeral  SET FormatoCartaoPadraoAbatrack = @FormatoCartao,  FormatoCartaoIdProx = @formatoId  WHERE ConfiguracaoId = @ConfiguracaoId";
            try
            {
                using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    command.Parameters.Add(this.ValidaString("@FormatoCartao", NovoFormato, 100));
                    command.Parameters.Add(this.ValidaInteiro("@formatoId", formatoId));
                    command.Parameters.Add(this.ValidaInteiro("@ConfiguracaoId", ConfiguracaoId));
                    num = this.ExecuteNonQuery(command);
                }
            }
            catch (OleDbException exception)
            {
                this.TratarOleExcepTion(exception);
            }
            catch (Exception exception2)
            {
                this.TratarExceptionBase(exception2);
            }
            return num;
        }

        /// <summary>
        /// Stores the free pattern and the format ID on a configuration without touching
        /// NumDigitosFixos, so any count written earlier through the RepPlus variant stays in
        /// place.
        /// </summary>
        public int AtualizarFormatoPadraoLivre(string NovoFormato, int formatoId, int ConfiguracaoId)
        {
            int num = 0;
            string sql = " UPDATE ConfiguracaoGeral  SET FormatoCartaoPadraoLivre = @FormatoCartao,  FormatoCartaoId = @formatoId  WHERE ConfiguracaoId = @ConfiguracaoId";
            try
            {
                using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    command.Parameters.Add(this.ValidaString("@FormatoCartao", NovoFormato, 100));
                    command.Parameters.Add(this.ValidaInteiro("@formatoId", formatoId));
                    command.Parameters.Add(this.ValidaInteiro("@ConfiguracaoId", ConfiguracaoId));
                    num = this.ExecuteNonQuery(command);
                }
            }
            catch (OleDbException exception)
            {
                this.TratarOleExcepTion(exception);
            }
            catch (Exception exception2)
            {
                this.TratarExceptionBase(exception2);
            }
            return num;
        }

        /// <summary>
        /// Changes the catalog itself by rewriting FormatoCartao for catalog ID 0. Every query that
        /// falls back to the catalog pattern for ID 0 sees the new value, in every configuration.
        /// Returns 0 when no catalog row 0 exists.
        /// </summary>
        public int AtualizarFormatoPadraoLivre(string NovoFormato)
        {
            int num = 0;
            string sql = " UPDATE FormatoCartaoMetaDado  SET FormatoCartao = @FormatoCartao  WHERE FormatoCartaoID = 0";
            try
            {
                using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    command.Parameters.Add(this.ValidaString("@FormatoCartao", NovoFormato, 100));
                    num = this.ExecuteNonQuery(command);
                }
            }
            catch (OleDbException exception)
            {
                this.TratarOleExcepTion(exception);
            }
            catch (Exception exception2)
            {
                this.TratarExceptionBase(exception2);
            }
            return num;
        }

        /// <summary>
        /// Inserts each entity as a catalog row, with the transaction opened before the loop and
        /// committed after it. Each insert has its own try, so a failing row goes to the handlers
        /// and, if they return, the loop moves on. num counts only rows whose ExecuteNonQuery
        /// finished. Example: three entities with the second failing returns 2, and the commit
        /// still runs.
        /// </summary>
        public int InserirListaFormatosCartao(List<FormatoCartaoEntidade> listaFormatoCartao)
        {
            int num = 0;
            string sql = "";
            sql = "INSERT INTO FormatoCartaoMetaDado (FormatoCartaoID, FormatoCartao, descricaoFormato) VALUES (@FormatoCartaoID, @FormatoCartao, @descricaoFormato)";
            // An empty list still begins and commits the transaction and returns 0. A null list
            // throws from the foreach after the transaction has been opened.
            base.IniciarTransacao();
            foreach (FormatoCartaoEntidade formato in listaFormatoCartao)
            {
                try
                {
                    // A fresh command is created for each entity, so parameters bound for the
                    // previous row never carry over.
                    using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(sql))
                    {
                        command.Parameters.Add(this.ValidaInteiro("@FormatoCartaoID", formato.formatoCartaoID));
                        command.Parameters.Add(this.ValidaString("@FormatoCartao", formato.formatoCartao, 100));
                        command.Parameters.Add(this.ValidaString("@descricaoFormato", formato.descricaoFormato, 100));
                        this.ExecuteNonQuery(command);
                    }
                    // The counter advances only after the insert returns, so a row that threw is
                    // not counted.
                    num++;
                }
                catch (OleDbException exception)
                {
                    this.TratarOleExcepTion(exception);
                }
                catch (Exception exception2)
                {
                    this.TratarExceptionBase(exception2);
                }
            }
            // This commit is reached only when every handler call returned. A handler that
            // rethrows sends the exception out of the method before this line.
            base.ComitarTransacao();
            return num;
        }
    }
}
