/*
 * Data access for clock punch records in the BilheteRep table: inserting punches, listing
 * unprocessed ones, building filtered export listings and marking records as processed. Each
 * method builds SQL text, gets a command from the shared ConexaoDao provider, binds parameters and
 * runs it through helpers inherited from AcessoBanco. Record state lives in the processado column.
 * PesquisarBilhetesRep reads rows where it is 0, AtualizarBilhetesRepProcessados sets every row to
 * 1, and AtualizarBilhetesRepProcessadosAposExportacao sets the rows matching an export filter to
 * -1. The export update repeats the export query's card, date and clock conditions, so both should
 * get the same entity. On error, a localized message is attached and the "Politica Da" exception
 * policy decides whether to rethrow; if it does not, the method returns its default value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.OracleClient;
using System.Text;
using BrimeNo.GerenciadorRep.Da.Conexao;
using BrimeNo.GerenciadorRep.Bi.Entidade;
using BrimeNo.GerenciadorRep.Da.Properties;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

namespace BrimeNo.GerenciadorRep.Da
{
    /// <summary>
    /// Uses ExecuteNonQuery, ExecuteDataReader, RetornarPrimeiroCampo and the
    /// ValidaObjeto/ValidaData parameter builders from AcessoBanco, and keeps no fields of its own.
    /// </summary>
    public class Bilhete : AcessoBanco
    {
		public Bilhete()
		{
		}

        /// <summary>
        /// Inserts one punch and returns the row count from ExecuteNonQuery, or 0 when an error is
        /// handled without a rethrow. Hora is bound through ValidaData and the other six fields
        /// through ValidaObjeto, added in the order of the placeholders in the VALUES list.
        /// </summary>
        public int InserirBilheteRep(Bi.Entidade.Bilhete bilhete, CommandType cmdType)
        {
            int retorno = 0;
            string strComando = "";
            strComando = "INSERT INTO BilheteRep ( Nsr, repId, data, hora, pis, processado, carimbo) VALUES" +
                "(@Nsr, @repId, @data, @hora, @pis, @processado,@carimbo)";
            try
            {

                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(strComando))
                {
                    cmd.Parameters.Add(ValidaObjeto("@Nsr", bilhete.Nsr));
                    cmd.Parameters.Add(ValidaObjeto("@repId", bilhete.RepId));
                    cmd.Parameters.Add(ValidaObjeto("@data", bilhete.Data));
                    cmd.Parameters.Add(ValidaData("@hora", bilhete.Hora));
                    cmd.Parameters.Add(ValidaObjeto("@pis", bilhete.Pis));
                    cmd.Parameters.Add(ValidaObjeto("@processado", bilhete.Processado));
                    cmd.Parameters.Add(ValidaObjeto("@carimbo", bilhete.Carimbo));
                    retorno = this.ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException ex)
            {
                // OleDbExceptions with this error code are dropped without calling the policy, so
                // the method returns 0. Any other code is tagged and handed to the policy.
                if (ex.ErrorCode != -2147467259)
                {
                    string mensagemDefault = Resources.errACONTECEU_ERRO_DB;
                    ex.Data.Add("mensagem", mensagemDefault);
                    // HandleException returns true when the configured policy asks for a rethrow,
                    // and the bare throw keeps the original stack trace.
                    if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                        throw;
                }

            }
            catch (Exception ex)
            {
                string mensagemDefault = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagemDefault);
                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                    throw;
            }
            return retorno;
        }

        /// <summary>
        /// Sets processado to 1 on every BilheteRep row, since there is no WHERE clause, and
        /// returns the count affected. Rows already set to -1 by the export update are overwritten
        /// as well.
        /// </summary>
        public int AtualizarBilhetesRepProcessados(CommandType cmdType)
        {
            int retorno = 0;
            string strComando = "";
            strComando = "UPDATE BilheteRep SET processado = 1 ";
            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(strComando))
                {
                    retorno = this.ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException ex)
            {
                string mensagemDefault = Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", mensagemDefault);
                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                    throw;

            }
            catch (Exception ex)
            {
                string mensagemDefault = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagemDefault);
                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                    throw;
            }
            return retorno;
        }

        private enum possibilidadeFiltro
        {
            nenhumFiltro,
            todosFiltros,
            soFiltroCartao,
            soFiltroData,
            filtroCartaoData
        }

        /// <summary>
        /// Keeps only digits, commas, parentheses and spaces from a clock id list, because the
        /// result is placed directly in SQL text after IN. For example, "(3, 7; x)" becomes "(3, 7
        /// )", and null stays null.
        /// </summary>
        private static string FiltrarListaIds(string ids)
        {
            if (ids == null)
                return null;
            StringBuilder sb = new StringBuilder();
            foreach (char c in ids)
            {
                if (char.IsDigit(c) || c == ',' || c == '(' || c == ')' || c == ' ')
                    sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Lists every record still at processado = 0, ordered by hora. The left join keeps punches
        /// whose pis matches no employee; for those, numero is DBNull and Cartao becomes 0.
        /// Matricula is always empty here.
        /// </summary>
        public List<Bi.Entidade.Bilhete> PesquisarBilhetesRep()
        {
            DbDataReader dtr = null;
            List<Bi.Entidade.Bilhete> retorno = new List<Bi.Entidade.Bilhete>();
            string strComando = @"SELECT Empregado.numero, BilheteRep.data, BilheteRep.hora,BilheteRep.carimbo, BilheteRep.pis,BilheteRep.Nsr FROM BilheteRep left JOIN Empregado ON BilheteRep.pis = Empregado.Pis WHERE (((BilheteRep.processado)=0)) order by BilheteRep.hora";
            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(strComando))
                {
                    dtr = this.ExecuteDataReader(cmd);
                    while (dtr.Read())
                    {
                        Bi.Entidade.Bilhete ent = new Bi.Entidade.Bilhete();
                        ent.Cartao = dtr[0] is DBNull ? 0 : Convert.ToUInt64(dtr.GetDecimal(0));
                        ent.Data = dtr.GetDateTime(1);
                        ent.Hora = dtr.GetDateTime(2);
                        ent.Matricula = "";
                        // Carimbo and Nsr are parsed from their string form, so any numeric column
                        // type works. A non-numeric or out-of-range value throws and falls to the
                        // generic catch.
                        ent.Carimbo = long.Parse(dtr.GetValue(3).ToString());
                        ent.Pis = dtr.GetString(4);
                        ent.Nsr = uint.Parse(dtr.GetValue(5).ToString());
                        retorno.Add(ent);
                    }
                }
            }
            catch (OleDbException ex)
            {
                string mensagemDefault = Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", mensagemDefault);
                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                    throw;

            }
            catch (Exception ex)
            {
                string mensagemDefault = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagemDefault);
                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                    throw;
            }
            finally
            {
                // Closing in finally releases the reader even when a row fails to convert. If the
                // policy swallows the error, the rows read so far are still returned.
                if (dtr != null)
                    dtr.Close();
            }
            return retorno;
        }

        public List<Bi.Entidade.Bilhete> PesquisarBilhetesRepParaExportacao(Bi.Entidade.Bilhete bilheteEnt)
        {
            string strComando = "";
            string strFiltro = "";
            possibilidadeFiltro filtros;
            int repId = 0;
            string repIds = "";
            filtros = possibilidadeFiltro.nenhumFiltro;
            // Example: with TemFiltroCartao true and TemIntervaloData false, the soFiltroCartao
            // branch runs. Only " and Empregado.numero=@cartao" is appended, and only @cartao is
            // bound later.
            if ((!bilheteEnt.TemFiltroCartao &&
                !bilheteEnt.TemIntervaloData))
                filtros = possibilidadeFiltro.nenhumFiltro;
            else if ((bilheteEnt.TemFiltroCartao &&
                bilheteEnt.TemIntervaloData))
            {
                filtros = possibilidadeFiltro.todosFiltros;
                strFiltro = " and Empregado.numero=@cartao and data BETWEEN @dataDe and @dataAte";
            }
            else if ((!bilheteEnt.TemFiltroCartao &&
                bilheteEnt.TemIntervaloData))
            {
                filtros = possibilidadeFiltro.soFiltroData; strFiltro = " and data BETWEEN @dataDe and @dataAte";
            }
            else if ((bilheteEnt.TemFiltroCartao &&
              !bilheteEnt.TemIntervaloData))
            {
                filtros = possibilidadeFiltro.soFiltroCartao; strFiltro = " and Empregado.numero=@cartao";
            }
            else if ((bilheteEnt.TemFiltroCartao &&
                bilheteEnt.TemIntervaloData))
            {

                filtros = possibilidadeFiltro.filtroCartaoData; strFiltro = " and Empregado.numero=@cartao and data BETWEEN @dataDe and @dataAte";
            }

            bool blnMultirep = bilheteEnt.MultiRep;
            repId = bilheteEnt.RepId;
            bool blnTodosReps = bilheteEnt.TodosRepPorEmpregador;
            if (blnTodosReps)
            {
                // The id list is filtered only when all of the employer's clocks are requested,
                // because only then is it spliced into the IN clause below.
                repIds = FiltrarListaIds(bilheteEnt.RepIds);
            }


            DbDataReader dtr = null;
            List<Bi.Entidade.Bilhete> retorno = new List<Bi.Entidade.Bilhete>();

            if (!blnMultirep)
            {
                strComando = @"SELECT Empregado.numero, BilheteRep.data, BilheteRep.hora,BilheteRep.carimbo, BilheteRep.pis,BilheteRep.Nsr FROM BilheteRep left JOIN Empregado ON BilheteRep.pis = Empregado.Pis WHERE ((1=1))"
                + strFiltro + " order by BilheteRep.hora";
            }
            else if (blnTodosReps)
            {
                // The inner join with Rep drops punches whose repId has no Rep row. It also
                // supplies descricao, which is read as column 6.
                strComando = @"SELECT Empregado.numero, BilheteRep.data, BilheteRep.hora, BilheteRep.carimbo, BilheteRep.pis, BilheteRep.Nsr, Rep.descricao FROM (BilheteRep LEFT JOIN Empregado ON BilheteRep.pis = Empregado.Pis) INNER JOIN Rep ON BilheteRep.repId = Rep.repId WHERE ((BilheteRep.repId IN " + repIds + "))"
                + strFiltro + " order by BilheteRep.hora";
            }
            else
            {
                // For a single clock, the integer RepId is appended to the SQL as text.
                strComando = @"SELECT Empregado.numero, BilheteRep.data, BilheteRep.hora, BilheteRep.carimbo, BilheteRep.pis, BilheteRep.Nsr, Rep.descricao FROM (BilheteRep LEFT JOIN Empregado ON BilheteRep.pis = Empregado.Pis) INNER JOIN Rep ON BilheteRep.repId = Rep.repId WHERE ((BilheteRep.repId=" + repId + "))"
                + strFiltro + " order by BilheteRep.hora";
            }
            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(strComando))
                {
                    // Parameters are added in the order their placeholders appear in strFiltro
                    // (cartao, dataDe, dataAte), which matters for providers that bind by
                    // position. BETWEEN includes both ends of the date range.
                    switch (filtros)
                    {
                        case possibilidadeFiltro.todosFiltros:
                        case possibilidadeFiltro.filtroCartaoData:
                            cmd.Parameters.Add(ValidaObjeto("@cartao", bilheteEnt.Cartao));
                            cmd.Parameters.Add(ValidaObjeto("@dataDe", bilheteEnt.DataDe));
                            cmd.Parameters.Add(ValidaObjeto("@dataAte", bilheteEnt.DataAte));
                            break;
                        case possibilidadeFiltro.soFiltroData:
                            cmd.Parameters.Add(ValidaObjeto("@dataDe", bilheteEnt.DataDe));
                            cmd.Parameters.Add(ValidaObjeto("@dataAte", bilheteEnt.DataAte));
                            break;
                        case possibilidadeFiltro.soFiltroCartao:
                            cmd.Parameters.Add(ValidaObjeto("@cartao", bilheteEnt.Cartao));
                            break;
                        case possibilidadeFiltro.nenhumFiltro:
                            break;

                        default:
                            break;
                    }

                    dtr = this.ExecuteDataReader(cmd);
                    while (dtr.Read())
                    {
                        Bi.Entidade.Bilhete ent = new Bi.Entidade.Bilhete();
                        ent.Cartao = dtr[0] is DBNull ? 0 : Convert.ToUInt64(dtr.GetDecimal(0));
                        ent.Data = dtr.GetDateTime(1);
                        ent.Hora = dtr.GetDateTime(2);
                        ent.Matricula = "";
                        ent.Carimbo = long.Parse(dtr.GetValue(3).ToString());
                        ent.Pis = dtr.GetString(4);
                        ent.Nsr = uint.Parse(dtr.GetValue(5).ToString());
                        // Column 6 exists only in the multi-clock queries, so the description is
                        // read only when MultiRep is set.
                        if (!blnMultirep)
                        {
                            ent.DescricaoRep = "";
                        }
                        else
                        {
                            ent.DescricaoRep = dtr.GetString(6);
                        }

                        // Every exported record gets terminal number "1".
                        ent.NumTerminal = 1.ToString();
                        retorno.Add(ent);
                    }
                }
            }
            catch (OleDbException ex)
            {
                string mensagemDefault = Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", mensagemDefault);
                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                    throw;

            }
            catch (Exception ex)
            {
                string mensagemDefault = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagemDefault);
                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                    throw;
            }
            finally
            {
                if (dtr != null)
                    dtr.Close();
            }
            return retorno;
        }

        /// <summary>
        /// Sets processado to -1 on every record that matches the card and date filters, so those
        /// records no longer match the processado = 0 listing. In multi-clock mode only the clocks
        /// selected for the export are affected.
        /// </summary>
        public int AtualizarBilhetesRepProcessadosAposExportacao(Bi.Entidade.Bilhete bilheteEnt)
        {
            int retorno = 0;
            string strComando = "";
            string strFiltro = "";
            possibilidadeFiltro filtros;
            string strFiltroEmpreg = "";
            filtros = possibilidadeFiltro.nenhumFiltro;
            if ((!bilheteEnt.TemFiltroCartao &&
                !bilheteEnt.TemIntervaloData))
                filtros = possibilidadeFiltro.nenhumFiltro;
            else if ((bilheteEnt.TemFiltroCartao &&
                bilheteEnt.TemIntervaloData))
            {
                filtros = possibilidadeFiltro.todosFiltros;
                strFiltro = " and Empregado.numero=@cartao and data BETWEEN @dataDe and @dataAte";
            }
            else if ((!bilheteEnt.TemFiltroCartao &&
                bilheteEnt.TemIntervaloData))
            {
                filtros = possibilidadeFiltro.soFiltroData; strFiltro = " and data BETWEEN @dataDe and @dataAte";
            }
            else if ((bilheteEnt.TemFiltroCartao &&
              !bilheteEnt.TemIntervaloData))
            {
                filtros = possibilidadeFiltro.soFiltroCartao; strFiltro = " and Empregado.numero=@cartao";
            }
            else if ((bilheteEnt.TemFiltroCartao &&
                bilheteEnt.TemIntervaloData))
            {

                filtros = possibilidadeFiltro.filtroCartaoData; strFiltro = " and Empregado.numero=@cartao and data BETWEEN @dataDe and @dataAte";
            }

            // Unlike the export query's left join, the inner join limits the update to records
            // whose pis matches an employee. The card and date conditions are the same strings the
            // export query uses.
            strFiltroEmpreg = @"Update BilheteRep INNER JOIN Empregado ON BilheteRep.pis = Empregado.Pis  set processado=-1 where 1=1 " + strFiltro;
            // Clock conditions mirror the export query: none without MultiRep, the filtered id
            // list when all of the employer's clocks are chosen, and otherwise the single RepId.
            if (bilheteEnt.MultiRep)
            {
                if (bilheteEnt.TodosRepPorEmpregador)
                    strFiltroEmpreg += " and BilheteRep.repId IN " + FiltrarListaIds(bilheteEnt.RepIds);
                else
                    strFiltroEmpreg += " and BilheteRep.repId=" + bilheteEnt.RepId;
            }

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(strFiltroEmpreg))
                {
                    // Binding order follows the placeholders in strFiltro, as in the export query.
                    switch (filtros)
                    {
                        case possibilidadeFiltro.todosFiltros:
                        case possibilidadeFiltro.filtroCartaoData:
                            cmd.Parameters.Add(ValidaObjeto("@cartao", bilheteEnt.Cartao));
                            cmd.Parameters.Add(ValidaData("@dataDe", bilheteEnt.DataDe));
                            cmd.Parameters.Add(ValidaData("@dataAte", bilheteEnt.DataAte));
                            break;
                        case possibilidadeFiltro.soFiltroData:
                            cmd.Parameters.Add(ValidaData("@dataDe", bilheteEnt.DataDe));
                            cmd.Parameters.Add(ValidaData("@dataAte", bilheteEnt.DataAte));
                            break;
                        case possibilidadeFiltro.soFiltroCartao:
                            cmd.Parameters.Add(ValidaObjeto("@cartao", bilheteEnt.Cartao));
                            break;
                        case possibilidadeFiltro.nenhumFiltro:
                            break;

                        default:
                            break;
                    }

                    // Returns the number of records marked, or 0 if an error is handled without a
                    // rethrow.
                    retorno = this.ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException ex)
            {
                string mensagemDefault = Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", mensagemDefault);
                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                    throw;

            }
            catch (Exception ex)
            {
                string mensagemDefault = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagemDefault);
                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                    throw;
            }
            return retorno;
        }

        /// <summary>
        /// Returns the highest Nsr stored for one clock, read through RetornarPrimeiroCampo and
        /// parsed from its string form. If the query or the parse fails and the policy does not
        /// rethrow, 0 is returned.
        /// </summary>
        public uint PesquisarUltimoNsrBilheteDeUmRep(int repId)
        {
            uint retorno = 0;
            object campoRetornado = null;
            string strComando = "SELECT Max(Nsr) FROM BilheteRep where repid = @repid";
            try
            {
                using (System.Data.Common.DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(strComando))
                {
                    cmd.Parameters.Add(ValidaObjeto("@repid", repId));
                    campoRetornado = RetornarPrimeiroCampo(cmd);
                    retorno = uint.Parse(campoRetornado.ToString());
                }
            }
            catch (System.Data.OleDb.OleDbException ex)
            {
                string mensagemDefault = Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", mensagemDefault);
                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                    throw;
            }
            catch (System.Exception ex)
            {
                string mensagemDefault = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagemDefault);
                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                    throw;
            }
            return retorno;
        }
    }
}
