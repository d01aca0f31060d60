/*
 * Loads and bulk-copies rows of the GrupoOperador table using the shared provider from ConexaoDao,
 * mapping them to the Bi.Entidade class of the same name. Reads turn NULL columns into 0 or an
 * empty string. Writes keep each group's own grupoOperadorId by turning the table's auto-numbering
 * off around every insert. Both methods pass exceptions to the AcessoBanco handlers and then
 * return what they hold.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BrimeNo.GerenciadorRep.Bi.Entidade;
using BrimeNo.GerenciadorRep.Da.Conexao;
using System.Data;
using System.Data.OleDb;

namespace BrimeNo.GerenciadorRep.Da
{
    public class GrupoOperador : AcessoBanco
    {
        public GrupoOperador()
        {

        }

        /// <summary>
        /// Returns every group in the order the database yields them. After a handled exception it
        /// returns the groups read up to that point, and the finally block closes the reader in
        /// either case.
        /// </summary>
        public List<BrimeNo.GerenciadorRep.Bi.Entidade.GrupoOperador> PesquisarGrupoOperador()
        {
            System.Data.Common.DbDataReader dr = null;
            List<BrimeNo.GerenciadorRep.Bi.Entidade.GrupoOperador> lista = new List<BrimeNo.GerenciadorRep.Bi.Entidade.GrupoOperador>();
            string sql = "SELECT grupoOperadorId, nome, descricao FROM GrupoOperador ";

            try
            {
                using (System.Data.Common.DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    dr = this.ExecuteDataReader(cmd);
                    while (dr.Read())
                    {
                        BrimeNo.GerenciadorRep.Bi.Entidade.GrupoOperador bi = new BrimeNo.GerenciadorRep.Bi.Entidade.GrupoOperador();
                        bi.GrupoOperadorId = dr[0] is DBNull ? 0 : dr.GetInt32(0);
                        bi.Nome = dr[1] is DBNull ? "" : dr.GetString(1);
                        bi.Descricao = dr[2] is DBNull ? "" : dr.GetString(2);
                        lista.Add(bi);
                    }
                }
            }
            catch (OleDbException ex)
            {
                this.TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                this.TratarExceptionBase(ex);
            }
            finally
            {
                if (dr != null) { dr.Close(); }
            }
            return lista;

        }

        /// <summary>
        /// Each group is inserted in its own transaction, between the provider's commands that turn
        /// auto-numbering off and back on. The stored grupoOperadorId is therefore the one the
        /// entity carries.
        /// </summary>
        public int InserirListaGrupoOperador(List<BrimeNo.GerenciadorRep.Bi.Entidade.GrupoOperador> listGrupoOperador)

        {
            int retorno = 0;
            int grupoOperadorId = 0;
            string SQL1 = "INSERT INTO GrupoOperador (grupoOperadorId, nome, descricao) VALUES (@grupoOperadorId, @nome, @descricao)";
            foreach (BrimeNo.GerenciadorRep.Bi.Entidade.GrupoOperador bi in listGrupoOperador)
            {
                grupoOperadorId++;
                this.IniciarTransacao();
                try
                {
                    string SQLP1 = ConexaoDao.getInstance().Provedor.DesabilitarAutonumeracao("GrupoOperador");
                    using (System.Data.Common.DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(SQLP1))
                    {
                        retorno = this.ExecuteNonQuery(cmd);
                    }
                    using (System.Data.Common.DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(SQL1))
                    {
                        cmd.Parameters.Add(this.ValidaInteiro("@grupoOperadorId", bi.GrupoOperadorId));
                        // nome is sent with a size of 50 and descricao with a size of 255.
                        cmd.Parameters.Add(this.ValidaString("@nome", bi.Nome, 50));
                        cmd.Parameters.Add(this.ValidaString("@descricao", bi.Descricao, 255));
                        retorno = this.ExecuteNonQuery(cmd);
                    }
                    string SQLP2 = ConexaoDao.getInstance().Provedor.HabilitarAutonumeracao("GrupoOperador");
                    using (System.Data.Common.DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(SQLP2))
                    {

                        retorno = this.ExecuteNonQuery(cmd);
                    }

                }
                catch (OleDbException ex)
                {
                    this.TratarOleExcepTion(ex);
                }
                catch (Exception ex)
                {
                    this.TratarExceptionBase(ex);
                }
                // The commit comes after the catch blocks, so it runs for each group even when one
                // of the three commands raised a handled exception.
                this.ComitarTransacao();
            }

            // Each ExecuteNonQuery overwrites retorno. The value returned is therefore the count
            // from the last command run, the enable step of the last group, and not a total of
            // inserted rows.
            return retorno;

        }

    }
}
