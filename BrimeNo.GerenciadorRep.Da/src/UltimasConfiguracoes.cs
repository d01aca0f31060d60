/*
 * Loads and saves the last-used settings kept in the UltimasConfiguracoes table: index values, two
 * printer models, a test type, and two short text values. The constructor reads the TipoConexao
 * app setting and parses it as an integer. The read method maps one row onto a
 * Bi.Entidade.UltimasConfiguracoes entity, and the write method copies such an entity back into
 * the table with a single UPDATE. Both methods get their command from ConexaoDao.getInstance() and
 * pass exceptions to the inherited handlers.
 */
using System;
using System.Text;

using System.Data;
using System.Data.OleDb;
using BrimeNo.GerenciadorRep.Da;
using BrimeNo.GerenciadorRep.Bi.Entidade;
using System.Data.Common;
using BrimeNo.GerenciadorRep.Da.Conexao;
using Framework.Core;
using System.Configuration;

namespace BrimeNo.GerenciadorRep.Da
{
    public class UltimasConfiguracoes : AcessoBanco
    {
        private TipoConexao _tipoConexao;

        public UltimasConfiguracoes()
        {
            string nome = ConfigurationManager.AppSettings["nomeTipoConexao"];
            // int.Parse throws if the TipoConexao setting is missing or not numeric, so
            // construction fails in that case.
            _tipoConexao = (TipoConexao)int.Parse(ConfigurationManager.AppSettings["TipoConexao"]);
        }
        public Bi.Entidade.UltimasConfiguracoes RecuperarUltimasConfiguracoes()
        {
            string sqlSelect = "";
            DbDataReader dr = null;

            // The entity is created before the query runs, so the method returns a non-null object
            // with defaults (0 and empty strings) when the table has no row.
            Bi.Entidade.UltimasConfiguracoes _ultimasConfigs = new Bi.Entidade.UltimasConfiguracoes();

            // The column order in this SELECT fixes the reader indexes 0 to 7 used below, so
            // changing one means changing the other.
            sqlSelect = " SELECT IndexCelula, IndexModelo, ModeloPrinter1, ModeloPrinter2,TipoTeste,MacLibera1,SerialLibera1,IndexTipoRep FROM  UltimasConfiguracoes";

            try
            {
                using (DbCommand _dbCommand = ConexaoDao.getInstance().Provedor.Comando(sqlSelect))
                {
                    dr = ExecuteDataReader(_dbCommand);

                    if (dr.Read())
                    {
                        _ultimasConfigs.IndexCelula = (dr[0] is DBNull ? 0 : dr.GetInt32(0));
                        _ultimasConfigs.IndexModelo = (dr[1] is DBNull ? 0 : dr.GetInt32(1));
                        // The ModeloPrinter1 and ModeloPrinter2 columns map to the entity's
                        // TipoPrinter1 and TipoPrinter2 properties, and the write method keeps the
                        // same mapping.
                        _ultimasConfigs.TipoPrinter1 = (dr[2] is DBNull ? 0 : dr.GetInt32(2));
                        _ultimasConfigs.TipoPrinter2 = (dr[3] is DBNull ? 0 : dr.GetInt32(3));
                        _ultimasConfigs.TipoTeste = (dr[4] is DBNull ? 0 : dr.GetInt32(4));
                        _ultimasConfigs.MacAddressLibera1 = (dr[5] is DBNull ? "" : dr.GetString(5));
                        _ultimasConfigs.SerialLibera1 = (dr[6] is DBNull ? "" : dr.GetString(6));
                        _ultimasConfigs.IndexTipoRep = (dr[7] is DBNull ? 0 : dr.GetInt32(7));
                    }
                }
            }
            catch (OleDbException Ex)
            {
                TratarOleExcepTion(Ex);
            }
            catch (Exception Ex)
            {
                TratarExceptionBase(Ex);
            }
            finally
            {
                if (null != dr) dr.Close();
            }
            return _ultimasConfigs;
        }

        public object GravarUltimasConfiguracoes(Bi.Entidade.UltimasConfiguracoes ultimasConfigs)
        {
            DbDataReader dr = null;
            int retorno = 0;
            // There is no WHERE clause, so every row of the table receives the same values, and
            // nothing changes if the table is empty.
            string txReader = "UPDATE UltimasConfiguracoes set IndexCelula  = @IndexCelula,"+
                            "  IndexModelo = @IndexModelo, ModeloPrinter1 = @ModeloPrinter1," +
                            " ModeloPrinter2 = @ModeloPrinter2, TipoTeste = @TipoTeste, MacLibera1 = @MacLibera1, SerialLibera1 = @SerialLibera1,"+
                            " IndexTipoRep = @IndexTipoRep"; 
            try
            {
                using (DbCommand _dbCommand = ConexaoDao.getInstance().Provedor.Comando(txReader))
                {
                    _dbCommand.Parameters.Add(ValidaInteiro("@IndexCelula", ultimasConfigs.IndexCelula));
                    _dbCommand.Parameters.Add(ValidaInteiro("@IndexModelo", ultimasConfigs.IndexModelo));
                    _dbCommand.Parameters.Add(ValidaInteiro("@ModeloPrinter1", ultimasConfigs.TipoPrinter1));
                    _dbCommand.Parameters.Add(ValidaInteiro("@ModeloPrinter2", ultimasConfigs.TipoPrinter2));
                    _dbCommand.Parameters.Add(ValidaInteiro("@TipoTeste", ultimasConfigs.TipoTeste));
                    // MacLibera1 and SerialLibera1 are passed with the Texto10 size, while
                    // RepComunicacao uses Texto255 for its text column.
                    _dbCommand.Parameters.Add(ValidaString("@MacLibera1", ultimasConfigs.MacAddressLibera1, Tamanhos.Texto10));
                    _dbCommand.Parameters.Add(ValidaString("@SerialLibera1", ultimasConfigs.SerialLibera1, Tamanhos.Texto10));
                    _dbCommand.Parameters.Add(ValidaInteiro("@IndexTipoRep", ultimasConfigs.IndexTipoRep));
                    retorno = this.ExecuteNonQuery(_dbCommand);
                }
            }
            catch (OleDbException Ex)
            {
                TratarOleExcepTion(Ex);
            }
            catch (Exception Ex)
            {
                TratarExceptionBase(Ex);
            }
            finally
            {
                if (null != dr) dr.Close();
            }
            // The integer from ExecuteNonQuery is returned boxed as object, so callers must cast
            // it back to int.
            return retorno;
        }
    }
}
