using System.Collections.Generic;
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.OracleClient;
using System.Data.Common;

using BrimeNo.Framework.Core;
using BrimeNo.Framework.Core.EventArgsCustomizados;

using BrimeNo.GerenciadorRep.Bi;
using BrimeNo.GerenciadorRep.Da.Conexao;
using BrimeNo.GerenciadorRep.Bi.Entidade;

namespace BrimeNo.GerenciadorRep.Da
{
    public partial class Empregado : AcessoBanco
    {
        #region Eventos e Objetos da classe
        /// <summary>
        /// Public list kept on the instance; nothing in this file reads or writes it.
        /// </summary>
        public List<Bi.Entidade.Empregado> listaEmpregadoAux = new List<Bi.Entidade.Empregado>();

        private EventHandler<NotificarProgressBarEventArgs> notificarProgressBar;

        /// <summary>
        /// The explicit accessors wrap the private delegate so the batch methods can null-check it
        /// and raise it directly.
        /// </summary>
        public event EventHandler<NotificarProgressBarEventArgs> OnNotificarProgressBar
        {
            add { notificarProgressBar += value; }
            remove { notificarProgressBar -= value; }
        }
        #endregion Eventos e Objetos da classe

        public Empregado() { }

        #region Inserir Empregado
        /// <summary>
        /// Insere um empregado na tabela Empregado e em seguida no REP
        /// </summary>
        /// <param name="empregadoEnt">Objeto empregado</param>
        /// <returns>Retorna a quantidade de linhas afetadas na operação</returns>
        public int InserirEmpregado(Bi.Entidade.Empregado empregadoEnt)
        {
            int qtdLinhasAfetadas = 0;
            string sqlCmd = "";

            // SQL Server
            sqlCmd = @"INSERT INTO Empregado ( nome, nomeExibicao, senha,Pis,verificaBIO,PersonId,Teclado,numero,numeroProx,numeroBarras) 
                                               VALUES( @nome, @nomeexibicao,@senha,@pis,@verificabio,@personid,@teclado,@numero,@numeroprox,@numerobarras)";

            // Criando o comando
            using(DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sqlCmd))
            { 
                try
                {
                    // Inserindo o empregado e os parâmetros para o insert
                    cmd.Parameters.Add(ValidaString("@nome", empregadoEnt.Nome, 100));
                    cmd.Parameters.Add(ValidaString("@nomeexibicao", empregadoEnt.NomeExibicao, 16));
                    cmd.Parameters.Add(ValidaString("@senha", empregadoEnt.Senha, 4));
                    cmd.Parameters.Add(ValidaString("@pis", empregadoEnt.Pis, 12));
                    cmd.Parameters.Add(ValidaBIT("@verificabio", empregadoEnt.VerificaBiometria));
                    cmd.Parameters.Add(ValidaString("@personid", empregadoEnt.PersonId, 23));
                    cmd.Parameters.Add(ValidaDecimal("@teclado", empregadoEnt.Teclado));
                    cmd.Parameters.Add(ValidaDecimal("@numero", empregadoEnt.Cartao));
                    cmd.Parameters.Add(ValidaDecimal("@numeroprox", empregadoEnt.CartaoProx));
                    cmd.Parameters.Add(ValidaDecimal("@numerobarras", empregadoEnt.CartaoBarras));

                    // Atribuindo o número de linhas afetadas pelo insert
                    qtdLinhasAfetadas = ExecuteNonQuery(cmd);

                    // Se a linha foi inserida, irá realizar a inserção no REP
                    if (qtdLinhasAfetadas > 0)
                    {
                        // Pegar o id do empregado após a inserção
                        empregadoEnt.EmpregadoId = PesquisarUltimoIdEmpregado(empregadoEnt.Pis, empregadoEnt.EmpregadorId);

                        // Verificar se de fato o empregado foi inserido depois de pesquisar pegar o Id do empregado 
                        if (qtdLinhasAfetadas > 0)
                        {
                            // The return value adds the REP rows to the Empregado row, so a full
                            // success returns more than 1.
                            qtdLinhasAfetadas += InserirRepEmpregado(empregadoEnt);
                        }
                    }

                    // Finalizar transação
                    ComitarTransacao();
                }
                catch (System.Data.OleDb.OleDbException ex)
                {
                    // When the handlers do not rethrow, the method returns whatever count was
                    // reached before the failure.
                    TratarOleExcepTion(ex);
                }
                catch (Exception ex)
                {
                    TratarExceptionBase(ex);
                } 
            }
            return qtdLinhasAfetadas;
        }

