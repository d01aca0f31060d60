/*
 * Supplies the SQL behind three of Empregador's overridable queries and maps each Empregador row,
 * by column position, into a BiEntidade.Empregador, turning NULL text into empty strings and a
 * NULL EmpregadorIdSenior into 0. The two queries that return full employers also fill the
 * employee, REP and AFD file lists. They do so with one Empregado, one RepBase and one
 * ArquivoBilhete query per employer, run while the outer reader is still open. The lookup by ID
 * skips those lists. Errors go to the inherited handlers, and the reader is closed in finally.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;

using BrimeNo.GerenciadorRep.Bi.Entidade;
using BrimeNo.GerenciadorRep.Ferramentas;
using BrimeNo.GerenciadorRep.Da.Conexao;
using BiEntidade = BrimeNo.GerenciadorRep.Bi.Entidade;

namespace BrimeNo.GerenciadorRep.Da
{
    public class EmpregadorAt : Empregador
    {
        /// <summary>
        /// Returns every employer ordered by Descricao, each with its child lists loaded, so one
        /// call runs three extra queries per employer; for example, ten employers mean thirty more
        /// queries.
        /// </summary>
        public override SortableBindingList<BiEntidade.Empregador> PesquisarEmpregadores()
        {
            SortableBindingList<BiEntidade.Empregador> tbEmpregador = new SortableBindingList<BiEntidade.Empregador>();

            string strQuerySql = "";
            DbDataReader reader = null;
            // Columns are read by position, so the SELECT order (id, RazaoSocial, Cnpj, Cpf, Cei,
            // isCnpj, Descricao, EmpregadorIdSenior) must stay as written. Otherwise the ordinal
            // reads below land on the wrong fields.
            strQuerySql = "SELECT empregadorId,RazaoSocial,Cnpj,Cpf,Cei,isCnpj,Descricao,Empregador.EmpregadorIdSenior FROM Empregador order by Descricao";

            try
            {
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(strQuerySql))
                {
                    reader = ExecuteDataReader(Comando);
                    while (reader.Read())
                    {
                        BiEntidade.Empregador e = new BiEntidade.Empregador();
                        // Unlike the other columns, empregadorId has no NULL check and is read
                        // straight with GetInt32.
                        e.EmpregadorId = reader.GetInt32(0);
                        e.RazaoSocial = reader[1] is System.DBNull ? "" : reader.GetString(1);
                        e.Cnpj = reader[2] is System.DBNull ? "" : reader.GetString(2);
                        e.Cpf = reader[3] is System.DBNull ? "" : reader.GetString(3);
                        e.Cei = reader[4] is System.DBNull ? "" : reader.GetString(4);
                        // A NULL isCnpj counts as true, the opposite of the boolean columns in
                        // ColetaAutomatica, so Cnpj_Cpf below then takes the Cnpj value.
                        e.isCnpj = reader[5] is System.DBNull || Convert.ToBoolean(reader.GetValue(5));
                        e.EmpregadorDesc = reader[6] is System.DBNull ? "" : reader.GetString(6);
                        e.EmpregadorIdSenior = reader[7] is System.DBNull ? 0 : reader.GetInt32(7);
                        // Cnpj_Cpf holds whichever document isCnpj selects. When isCnpj is false
                        // it takes Cpf even if Cnpj is also filled.
                        if (e.isCnpj)
                        {
                            e.Cnpj_Cpf = e.Cnpj;
                        }
                        else
                        {
                            e.Cnpj_Cpf = e.Cpf;
                        }                     
                        // A new Empregado, RepBase and ArquivoBilhete object is created for each
                        // row to load that employer's lists by its id.
                        Empregado objEmpregado = new Empregado();
                        e.ListaEmpregado = objEmpregado.PesquisarEmpregadosPorEmpregador(e.EmpregadorId);

                        RepBase objRep = new RepBase();
                        e.ListaRep = objRep.PesquisarRepPorEmpregador(e.EmpregadorId);

                        ArquivoBilhete objArquivo = new ArquivoBilhete();
                        e.ListaArquivo = objArquivo.PesquisarArquivosAFDPorEmpregador(e.EmpregadorId);
                        tbEmpregador.Add(e);
                    }
                }
            }
            catch (OleDbException excecao)
            {
                // If a handler returns, the list holds only the employers added before the
                // failure.
                TratarOleExcepTion(excecao);
            }
            catch (Exception excecao)
            {
                TratarExceptionBase(excecao);
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }

            return tbEmpregador;

        }

        /// <summary>
        /// Finds the employer linked to the given REP through rep.empregadorId, with its child
        /// lists loaded. With no match, the freshly constructed Empregador is returned instead of
        /// null. If several rows came back, each would replace the previous one, leaving the last
        /// in RazaoSocial order.
        /// </summary>
        public override BiEntidade.Empregador PesquisarEmpregadorDeUmREP(int repId)
        {

            BiEntidade.Empregador empregador = new BiEntidade.Empregador();
            string strQuerySql = "";
            DbDataReader reader = null;

            strQuerySql = "SELECT Empregador.empregadorId, Empregador.RazaoSocial, Empregador.Cnpj, Empregador.Cpf, Empregador.Cei, Empregador.isCnpj, Empregador.Descricao,Empregador.EmpregadorIdSenior " +
                          "FROM Empregador,rep " +
                          "where rep.repId = @repId " +
                          "AND Empregador.empregadorId = rep.empregadorId " +
                          "order by Empregador.RazaoSocial";
            // The command and its @repId parameter are built before the try, so a failure at that
            // stage is not passed to the handlers below.
            using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(strQuerySql))
            {
                Comando.Parameters.Add(ValidaInteiro("@repId", repId));
                try
                {
                    reader = ExecuteDataReader(Comando);
                    while (reader.Read())
                    {
                        BiEntidade.Empregador e = new BiEntidade.Empregador();
                        e.EmpregadorId = reader.GetInt32(0);
                        e.RazaoSocial = reader[1] is System.DBNull ? "" : reader.GetString(1);
                        e.Cnpj = reader[2] is System.DBNull ? "" : reader.GetString(2);
                        e.Cpf = reader[3] is System.DBNull ? "" : reader.GetString(3);
                        e.Cei = reader[4] is System.DBNull ? "" : reader.GetString(4);
                        e.isCnpj = reader[5] is System.DBNull || Convert.ToBoolean(reader.GetValue(5));
                        e.EmpregadorDesc = reader[6] is System.DBNull ? "" : reader.GetString(6);
                        e.EmpregadorIdSenior = reader[7] is System.DBNull ? 0 : reader.GetInt32(7);
                        if (e.isCnpj)
                        {
                            e.Cnpj_Cpf = e.Cnpj;
                        }
                        else
                        {
                            e.Cnpj_Cpf = e.Cpf;
                        }

                        Empregado objEmpregado = new Empregado();
                        e.ListaEmpregado = objEmpregado.PesquisarEmpregadosPorEmpregador(e.EmpregadorId);

                        RepBase objRep = new RepBase();
                        e.ListaRep = objRep.PesquisarRepPorEmpregador(e.EmpregadorId);

                        ArquivoBilhete objArquivo = new ArquivoBilhete();
                        e.ListaArquivo = objArquivo.PesquisarArquivosAFDPorEmpregador(e.EmpregadorId);

                        empregador = e;
                    }
                }
                catch (OleDbException excecao)
                {
                    TratarOleExcepTion(excecao);
                }
                catch (Exception excecao)
                {
                    TratarExceptionBase(excecao);
                }
                finally
                {
                    if (reader != null)
                        reader.Close();
                }
            }
            return empregador;
        }

        /// <summary>
        /// Loads one employer by id without its employee, REP or file lists. Reading with if
        /// instead of while takes only the first row, and an unknown id returns a new, unfilled
        /// Empregador.
        /// </summary>
        public override BiEntidade.Empregador PesquisarEmpregadorPorID(int idEmpregador)
        {
            string strQuerySql = "";
            DbDataReader reader = null;
            BiEntidade.Empregador objEmpregador = new BiEntidade.Empregador();
            strQuerySql = "SELECT Empregador.empregadorId,RazaoSocial,Cnpj,Cpf,Cei,isCnpj,Descricao,EmpregadorIdSenior " +
                          "FROM Empregador  " +
                          "where Empregador.empregadorID=@empregadorID";

            using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(strQuerySql))
            {
                Comando.Parameters.Add(ValidaInteiro("@empregadorID", idEmpregador));
                try
                {
                    reader = ExecuteDataReader(Comando);
                    if (reader.Read())
                    {
                        objEmpregador.EmpregadorId = reader.GetInt32(0);
                        objEmpregador.RazaoSocial = reader[1] is System.DBNull ? "" : reader.GetString(1);
                        objEmpregador.Cnpj = reader[2] is System.DBNull ? "" : reader.GetString(2);
                        objEmpregador.Cpf = reader[3] is System.DBNull ? "" : reader.GetString(3);
                        objEmpregador.Cei = reader[4] is System.DBNull ? "" : reader.GetString(4);
                        // Same NULL-as-true rule for isCnpj as the list query, but Cnpj_Cpf is not
                        // set here, so it keeps its constructed value.
                        objEmpregador.isCnpj = reader[5] is System.DBNull || Convert.ToBoolean(reader.GetValue(5));
                        objEmpregador.EmpregadorDesc = reader[6] is System.DBNull ? "" : reader.GetString(6);
                        objEmpregador.EmpregadorIdSenior = reader[7] is System.DBNull ? 0 : reader.GetInt32(7);

                    }
                }
                catch (OleDbException excecao)
                {
                    TratarOleExcepTion(excecao);
                }
                catch (Exception excecao)
                {
                    TratarExceptionBase(excecao);
                }
                finally
                {
                    if (reader != null)
                        reader.Close();
                }

            }

            return objEmpregador;

        }


    }
}
