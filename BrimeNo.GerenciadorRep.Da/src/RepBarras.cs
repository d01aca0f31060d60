/*
 * Reads and updates the company code kept in the ConfiguracaoBarras table, using the shared
 * connection's provider to build commands. Both methods build SQL only for CommandType.Text and
 * run it inside a using block so the command is disposed. They send OleDbException and other
 * exceptions to separate handlers inherited from RepBase. Each returns its result variable, which
 * stays 0 if the command throws and the handler returns instead of rethrowing.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using BrimeNo.GerenciadorRep.Da.Conexao;
using BrimeNo.GerenciadorRep.Bi.Entidade;


namespace BrimeNo.GerenciadorRep.Da
{
    public class RepBarras : RepBase
    {
        #region Métodos
        #region PesquisarCodigoEmpresa
        public Int32 PesquisarCodigoEmpresa(CommandType cmdType)
        {
            Int32 ok = 0;
            String strSql = String.Empty;

            switch (cmdType)
            {
                case CommandType.Text:
                    // The inner joins only return codes for configurations linked to a Rep through
                    // RepConfiguracaoBarras. RetornarPrimeiroCampo, inherited from RepBase, turns
                    // the query result into the Int32 returned.
                    strSql = "SELECT codigoEmpresa FROM (ConfiguracaoBarras INNER JOIN RepConfiguracaoBarras ON ConfiguracaoBarras.ConfiguracaoBarrasId = RepConfiguracaoBarras.ConfiguracaoBarrasId) INNER JOIN Rep ON RepConfiguracaoBarras.repId = Rep.repId";
                    break;
                case CommandType.StoredProcedure:
                    break;
            }

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    ok = RetornarPrimeiroCampo(cmd);
                }
            }
            catch (OleDbException eSql)
            {
                TratarOleExcepTion(eSql);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            return ok;
        }
        #endregion

        #region AtualizarCodigoEmpresa
        public Int32 AtualizarCodigoEmpresa(BrimeNo.GerenciadorRep.Bi.Entidade.RepBarras RepBarrasEnt, CommandType cmdType)
        {
            String strSql = String.Empty;
            Int32 ok = 0;

            switch (cmdType)
            {
                case CommandType.Text:
                    // With no WHERE clause, this sets the same code on every ConfiguracaoBarras
                    // row, not just the rows linked to a Rep.
                    strSql = "UPDATE ConfiguracaoBarras SET codigoEmpresa = @codigoEmpresa";
                    break;
                case CommandType.StoredProcedure:
                    break;
            }

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    // The parameter value comes from the entity's CodEmpresa and is built by
                    // ValidaObjeto from RepBase.
                    cmd.Parameters.Add(ValidaObjeto("@codigoEmpresa", RepBarrasEnt.CodEmpresa));

                    ok = ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException ODBex)
            {
                TratarOleExcepTion(ODBex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            return ok;
        }
        #endregion
        #endregion
    }
}