        /// <summary>
        /// Records a removal of this PIS for one clock device (RepId) and employer. It returns the
        /// rows inserted, 0 on a handled failure.
        /// </summary>
        public int InserirRegistrosExclusaoRepPlus(Bi.Entidade.Empregado empregadoEnt, int RepId)
        {
            int qtdLinhasAfetadas = 0;

            // SQL Server
            string sqlCmd = "INSERT INTO ExclusoesEmpregadosRepPlus (empregadorId,pis,repId) VALUES (@empregadorid,@pis,@repId)";

            // Criando o comando
            using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sqlCmd))
            { 
                cmd.Parameters.Add(ValidaObjeto("@empregadorid", empregadoEnt.EmpregadorId));
                cmd.Parameters.Add(ValidaString("@pis", empregadoEnt.Pis, 20));
                cmd.Parameters.Add(ValidaObjeto("@repId", RepId));

                try
                {
                    qtdLinhasAfetadas = ExecuteNonQuery(cmd);
                }
                catch (System.Data.OleDb.OleDbException ex)
                {
                    TratarOleExcepTion(ex);
                }
                catch (Exception ex)
                {
                    TratarExceptionBase(ex);
                } 
            }
            return qtdLinhasAfetadas;
        }

        /// <summary>
        /// Insere os empregados no banco da propria aplicação
        /// </summary>
        /// <param name="empregadoEnt"></param>
        /// <returns>Quantidade de linhas afetadas na operação</returns>
        public int InserirEmpregadoPorEmpregador(Bi.Entidade.Empregado empregadoEnt)
        {
            int qtdLinhasAfetadas = 0;
            string sqlCmd = "";

            //SQL server
            sqlCmd = @"INSERT INTO Empregado (nome, nomeExibicao, senha,Pis,empregadorId,verificaBIO,PersonId,Teclado,Numero,NumeroProx,NumeroBarras, Matricula, duplaVerificacao, cpf) 
                                            VALUES( @nome, @nomeexibicao,@senha,@pis,@empregadorid,@verificabio,@personid,@teclado,@numero,@numeroprox,@numerobarras, @Matricula, @duplaVerificacao,@cpf)";

            // Criando o comando
            using(DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sqlCmd))
            {
                try
                {
                    // Inserindo o insert e os parâmetros para o insert
                    cmd.Parameters.Add(ValidaString("@nome", empregadoEnt.Nome, 100));
                    cmd.Parameters.Add(ValidaString("@nomeexibicao", empregadoEnt.NomeExibicao, 16));
                    cmd.Parameters.Add(ValidaString("@senha", empregadoEnt.Senha, 4));
                    cmd.Parameters.Add(ValidaString("@pis", empregadoEnt.Pis, 12));
                    cmd.Parameters.Add(ValidaInteiro("@empregadorid", empregadoEnt.EmpregadorId));
                    cmd.Parameters.Add(ValidaBIT("@verificabio", empregadoEnt.VerificaBiometria));
                    cmd.Parameters.Add(ValidaString("@personid", empregadoEnt.PersonId, 23));
                    cmd.Parameters.Add(ValidaDecimal("@teclado", empregadoEnt.Teclado));
                    cmd.Parameters.Add(ValidaDecimal("@numero", empregadoEnt.Cartao));
                    cmd.Parameters.Add(ValidaDecimal("@numeroprox", empregadoEnt.CartaoProx));
                    cmd.Parameters.Add(ValidaDecimal("@numerobarras", empregadoEnt.CartaoBarras));
                    cmd.Parameters.Add(ValidaString("@Matricula", empregadoEnt.Matricula));
                    cmd.Parameters.Add(ValidaBIT("@duplaVerificacao", empregadoEnt.DuplaVerificacao));
                    cmd.Parameters.Add(ValidaString("@cpf", empregadoEnt.Cpf));

                    // Esse número de linhas afetadas foi para confirmar que deu certo o insert
                    qtdLinhasAfetadas = ExecuteNonQuery(cmd);

                    // Atribuindo o id do empregado inserido
                    if (qtdLinhasAfetadas > 0)
                    {
                        // Fills EmpregadoId on the caller's object, so callers can use it right
                        // after a successful insert.
                        empregadoEnt.EmpregadoId = PesquisarUltimoIdEmpregado(empregadoEnt.Pis, empregadoEnt.EmpregadorId);
                    }
                }
                catch (System.Data.OleDb.OleDbException ex)
                {
                    TratarOleExcepTion(ex);
                }
                catch (Exception ex)
                {
                    TratarExceptionBase(ex);
                } 
            }
            return qtdLinhasAfetadas;
        }
        /// <summary>
        /// Insere os empregados no banco da propria aplicação
        /// </summary>
        /// <param name="empregadoEnt"></param>
        /// <returns>Quantidade de linhas afetadas na operação</returns>
        public int InserirEmpregadoPorEmpregadorSenior(Bi.Entidade.Empregado empregadoEnt)
        {
            int qtdLinhasAfetadas = 0;
            string sqlCmd = "";

            //SQL server
            sqlCmd = @"INSERT INTO Empregado (nome, nomeExibicao, senha,Pis,empregadorId,verificaBIO,PersonId,Teclado,Numero,NumeroProx,NumeroBarras, duplaverificacao,cpf) 
                                            VALUES( @nome, @nomeexibicao,@senha,@pis,@empregadorid,@verificabio,@personid,@teclado,@numero,@numeroprox,@numerobarras, @duplaverificacao, @cpf)";

            // Criando o comando
            using(DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sqlCmd))
            {
                try
                {
                    // Inserindo o insert e os parâmetros para o insert
                    cmd.Parameters.Add(ValidaString("@nome", empregadoEnt.Nome, 100));
                    cmd.Parameters.Add(ValidaString("@nomeexibicao", empregadoEnt.NomeExibicao, 16));
                    cmd.Parameters.Add(ValidaString("@senha", empregadoEnt.Senha, 4));
                    cmd.Parameters.Add(ValidaString("@pis", empregadoEnt.Pis, 12));
                    cmd.Parameters.Add(ValidaInteiro("@empregadorid", empregadoEnt.EmpregadorId));
                    cmd.Parameters.Add(ValidaBIT("@verificabio", empregadoEnt.VerificaBiometria));
                    cmd.Parameters.Add(ValidaString("@personid", empregadoEnt.PersonId, 23));
                    cmd.Parameters.Add(ValidaDecimal("@teclado", empregadoEnt.Teclado));
                    cmd.Parameters.Add(ValidaDecimal("@numero", empregadoEnt.Cartao));
                    cmd.Parameters.Add(ValidaDecimal("@numeroprox", empregadoEnt.CartaoProx));
                    cmd.Parameters.Add(ValidaDecimal("@numerobarras", empregadoEnt.CartaoBarras));
                    cmd.Parameters.Add(ValidaBIT("@duplaverificacao", empregadoEnt.DuplaVerificacao));
                    cmd.Parameters.Add(ValidaString("@cpf", empregadoEnt.Cpf));

                    // Esse número de linhas afetadas foi para confirmar que deu certo o insert
                    qtdLinhasAfetadas = ExecuteNonQuery(cmd);

                    // Atribuindo o id do empregado inserido
                    if (qtdLinhasAfetadas > 0)
                    {
                        // Uses the highest id for the PIS and employer, so if the PIS already
                        // existed the newest row wins.
                        empregadoEnt.EmpregadoId = PesquisarUltimoIdEmpregadoSenior(empregadoEnt);
                    }
                    ComitarTransacao();
                }
                catch (System.Data.OleDb.OleDbException ex)
                {
                    TratarOleExcepTion(ex);
                }
                catch (Exception ex)
                {
                    TratarExceptionBase(ex);
                } 
            }
            return qtdLinhasAfetadas;
        }


        /// <summary>
        /// Retorna o último empregado cadastrado com o pis informado.
        /// </summary>
        /// <param name="empregadoEnt">Empregado com o id do empregador e o pis</param>
        /// <returns></returns>
        public int PesquisarUltimoIdEmpregadoSenior(Bi.Entidade.Empregado empregadoEnt)
        {
            int retorno = 0;
            object retornoEsperado = null;
            string sqlCmd = "";
            sqlCmd = "SELECT Max(empregadoId) FROM Empregado  Where EmpregadorId = @empregadorid  AND Pis = @pis";
            try
            {
                using(DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sqlCmd))
                {
                    cmd.Parameters.Add(ValidaObjeto("@empregadorid", empregadoEnt.EmpregadorId));
                    cmd.Parameters.Add(ValidaString("@pis", empregadoEnt.Pis, 12));
                    retornoEsperado = RetornarPrimeiroCampo(cmd);

                    if (retornoEsperado != null)
                    {
                        // A direct unboxing cast: the scalar must come back as an Int32.
                        retorno = (int)retornoEsperado;
                    } 
                }
            }
            catch (System.Data.OleDb.OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            return retorno;
        }
        #endregion Inserir Empregado

        #region Matriz

        /// <summary>
        /// Insere uma lista de empregados no banco 'GerenciadorRep'
        /// </summary>
        /// <param name="listaEmpregados">Lista dos empregados</param>
        /// <returns>Quantidade de empregados inseridos</returns>
        public int InserirListaEmpregados(List<Bi.Entidade.Empregado> listaEmpregados)
        {
            #region Declarações
            // Variável para controlar o número de linhas afetadas pelos inserts
            int qtdLinhasAfetadas = 0;

            // Pegar a quantidade de empregados realmente que foi inserido
            int retorno = 0;

            // Variável para o progresso da barrinha do loading
            int indiceProgressoBarr = 0;

            // Contador para a notificação a cada 1000 registros
            int contadorNotificacao = 0;
            
            // One SQL text is reused; a new command is created for each employee, so parameters
            // never carry over between rows.
            string sqlCmd = "INSERT INTO Empregado (nome, nomeExibicao, senha,Pis,empregadorId,verificaBIO,personId,Teclado,Numero,NumeroProx,NumeroBarras,matricula, duplaVerificacao, Cpf) " + "VALUES( @nome, @nomeexibicao,@senha,@pis,@empregadorid,@verificabio,@personid,@teclado,@numero,@numeroprox,@numerobarras,@matricula, @duplaVerificacao, @Cpf)";
            #endregion Declarações

            try
            {
                try
                {
                    // Ler a lista de cada empregado
                    foreach(Bi.Entidade.Empregado empregado in listaEmpregados)
                    {
                        // Incremento para a barrinha do loading
                        indiceProgressoBarr++;

                        // Failures are handled per employee, inside the loop. One bad row is
                        // passed to the handlers and the loop moves on, unless a handler throws
                        // again.
                        try
                        {
                            // Inserindo o empregado e os parâmetros para o insert                    
                            using(DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sqlCmd))
                            {
                                // Criando os parâmetros
                                cmd.Parameters.Add(ValidaString("@nome", empregado.Nome, 100));
                                cmd.Parameters.Add(ValidaString("@nomeexibicao", empregado.NomeExibicao, 16));
                                cmd.Parameters.Add(ValidaString("@senha", empregado.Senha, 4));
                                cmd.Parameters.Add(ValidaString("@pis", empregado.Pis, 12));
                                cmd.Parameters.Add(ValidaInteiro("@empregadorid", empregado.EmpregadorId));
                                cmd.Parameters.Add(ValidaBIT("@verificabio", empregado.VerificaBiometria));
                                cmd.Parameters.Add(ValidaString("@personid", empregado.PersonId, 23));
                                cmd.Parameters.Add(ValidaDecimal("@teclado", empregado.Teclado));
                                cmd.Parameters.Add(ValidaDecimal("@numero", empregado.Cartao));
                                cmd.Parameters.Add(ValidaDecimal("@numeroprox", empregado.CartaoProx));
                                cmd.Parameters.Add(ValidaDecimal("@numerobarras", empregado.CartaoBarras));
                                // Matricula is bound as a decimal here, but as a string in
                                // InserirEmpregadoPorEmpregador and AtualizarEmpregado.
                                cmd.Parameters.Add(ValidaDecimal("@matricula", empregado.Matricula));
                                cmd.Parameters.Add(ValidaBIT("@duplaVerificacao", empregado.DuplaVerificacao));
                                cmd.Parameters.Add(ValidaString("@Cpf", empregado.Cpf, 11));

                                // Atribuindo o número de linhas afetadas pelo insert
                                qtdLinhasAfetadas = ExecuteNonQuery(cmd);

                                // The count and the id lookup depend on the rows reported by
                                // ExecuteNonQuery. A row that fails or affects nothing is not
                                // counted and its EmpregadoId is left unchanged.
                                if(qtdLinhasAfetadas > 0)
                                {
                                    // Atribuindo o número de linhas que foram inseridas
                                    retorno++;
                                    // Busca o id do empregado inserido
                                    empregado.EmpregadoId = PesquisarUltimoIdEmpregado(empregado.Pis, empregado.EmpregadorId);
                                }
                                // Atualizando a barrinha de progresso
                                if(contadorNotificacao == 1000)
                                {
                                    #region notificar progressBar
                                    if(notificarProgressBar != null)
                                    {
                                        NotificarProgressBarEventArgs args = new NotificarProgressBarEventArgs(indiceProgressoBarr);
                                        // The delegate itself is passed as the sender, not this
                                        // instance.
                                        notificarProgressBar(notificarProgressBar, args);
                                    }
                                    #endregion

                                    // Ao bater 1000 registros o contador voltará para 0
                                    contadorNotificacao = 0;
                                }
                                else
                                {
                                    contadorNotificacao++;
                                }
                            }
                        }
                        catch(System.Data.OleDb.OleDbException ex)
                        {
                            TratarOleExcepTion(ex);
                        }
                        catch(Exception ex)
                        {
                            TratarExceptionBase(ex);
                        }

                        // Atualizando o progressBar de acordo com o indiceProgressoBarr
                        if(notificarProgressBar != null)
                        {
                            NotificarProgressBarEventArgs args = new NotificarProgressBarEventArgs(indiceProgressoBarr);
                            notificarProgressBar(notificarProgressBar, args);
                        }
                    }
                }
                catch(Exception)
                {
                    // Rolls back only when an exception escapes the per-item handlers. The finally
                    // block still calls ComitarTransacao afterwards.
                    CancelarTransacao();
                    throw;
                }
            }
            finally
            {
                ComitarTransacao();
            }

            return retorno;
        }

        /// <summary>
        /// Altera uma lista de empregados no banco 'GerenciadorRep'
        /// </summary>
        /// <param name="listaEmpregados">Lista dos empregados</param>
        /// <returns>Quantidade de empregados alterados</returns>
        public int AlterarListaEmpregados(List<Bi.Entidade.Empregado> listaEmpregados)
        {
            #region Declarações
            // Variável para controlar o número de linhas afetadas pelos updates
            int qtdLinhasAfetadas = 0;

            // Pegar a quantidade de empregados realmente que foi alterado
            int retorno = 0;

            // Variável para o progresso da barrinha do loading
            int indiceProgressoBarr = 0;

            // Contador para a notificação a cada 1000 registros
            int contadorNotificacao = 0;

            string sqlCmd = "";
            // Rows are matched by PIS and employer, not by empregadoId. Matricula is not among the
            // updated columns.
            sqlCmd = "UPDATE Empregado SET nome = @nome, nomeExibicao = @nomeexibicao , senha = @senha,Pis = @pis" + " ,empregadorId = @empregadorid,verificaBIO = @verificabio,personId = @personid,Teclado = @teclado,Numero = @numero" + ",NumeroProx = @numeroprox,NumeroBarras = @numerobarras, duplaVerificacao = @duplaVerificacao, Cpf = @Cpf "  + " WHERE Pis = @pisWhere and EmpregadorId = @empregadoridWhere";
            #endregion Declarações

            try
            {
                try
                {
                    // Ler a lista de cada empregado
                    foreach(Bi.Entidade.Empregado empregado in listaEmpregados)
                    {
                        // Incremento para a barrinha do loading
                        indiceProgressoBarr++;

                        try
                        {
                            // Criando o comando de alteração
                            using(DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sqlCmd))
                            {
                                // Criando os parâmetros
                                cmd.Parameters.Add(ValidaString("@nome", empregado.Nome, 100));
                                cmd.Parameters.Add(ValidaString("@nomeexibicao", empregado.NomeExibicao, 16));
                                cmd.Parameters.Add(ValidaString("@senha", empregado.Senha, 4));
                                cmd.Parameters.Add(ValidaString("@pis", empregado.Pis, 12));
                                cmd.Parameters.Add(ValidaInteiro("@empregadorid", empregado.EmpregadorId));
                                cmd.Parameters.Add(ValidaBIT("@verificabio", empregado.VerificaBiometria));
                                cmd.Parameters.Add(ValidaString("@personid", empregado.PersonId, 23));
                                cmd.Parameters.Add(ValidaDecimal("@teclado", empregado.Teclado));
                                cmd.Parameters.Add(ValidaDecimal("@numero", empregado.Cartao));
                                cmd.Parameters.Add(ValidaDecimal("@numeroprox", empregado.CartaoProx));
                                cmd.Parameters.Add(ValidaDecimal("@numerobarras", empregado.CartaoBarras));
                                cmd.Parameters.Add(ValidaBIT("@duplaVerificacao", empregado.DuplaVerificacao));
                                cmd.Parameters.Add(ValidaString("@Cpf", empregado.Cpf, 11));

                                // @pisWhere repeats empregado.Pis with a 20-character limit, while
                                // @pis is limited to 12.
                                cmd.Parameters.Add(ValidaString("@pisWhere", empregado.Pis, 20));
                                cmd.Parameters.Add(ValidaObjeto("@empregadoridWhere", empregado.EmpregadorId));

                                // Atribuindo o Id do empregado
                                empregado.EmpregadoId = PesquisarIdEmpregadoPorPis(empregado.Pis, empregado.EmpregadorId);
                                // Atribuindo o número de linhas afetadas pelo update
                                qtdLinhasAfetadas = ExecuteNonQuery(cmd);

                                // Atualizando qtd de linhas executadas
                                if(qtdLinhasAfetadas > 0)
                                {
                                    retorno++;
                                }

                                // Atualizando a barrinha de progresso
                                if(contadorNotificacao == 1000)
                                {
                                    #region notificar progressBar
                                    // Atualizando o progressBar de acordo com o indiceProgressoBarr
                                    if(notificarProgressBar != null)
                                    {
                                        NotificarProgressBarEventArgs args = new NotificarProgressBarEventArgs(indiceProgressoBarr);
                                        notificarProgressBar(notificarProgressBar, args);
                                    }
                                    #endregion

                                    // Ao bater 1000 registros o contador voltará para 0
                                    contadorNotificacao = 0;
                                }
                                else
                                {
                                    contadorNotificacao++;
                                }
                            }
                        }
                        catch(System.Data.OleDb.OleDbException ex)
                        {
                            TratarOleExcepTion(ex);
                        }
                        catch(Exception ex)
                        {
                            TratarExceptionBase(ex);
                        }

                        // Atualizando o progressBar de acordo com o indiceProgressoBarr
                        if(notificarProgressBar != null)
                        {
                            NotificarProgressBarEventArgs args = new NotificarProgressBarEventArgs(indiceProgressoBarr);
                            notificarProgressBar(notificarProgressBar, args);
                        }
                    }
                }
                catch
                {
                    throw;
                }
            }
            finally
            {
                ComitarTransacao();
            }
            return retorno;
        }

        /// <summary>
        /// Exclui uma lista de empregados do banco 'GerenciadorRep'
        /// </summary>
        /// <param name="listaEmpregados">Lista dos empregados</param>
        /// <returns>Quantidade de empregados excluídos</returns>
        public int ExcluirListaEmpregados(List<Bi.Entidade.Empregado> listaEmpregados)
        {
            #region Declarações
            // Variável para controlar o número de linhas afetadas pelos deletes
            int qtdLinhasAfetadas = 0;

            // Pegar a quantidade de empregados realmente que foi excluído
            int retorno = 0;

            // Variável para o progresso da barrinha do loading
            int indiceProgressoBarr = 0;

            // Contador para a notificação a cada 1000 registros
            int contadorNotificacao = 0;

            string sqlCmd = "";
            // Deletes every row with this PIS for the employer; duplicates are all removed in one
            // call but counted once.
            sqlCmd = @"DELETE FROM Empregado WHERE PIS = @pis and EmpregadorId = @empregadorid";
            #endregion Declarações

            // No transaction is started or committed here, so each delete's durability depends on
            // the connection's current transaction state.
            try
            {
                // Ler a lista de cada empregado
                foreach(Bi.Entidade.Empregado empregado in listaEmpregados)
                {
                    // Incremento para a barrinha do loading
                    indiceProgressoBarr++;

                    // Criando o comando de exclusão
                    using(DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sqlCmd))
                    {
                        // Criando os parâmetros
                        cmd.Parameters.Add(ValidaString("@pis", empregado.Pis, 20));
                        cmd.Parameters.Add(ValidaObjeto("@empregadorid", empregado.EmpregadorId));

                        try
                        {
                            // Atribuindo o número de linhas afetadas pelo delete
                            qtdLinhasAfetadas = ExecuteNonQuery(cmd);

                            // Atualizando qtd de linhas executadas
                            if(qtdLinhasAfetadas > 0)
                            {
                                // retorno counts employees with at least one deleted row, not
                                // total rows deleted.
                                retorno++;
                            }

                            // Atualizando a barrinha de progresso
                            if(contadorNotificacao == 1000)
                            {
                                #region notificar progressBar
                                // Atualizando o progressBar de acordo com o indiceProgressoBarr
                                if(notificarProgressBar != null)
                                {
                                    NotificarProgressBarEventArgs args = new NotificarProgressBarEventArgs(indiceProgressoBarr);
                                    notificarProgressBar(notificarProgressBar, args);
                                }
                                #endregion

                                // Ao bater 1000 registros o contador voltará para 0
                                contadorNotificacao = 0;
                            }
                            else
                            {
                                contadorNotificacao++;
                            }
                        }
                        catch(System.Data.OleDb.OleDbException ex)
                        {
                            TratarOleExcepTion(ex);
                        }
                        catch(Exception ex)
                        {
                            TratarExceptionBase(ex);
                        }

                        // Atualizando o progressBar de acordo com o indiceProgressoBarr
                        if(notificarProgressBar != null)
                        {
                            NotificarProgressBarEventArgs args = new NotificarProgressBarEventArgs(indiceProgressoBarr);
                            notificarProgressBar(notificarProgressBar, args);
                        }
                    }
                }
            }
            catch(Exception)
            {
                throw;
            }
            return retorno;
        }

        /// <summary>
        /// Copies records keeping their original ids, then realigns the identity counter. It
        /// returns how many rows were actually inserted.
        /// </summary>
        public int InserirListaEmpregadosComID(List<Bi.Entidade.Empregado> listaEmpregados)
        {
            #region Declarações
            // Variável para controlar o número de linhas afetadas pelos inserts
            int qtdLinhasAfetadas = 0;

            // Pegar a quantidade de empregados realmente que foi inserido
            int retorno = 0;

            // Variável para o progresso da barrinha do loading
            int indiceProgressoBarr = 0;

            DbDataReader dr = null;

            // Contador para a notificação a cada 1000 registros
            int contadorNotificacao = 0;

            string sqlCmd = "";
            string sqlUltimoId = "";
            string sqlReseed = "";
            int ultimoEmpregadoId = 0;
            #endregion Declarações

            // The transaction opened here is closed by the commit in finally, before the MAX query
            // and the reseed run.
            IniciarTransacao();
            #region sqls

            // Unlike the other inserts, this one writes empregadoId explicitly. It only succeeds
            // while autonumbering on Empregado is disabled.
            sqlCmd = @"INSERT INTO Empregado (nome, nomeExibicao, senha,Pis,empregadorId,verificaBIO,personId,empregadoId,Teclado,Numero,NumeroProx,NumeroBarras,duplaVerificacao, Cpf) 
                                               VALUES( @nome, @nomeexibicao,@senha,@pis,@empregadorid,@verificabio,@personid,@empregadoid,@teclado,@numero,@numeroprox,@numerobarras,@duplaVerificacao, @Cpf)";

            sqlUltimoId = @"SELECT MAX(empregadoId) FROM Empregado";

            // This is left open on purpose; the highest id and the closing parenthesis are
            // appended after the copy.
            sqlReseed = @"DBCC CHECKIDENT (Empregado, RESEED, ";

            #endregion sqls
            try
            {
                try
                {
                    // Desabilitando o identify do banco ------> (Implementei isso pois estou tendo problemas ao inserir já que o banco no qual recebera os dados pode ter linhas vazias, eu
                    // desabilito para poder inserir por id do empregado de um banco mestre para sincronizar os dados, depois de inserido tudo eu reabilito e faço a correção do Id do banco)
                    DesabilitarAutonumeracao("Empregado");

                    // Ler a lista de cada empregado
                    foreach(Bi.Entidade.Empregado empregado in listaEmpregados)
                    {
                        // Incremento para a barrinha do loading
                        indiceProgressoBarr++;

                        // Inserindo o empregado e os parâmetros para o insert                    
                        using(DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sqlCmd))
                        {
                            cmd.Parameters.Add(ValidaString("@nome", empregado.Nome, 100));
                            cmd.Parameters.Add(ValidaString("@nomeexibicao", empregado.NomeExibicao, 16));
                            cmd.Parameters.Add(ValidaString("@senha", empregado.Senha, 4));
                            cmd.Parameters.Add(ValidaString("@pis", empregado.Pis, 12));
                            cmd.Parameters.Add(ValidaInteiro("@empregadorid", empregado.EmpregadorId));
                            cmd.Parameters.Add(ValidaBIT("@verificabio", empregado.VerificaBiometria));
                            cmd.Parameters.Add(ValidaString("@personid", empregado.PersonId, 23));
                            cmd.Parameters.Add(ValidaInteiro("@empregadoid", empregado.EmpregadoId));
                            cmd.Parameters.Add(ValidaDecimal("@teclado", empregado.Teclado));
                            cmd.Parameters.Add(ValidaDecimal("@numero", empregado.Cartao));
                            cmd.Parameters.Add(ValidaDecimal("@numeroprox", empregado.CartaoProx));
                            cmd.Parameters.Add(ValidaDecimal("@numerobarras", empregado.CartaoBarras));
                            // DuplaVerificacao is bound as a decimal here, while the other methods
                            // bind it with ValidaBIT.
                            cmd.Parameters.Add(ValidaDecimal("@duplaVerificacao", empregado.DuplaVerificacao));
                            // The Cpf length limit is 14 here, 11 in the other batch methods, and
                            // unset in the single-record methods.
                            cmd.Parameters.Add(ValidaString("@Cpf", empregado.Cpf, 14));

                            try
                            {
                                // Atribuindo o número de linhas afetadas pelo insert
                                qtdLinhasAfetadas = ExecuteNonQuery(cmd);

                                // Atualizando qtd de linhas executadas
                                if(qtdLinhasAfetadas > 0)
                                {
                                    retorno++;
                                }

                                // Atualizando a barrinha de progresso
                                if(contadorNotificacao == 1000)
                                {
                                    #region notificar progressBar
                                    // Atualizando o progressBar de acordo com o indiceProgressoBarr
                                    if(notificarProgressBar != null)
                                    {
                                        NotificarProgressBarEventArgs args = new NotificarProgressBarEventArgs(indiceProgressoBarr); 
                                        notificarProgressBar(notificarProgressBar, args);
                                    }
                                    #endregion

                                    // Ao bater 1000 registros o contador voltará para 0
                                    contadorNotificacao = 0;
                                }
                                else
                                {
                                    contadorNotificacao++;
                                }
                            }
                            catch(System.Data.OleDb.OleDbException ex)
                            {
                                TratarOleExcepTion(ex);
                            }
                            catch(Exception ex)
                            {
                                TratarExceptionBase(ex);
                            }

                            // Atualizando o progressBar de acordo com o indiceProgressoBarr
                            if(notificarProgressBar != null)
                            {
                                NotificarProgressBarEventArgs args = new NotificarProgressBarEventArgs(indiceProgressoBarr);
                                notificarProgressBar(notificarProgressBar, args);
                            }
                        }
                    }

                    // Reabilitando o autoNumero
                    HabilitarAutonumeracao("Empregado");
                }
                catch(Exception)
                {
                    CancelarTransacao();
                    throw;
                }
            }
            finally
            {
                // The commit runs in finally, so it runs on success and also after
                // CancelarTransacao on the failure path.
                ComitarTransacao();
            }

            // Selecionando o ultimo id do empregado da tabela nova(ou da antiga, ambas terão que ter o mesmo número)
            try
            {
                using(DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sqlUltimoId))
                {
                    dr = ExecuteDataReader(cmd);
                    while(dr.Read())
                    {
                        // MAX returns a single row, so the loop body runs at most once.
                        // ultimoEmpregadoId stays 0 if nothing is read.
                        ultimoEmpregadoId = dr.GetInt32(0);
                    }
                }
            }
            catch(System.Data.OleDb.OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch(Exception ex)
            {
                TratarExceptionBase(ex);
            }
            finally
            {
                if(dr != null)
                    dr.Close();
            }

            // Atualizando o reseed do banco
            sqlReseed += ultimoEmpregadoId.ToString() + ")";

            try
            {
                using(DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sqlReseed))
                {
                    ExecuteNonQuery(cmd);
                }
            }
            catch(System.Data.OleDb.OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch(Exception ex)
            {
                TratarExceptionBase(ex);
            }
            return retorno;
        }

        /// <summary>
        /// Atualiza um empregado no banco 'GerenciadorRep'
        /// </summary>
        /// <param name="empregadoEnt"></param>
        /// <returns>Quantidade de linhas afetadas na operação</returns>
        public int AtualizarEmpregado(Bi.Entidade.Empregado empregadoEnt)
        {
            int retorno = 0;
            string sqlCmd = "";

            // Gerenciador (Sql Server)
            sqlCmd = @"UPDATE Empregado SET  nome = @nome, nomeExibicao = @nomeexibicao, senha = @senha,  pis = @pis, 
                                             verificaBIO = @verificabio, personId = @personid, Teclado = @teclado, Numero = @numero, 
                                             NumeroProx = @numeroprox, NumeroBarras = @numerobarras, Matricula = @Matricula, 
                                             duplaVerificacao = @duplaVerificacao, cpf = @cpf WHERE empregadoId = @empregadoid ";

            try
            {
                using(DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sqlCmd))
                {
                    cmd.Parameters.Add(ValidaString("@nome", empregadoEnt.Nome, 100));
                    cmd.Parameters.Add(ValidaString("@nomeexibicao", empregadoEnt.NomeExibicao, 16));
                    cmd.Parameters.Add(ValidaString("@senha", empregadoEnt.Senha, 4));
                    cmd.Parameters.Add(ValidaString("@pis", empregadoEnt.Pis, 12));
                    cmd.Parameters.Add(ValidaBIT("@verificabio", empregadoEnt.VerificaBiometria));
                    cmd.Parameters.Add(ValidaString("@personid", empregadoEnt.PersonId, 23));
                    cmd.Parameters.Add(ValidaDecimal("@teclado", empregadoEnt.Teclado));
                    cmd.Parameters.Add(ValidaDecimal("@numero", empregadoEnt.Cartao));
                    cmd.Parameters.Add(ValidaDecimal("@numeroprox", empregadoEnt.CartaoProx));
                    cmd.Parameters.Add(ValidaDecimal("@numerobarras", empregadoEnt.CartaoBarras));
                    cmd.Parameters.Add(ValidaString("@Matricula", empregadoEnt.Matricula));
                    cmd.Parameters.Add(ValidaBIT("@duplaVerificacao", empregadoEnt.DuplaVerificacao));
                    cmd.Parameters.Add(ValidaString("@cpf", empregadoEnt.Cpf));
                    cmd.Parameters.Add(ValidaInteiro("@empregadoid", empregadoEnt.EmpregadoId));

                    // Atribuindo o número de linhas afetadas pelo update
                    retorno = ExecuteNonQuery(cmd);
                }
            }
            catch(System.Data.OleDb.OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch(Exception ex)
            {
                TratarExceptionBase(ex);
            }
            return retorno;
        }

        /// <summary>
        /// Changes only the CPF of the row with this id. The value has no length limit here.
        /// </summary>
        public int AtualizarEmpregadoCpf(Bi.Entidade.Empregado empregadoEnt)
        {
            int retorno = 0;
            string sqlCmd = "";

            // Gerenciador (Sql Server)
            sqlCmd = @"UPDATE Empregado SET  cpf = @cpf WHERE empregadoId = @empregadoid ";

            try
            {
                using(DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sqlCmd))
                {
                    cmd.Parameters.Add(ValidaString("@cpf", empregadoEnt.Cpf));
                    cmd.Parameters.Add(ValidaInteiro("@empregadoid", empregadoEnt.EmpregadoId));

                    // Atribuindo o número de linhas afetadas pelo update
                    retorno = ExecuteNonQuery(cmd);
                }
            }
            catch(System.Data.OleDb.OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch(Exception ex)
            {
                TratarExceptionBase(ex);
            }
            return retorno;
        }

        /// <summary>
        /// Changes only the PIS, with no length limit, unlike the 12 used elsewhere. Lookups that
        /// match by PIS and employer will find the row under the new value afterwards.
        /// </summary>
        public int AtualizarEmpregadoPis(Bi.Entidade.Empregado empregadoEnt)
        {
            int retorno = 0;
            string sqlCmd = "";

            // Gerenciador (Sql Server)
            sqlCmd = @"UPDATE Empregado SET  pis = @pis WHERE empregadoId = @empregadoid ";

            try
            {
                using(DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sqlCmd))
                {
                    cmd.Parameters.Add(ValidaString("@pis", empregadoEnt.Pis));
                    cmd.Parameters.Add(ValidaInteiro("@empregadoid", empregadoEnt.EmpregadoId));

                    // Atribuindo o número de linhas afetadas pelo update
                    retorno = ExecuteNonQuery(cmd);
                }
            }
            catch(System.Data.OleDb.OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch(Exception ex)
            {
                TratarExceptionBase(ex);
            }
            return retorno;
        }
        #endregion Matriz
    }
}
