/*
 * Reads and writes rows of the BilheteRep table. Each method gets a command from
 * ConexaoDao.getInstance().Provedor and runs it through the execute helpers inherited from
 * AcessoBanco. One method inserts a row, one lists rows with processado=0, and one sets
 * processado=1 on every row. The export pair builds the same card, date and repId filters twice:
 * first to read rows joined to Empregado and Rep, then to set processado=-1. Every method shares
 * one error path. The exception gets a resource message under the "mensagem" data key and goes to
 * the "Politica Da" policy; if that policy does not rethrow, the method returns its initial value,
 * or the rows read so far.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using BrimeNo.GerenciadorRep.Bi.Entidade;
using BrimeNo.GerenciadorRep.Da.Conexao;
using BrimeNo.GerenciadorRep.Da.Properties;
using System.Data.Common;

#endregion

namespace BrimeNo.GerenciadorRep.Da
{
    /// <summary>
    /// Shares its name with the entity Bi.Entidade.Bilhete, so the entity type is written fully
    /// qualified everywhere in this class.
    /// </summary>
    public class Bilhete : AcessoBanco
    {
        /// <summary>
        ///   construtor 
        /// </summary>
        public Bilhete()
        {
            //no construtor
        }

        /// <summary>
        ///   Insere os dados do bilhete no rep
        /// </summary>
        public int InserirBilheteRep(Bi.Entidade.Bilhete bilhete, CommandType cmdType)
        {
            var rowsAffected = 0;
            var CommandText = "";

            // The values are added in the order their placeholders appear in this text. OleDb,
            // whose exceptions are caught below, binds parameters by position, so reordering
            // either the SQL or the Add calls puts values in the wrong columns.
            CommandText =
                "INSERT INTO BilheteRep ( Nsr, repId, data, hora, pis, processado, carimbo) VALUES(@Nsr, @repId, @data, @hora, @pis, @processado,@carimbo)";
            try
            {
                using (var cmd = ConexaoDao.getInstance().Provedor.Comando(CommandText))
                {
                    cmd.Parameters.Add(ValidaObjeto("@Nsr", bilhete.Nsr));
                    cmd.Parameters.Add(ValidaObjeto("@repId", bilhete.RepId));
                    cmd.Parameters.Add(ValidaObjeto("@data", bilhete.Data));
                    // Hora goes through ValidaData, while every other value here goes through
                    // ValidaObjeto.
                    cmd.Parameters.Add(ValidaData("@hora", bilhete.Hora));
                    cmd.Parameters.Add(ValidaObjeto("@pis", bilhete.Pis));
                    cmd.Parameters.Add(ValidaObjeto("@processado", bilhete.Processado));
                    cmd.Parameters.Add(ValidaObjeto("@carimbo", bilhete.Carimbo));
                    rowsAffected = ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException oles)
            {
                // An OleDbException with this ErrorCode skips the policy entirely and is swallowed
                // silently, so the caller just gets 0 rows affected.
                if (oles.ErrorCode != -2147467259)
                {
                    var mensagem = Resources.errACONTECEU_ERRO_DB;
                    oles.Data.Add("mensagem", mensagem);
                    // HandleException applies the Enterprise Library "Politica Da" policy and
                    // returns whether the caller should rethrow; a bare throw keeps the original
                    // stack trace.
                    var reThrow = ExceptionPolicy.HandleException(oles, "Politica Da");
                    if (reThrow)
                        throw;
                }
            }
            catch (Exception e)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                e.Data.Add("mensagem", mensagem);
                var reThrow = ExceptionPolicy.HandleException(e, "Politica Da");
                if (reThrow)
                    throw;
            }
            // Stays 0 whenever an exception was handled without being rethrown.
            return rowsAffected;
        }

        /// <summary>
        ///   Atualiza os bilhetes processados dos reps
        /// </summary>
        public int AtualizarBilhetesRepProcessados(CommandType cmdType)
        {
            var rowsAffected = 0;
            var CommandText = "";

            // Has no WHERE clause, so every row is set to 1, including rows that earlier exports
            // marked -1; cmdType is not consulted.
            CommandText = "UPDATE BilheteRep SET processado = 1 ";
            try
            {
                using (var cmd = ConexaoDao.getInstance().Provedor.Comando(CommandText))
                {
                    rowsAffected = ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException oles)
            {
                var mensagem = Resources.errACONTECEU_ERRO_DB;
                oles.Data.Add("mensagem", mensagem);
                var reThrow = ExceptionPolicy.HandleException(oles, "Politica Da");
                if (reThrow)
                    throw;
            }
            catch (Exception e)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                e.Data.Add("mensagem", mensagem);
                var reThrow = ExceptionPolicy.HandleException(e, "Politica Da");
                if (reThrow)
                    throw;
            }
            return rowsAffected;
        }

        /// <summary>
        ///   Pesquisa os bilhetes do rep
        /// </summary>
        public List<Bi.Entidade.Bilhete> PesquisarBilhetesRep()
        {
            DbDataReader Reader = null;
            var bilhetes = new List<Bi.Entidade.Bilhete>();
            // Only rows with processado=0 are read. The LEFT JOIN keeps rows whose pis has no
            // Empregado, and for those Empregado.numero comes back NULL.
            string CommandText =
                "SELECT Empregado.numero, BilheteRep.data, BilheteRep.hora,BilheteRep.carimbo, BilheteRep.pis,BilheteRep.Nsr FROM BilheteRep left JOIN Empregado ON BilheteRep.pis = Empregado.Pis WHERE (((BilheteRep.processado)=0)) order by BilheteRep.hora";
            try
            {
                using (var cmd = ConexaoDao.getInstance().Provedor.Comando(CommandText))
                {
                    Reader = ExecuteDataReader(cmd);
                    while (Reader.Read())
                    {
                        var bilhete = new Bi.Entidade.Bilhete();
                        // A NULL employee number becomes card 0. Otherwise the decimal is
                        // converted with Convert.ToUInt64, which rounds fractions and throws
                        // OverflowException for negative values.
                        bilhete.Cartao = Reader[0] is DBNull ? 0 : Convert.ToUInt64(Reader.GetDecimal(0));
                        bilhete.Data = Reader.GetDateTime(1);
                        bilhete.Hora = Reader.GetDateTime(2);
                        bilhete.Matricula = "";
                        // Carimbo and Nsr are parsed from the value's text, so any numeric column
                        // type works; for example 123 becomes "123" and then 123. A NULL gives an
                        // empty string, the parse throws FormatException, and the general catch
                        // handles it.
                        bilhete.Carimbo = long.Parse(Reader.GetValue(3).ToString());
                        bilhete.Pis = Reader.GetString(4);
                        bilhete.Nsr = uint.Parse(Reader.GetValue(5).ToString());


                        //adicionar na lista
                        bilhetes.Add(bilhete);
                    }
                }
            }
            catch (OleDbException oles)
            {
                var mensagem = Resources.errACONTECEU_ERRO_DB;
                oles.Data.Add("mensagem", mensagem);
                var reThrow = ExceptionPolicy.HandleException(oles, "Politica Da");
                if (reThrow)
                    throw;
            }
            catch (Exception e)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                e.Data.Add("mensagem", mensagem);
                var reThrow = ExceptionPolicy.HandleException(e, "Politica Da");
                if (reThrow)
                    throw;
            }
            finally
            {
                // Runs even when the policy swallowed an error, so the reader is closed and the
                // list returned holds only the rows read before the failure.
                if (Reader != null)
                    Reader.Close();
            }

            return bilhetes;
        }

        /// <summary>
        ///   Pesquisa os bilhetes do REP para Exportacao
        /// </summary>
        public List<Bi.Entidade.Bilhete> PesquisarBilhetesRepParaExportacao(Bi.Entidade.Bilhete bilheteEnt)
        {
            var CommandoText = "";
            var AndWhere = "";
            var possibilidades = possibilidadeFiltro.nenhumFiltro;
            var repId = 0;
            var repIds = "";
            var repIdsValores = new List<string>();

            possibilidades = possibilidadeFiltro.nenhumFiltro;

            // The two flags choose the extra condition and which parameters get bound later. With
            // TemFiltroCartao=false and TemIntervaloData=true, for example, the result is
            // soFiltroData and " and data BETWEEN @dataDe and @dataAte".
            if (bilheteEnt.TemFiltroCartao == false && bilheteEnt.TemIntervaloData == false)
            {
                possibilidades = possibilidadeFiltro.nenhumFiltro;
            }
            else
            {
                if (bilheteEnt.TemFiltroCartao == true && bilheteEnt.TemIntervaloData == true)
                {
                    possibilidades = possibilidadeFiltro.todosFiltros;
                    // BETWEEN includes both @dataDe and @dataAte.
                    AndWhere = " and Empregado.numero=@cartao and data BETWEEN @dataDe and @dataAte";
                }
                else if (bilheteEnt.TemFiltroCartao == false && bilheteEnt.TemIntervaloData == true)
                {
                    possibilidades = possibilidadeFiltro.soFiltroData;
                    AndWhere = " and data BETWEEN @dataDe and @dataAte";
                }
                else if (bilheteEnt.TemFiltroCartao == true && bilheteEnt.TemIntervaloData == false)
                {
                    possibilidades = possibilidadeFiltro.soFiltroCartao;
                    AndWhere = " and Empregado.numero=@cartao";
                }
                else if (bilheteEnt.TemFiltroCartao == true && bilheteEnt.TemIntervaloData == true)
                {
                    possibilidades = possibilidadeFiltro.filtroCartaoData;
                    AndWhere = " and Empregado.numero=@cartao and data BETWEEN @dataDe and @dataAte";
                }
                
            }
            // Without MultiRep the query neither joins Rep nor restricts by repId, so rows of
            // every repId come back.
            var temMultiRep = bilheteEnt.MultiRep;

            repId = bilheteEnt.RepId;
            var temTodosRepPorEmpregador = bilheteEnt.TodosRepPorEmpregador;
            // Each id from RepIds gets its own placeholder. For example, "(3,'7',9)" gives the
            // values 3, 7 and 9 and the text "(@repId0, @repId1, @repId2)", which are bound one by
            // one below.
            if(temTodosRepPorEmpregador == true)
            {
                repIdsValores = SepararRepIds(bilheteEnt.RepIds);
                var marcadores = new List<string>();
                for (var i = 0; i < repIdsValores.Count; i++)
                {
                    marcadores.Add("@repId" + i);
                }
                repIds = "(" + string.Join(", ", marcadores.ToArray()) + ")";
            }

            DbDataReader Reader = null;
            var bilhetes = new List<Bi.Entidade.Bilhete>();
            if (temMultiRep == false)
            {
                // The 1=1 term lets AndWhere always start with " and", whichever filter was
                // chosen.
                CommandoText = "SELECT Empregado.numero, BilheteRep.data, BilheteRep.hora,BilheteRep.carimbo, BilheteRep.pis,BilheteRep.Nsr FROM BilheteRep left JOIN Empregado ON BilheteRep.pis = Empregado.Pis WHERE ((1=1))" + AndWhere + " order by BilheteRep.hora";
            }
            else
            {
                if (temTodosRepPorEmpregador == true)
                {
                    // The first join is wrapped in parentheses, the nested form Access SQL needs
                    // for two joins. The INNER JOIN on Rep drops rows whose repId has no Rep row.
                    CommandoText = "SELECT Empregado.numero, BilheteRep.data, BilheteRep.hora, BilheteRep.carimbo, BilheteRep.pis, BilheteRep.Nsr, Rep.descricao FROM (BilheteRep LEFT JOIN Empregado ON BilheteRep.pis = Empregado.Pis) INNER JOIN Rep ON BilheteRep.repId = Rep.repId WHERE ((BilheteRep.repId IN " + repIds + "))" + AndWhere + " order by BilheteRep.hora";
                }
                else
                {
                    // The single repId is written into the text itself, so this branch binds no
                    // @repId parameters.
                    CommandoText = "SELECT Empregado.numero, BilheteRep.data, BilheteRep.hora, BilheteRep.carimbo, BilheteRep.pis, BilheteRep.Nsr, Rep.descricao FROM (BilheteRep LEFT JOIN Empregado ON BilheteRep.pis = Empregado.Pis) INNER JOIN Rep ON BilheteRep.repId = Rep.repId WHERE ((BilheteRep.repId=" + repId + "))" + AndWhere + " order by BilheteRep.hora";
                }
                
            }
            
            try
            {
                using (var cmd = ConexaoDao.getInstance().Provedor.Comando(CommandoText))
                {
                    // The repId parameters are bound first because the IN list comes before
                    // AndWhere in the WHERE clause.
                    if (temMultiRep == true && temTodosRepPorEmpregador == true)
                    {
                        for (var i = 0; i < repIdsValores.Count; i++)
                        {
                            cmd.Parameters.Add(ValidaObjeto("@repId" + i, int.Parse(repIdsValores[i])));
                        }
                    }

                    // Binds exactly the placeholders that AndWhere put into the text, with @cartao
                    // before the dates to match their order there.
                    switch (possibilidades)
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
                    }

                    Reader = ExecuteDataReader(cmd);
                    while (Reader.Read())
                    {
                        var bilhete = new Bi.Entidade.Bilhete();
                        bilhete.Cartao = Reader[0] is DBNull ? 0 : Convert.ToUInt64(Reader.GetDecimal(0));
                        bilhete.Data = Reader.GetDateTime(1);
                        bilhete.Hora = Reader.GetDateTime(2);
                        bilhete.Matricula = "";
                        bilhete.Carimbo = long.Parse(Reader.GetValue(3).ToString());
                        bilhete.Pis = Reader.GetString(4);
                        bilhete.Nsr = uint.Parse(Reader.GetValue(5).ToString());
                        // Column 6, Rep.descricao, exists only in the MultiRep queries; otherwise
                        // the description is left empty.
                        if(temMultiRep == false)
                        {
                            bilhete.DescricaoRep = "";
                        }
                        else
                        {
                            bilhete.DescricaoRep = Reader.GetString(6);
                        }
                        // NumTerminal is "1" for every row, whatever its repId.
                        bilhete.NumTerminal = (1).ToString();

                        //adicionar na lista
                        bilhetes.Add(bilhete);
                    }
                }
            }
            catch (OleDbException oles)
            {
                var mensagem = Resources.errACONTECEU_ERRO_DB;
                oles.Data.Add("mensagem", mensagem);
                var reThrow = ExceptionPolicy.HandleException(oles, "Politica Da");
                if (reThrow)
                    throw;
            }
            catch (Exception e)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                e.Data.Add("mensagem", mensagem);
                var reThrow = ExceptionPolicy.HandleException(e, "Politica Da");
                if (reThrow)
                    throw;
            }
            finally
            {
                if (Reader != null)
                    Reader.Close();
            }

            return bilhetes;
        }

        /// <summary>
        ///  Atualizar os Bilhetes para processados=-1 para que não sejam recuperados novamente
        /// </summary>
        public int AtualizarBilhetesRepProcessadosAposExportacao(Bi.Entidade.Bilhete bilheteEnt)
        {
            var rowsAffected = 0;
            var GenericoWhere = "";
            var CommandText = "";
            var possibilidades = possibilidadeFiltro.nenhumFiltro;


            possibilidades = possibilidadeFiltro.nenhumFiltro;

            // Uses the same flag-to-filter mapping as PesquisarBilhetesRepParaExportacao; change
            // the two together so the update covers the same card and date range as the export.
            if (bilheteEnt.TemFiltroCartao == false && bilheteEnt.TemIntervaloData == false)
            {
                possibilidades = possibilidadeFiltro.nenhumFiltro;
            }
            else
            {
                if (bilheteEnt.TemFiltroCartao == true && bilheteEnt.TemIntervaloData == true)
                {
                    possibilidades = possibilidadeFiltro.todosFiltros;
                    GenericoWhere = " and Empregado.numero=@cartao and data BETWEEN @dataDe and @dataAte";
                }
                else if (bilheteEnt.TemFiltroCartao == false && bilheteEnt.TemIntervaloData == true)
                {
                    possibilidades = possibilidadeFiltro.soFiltroData;
                    GenericoWhere = " and data BETWEEN @dataDe and @dataAte";
                }
                else if (bilheteEnt.TemFiltroCartao == true && bilheteEnt.TemIntervaloData == false)
                {
                    possibilidades = possibilidadeFiltro.soFiltroCartao;
                    GenericoWhere = " and Empregado.numero=@cartao";
                }
                else if (bilheteEnt.TemFiltroCartao == true && bilheteEnt.TemIntervaloData == true)
                {
                    possibilidades = possibilidadeFiltro.filtroCartaoData;
                    GenericoWhere = " and Empregado.numero=@cartao and data BETWEEN @dataDe and @dataAte";
                }

            }
            // Uses Access-style UPDATE … INNER JOIN … SET syntax. Because the join is INNER, only
            // rows whose pis matches an Empregado are set to -1.
            CommandText = "Update BilheteRep INNER JOIN Empregado ON BilheteRep.pis = Empregado.Pis  set processado=-1 where 1=1 " + GenericoWhere;
            // In multi-clock mode only the clocks of the export are marked, as in
            // PesquisarBilhetesRepParaExportacao; the ids are bound after the card and date values.
            var repIdsValores = new List<string>();
            if (bilheteEnt.MultiRep)
            {
                // A single repId is wrapped in a one-element list so that both cases share the IN
                // path; RepId 4, for example, yields " and BilheteRep.repId IN (@repId0)".
                repIdsValores = bilheteEnt.TodosRepPorEmpregador ? SepararRepIds(bilheteEnt.RepIds) : new List<string> { bilheteEnt.RepId.ToString() };
                var marcadores = new List<string>();
                for (var i = 0; i < repIdsValores.Count; i++)
                {
                    marcadores.Add("@repId" + i);
                }
                CommandText += " and BilheteRep.repId IN (" + string.Join(", ", marcadores.ToArray()) + ")";
            }
            try
            {
                using (var cmd = ConexaoDao.getInstance().Provedor.Comando(CommandText))
                {
                    switch (possibilidades)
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
                    }
                    // With a card, a date range and two ids, the text ends "…numero=@cartao and
                    // data BETWEEN @dataDe and @dataAte and BilheteRep.repId IN (@repId0,
                    // @repId1)". The values are then bound as cartao, dataDe, dataAte, repId0 and
                    // repId1.
                    for (var i = 0; i < repIdsValores.Count; i++)
                    {
                        // A non-numeric id makes int.Parse throw before the update runs, so no row
                        // is changed and 0 is returned unless the policy rethrows.
                        cmd.Parameters.Add(ValidaObjeto("@repId" + i, int.Parse(repIdsValores[i])));
                    }
                    rowsAffected = ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException oles)
            {
                var mensagem = Resources.errACONTECEU_ERRO_DB;
                oles.Data.Add("mensagem", mensagem);
                var reThrow = ExceptionPolicy.HandleException(oles, "Politica Da");
                if (reThrow)
                    throw;
            }
            catch (Exception e)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                e.Data.Add("mensagem", mensagem);
                var reThrow = ExceptionPolicy.HandleException(e, "Politica Da");
                if (reThrow)
                    throw;
            }
            return rowsAffected;
        }

        /// <summary>
        ///   Retorna o ultimo NSR do ponto do repId especificado
        /// </summary>
        /// <param name="repId"> int repId </param>
        public uint PesquisarUltimoNsrBilheteDeUmRep(int repId)
        {
            uint nNsr = 0;
            object oNsr = null;
            // MAX gives one value for all rows of this repId.
            var CommandText = "SELECT Max(Nsr) FROM BilheteRep where repid = @repid";
            try
            {
                using (var cmd = ConexaoDao.getInstance().Provedor.Comando(CommandText))
                {
                    cmd.Parameters.Add(ValidaObjeto("@repid", repId));
                    oNsr = RetornarPrimeiroCampo(cmd);
                    // The value is parsed from its text, so 1523 becomes "1523" and then 1523u. If
                    // the text is not a non-negative whole number, for example when MAX finds no
                    // rows, uint.Parse throws, and a swallowed error leaves the result at 0.
                    nNsr = uint.Parse(oNsr.ToString());
                }
            }
            catch (OleDbException oles)
            {
                var mensagem = Resources.errACONTECEU_ERRO_DB;
                oles.Data.Add("mensagem", mensagem);
                var reThrow = ExceptionPolicy.HandleException(oles, "Politica Da");
                if (reThrow)
                    throw;
            }
            catch (Exception e)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                e.Data.Add("mensagem", mensagem);
                var reThrow = ExceptionPolicy.HandleException(e, "Politica Da");
                if (reThrow)
                    throw;
            }
            return nNsr;
        }

        //Separa a lista de repIds no formato (1,2,3) em seus valores
        private static List<string> SepararRepIds(string repIds)
        {
            var valores = new List<string>();
            // Null or empty input gives an empty list, so callers bind no @repId parameters.
            if (string.IsNullOrEmpty(repIds))
                return valores;
            // TrimStart and TrimEnd remove every leading "(" and trailing ")". For example, "
            // ('3', 7 ,,9) " splits into "'3'", " 7 ", "" and "9".
            foreach (var parte in repIds.Trim().TrimStart('(').TrimEnd(')').Split(','))
            {
                // Strips spaces and single quotes around each piece and drops empty pieces, so the
                // example gives 3, 7 and 9. Callers check that the values are numbers when they
                // call int.Parse.
                var valor = parte.Trim().Trim('\'').Trim();
                if (valor.Length > 0)
                    valores.Add(valor);
            }
            return valores;
        }

        //Possiveis filtros que serao aplicados
        private enum possibilidadeFiltro {nenhumFiltro, todosFiltros, soFiltroCartao, soFiltroData, filtroCartaoData};
    }
}
