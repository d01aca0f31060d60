using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Text;
using BrimeNo.Framework.Core;
using BrimeNo.GerenciadorRep.Da.Conexao;
using BrimeNo.GerenciadorRep.Da.Properties;

namespace BrimeNo.GerenciadorRep.Da
{
    public partial class AtualizadorDAO : AcessoBanco
    {
        #region 3.0.1.0

        /// <summary>
        /// Adds the integer column ModeloTemplate to EnvioREP. It is NOT NULL with default 0, so
        /// rows that already exist get 0. Access and SQL Server use different ADD syntax, so the
        /// statement is picked per engine.
        /// </summary>
        public void CriarColunaModeloTemplateEnvioRep3_0_1_0()
        {
            String cmdText = "";
            CommandType cmdType = CommandType.Text;
            // cmdType is fixed to Text just above, so only the Text branch ever runs and the
            // StoredProcedure branch leaves cmdText unchanged.
            switch (cmdType)
            {
                case CommandType.Text:
                    // Only Access and SQL Server set cmdText. For any other connection type the
                    // empty initial text is what reaches Comando.
                    switch ((TipoConexao)configBD.tipoConexao)
                    {
                        case TipoConexao.Access:
                            cmdText = "alter table EnvioREP add column ModeloTemplate INTEGER NOT NULL default 0";
                            break;
                        case TipoConexao.SqlServer:
                            cmdText = "alter table EnvioREP add ModeloTemplate INT NOT NULL default 0";
                            break;
                        default:
                            break;
                    }
                    break;
                case CommandType.StoredProcedure:
                    break;
            }
            try
            {
                // The using block disposes the command even when ExecuteNonQuery throws.
                using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(cmdText))
                {
                    ExecuteNonQuery(command);
                }
            }
            catch (OleDbException eOLE)
            {
                // Data.Add stores the message on the exception for the policy to use. It throws if
                // a "mensagem" key is already present, and that new exception would escape this
                // catch.
                string mensagem = Resources.errACONTECEU_ERRO_DB;
                eOLE.Data.Add("mensagem", mensagem);
                // The policy decides whether the error goes up to the caller. When it returns
                // false, the failure is absorbed and the method returns normally.
                bool reLancarErro = ExceptionPolicy.HandleException(eOLE, "Politica Da");
                if (reLancarErro)
                {
                    // A bare throw rethrows the original exception and keeps its stack trace.
                    throw;
                }
            }
            catch (Exception e)
            {
                // Any error that is not an OleDbException, including SqlException, ends up here
                // with the generic unexpected-error message.
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                e.Data.Add("mensagem", mensagem);
                bool reLancarErro = ExceptionPolicy.HandleException(e, "Politica Da");
                if (reLancarErro)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Adds the boolean column ChamadaClient to EnvioREP as NOT NULL, so existing rows start as
        /// false. The type is YESNO on Access and Bit on SQL Server.
        /// </summary>
        public void CriarColunaChamadaClientEnvioRep3_0_1_0()
        {
            String cmdText = "";
            CommandType cmdType = CommandType.Text;
            switch (cmdType)
            {
                case CommandType.Text:
                    switch ((TipoConexao)configBD.tipoConexao)
                    {
                        case TipoConexao.Access:
                            cmdText = "alter table EnvioREP add column ChamadaClient YESNO NOT NULL default NO";
                            break;
                        case TipoConexao.SqlServer:
                            cmdText = "alter table EnvioREP add ChamadaClient Bit NOT NULL default 0";
                            break;
                        default:
                            break;
                    }
                    break;
                case CommandType.StoredProcedure:
                    break;
            }
            try
            {
                using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(cmdText))
                {
                    ExecuteNonQuery(command);
                }
            }
            catch (OleDbException eOLE)
            {
                string mensagem = Resources.errACONTECEU_ERRO_DB;
                eOLE.Data.Add("mensagem", mensagem);
                bool reLancarErro = ExceptionPolicy.HandleException(eOLE, "Politica Da");
                if (reLancarErro)
                {
                    throw;
                }
            }
            catch (Exception e)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                e.Data.Add("mensagem", mensagem);
                bool reLancarErro = ExceptionPolicy.HandleException(e, "Politica Da");
                if (reLancarErro)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Widens Rep.nomeServidor to 150 characters. The column stays varchar on Access and
        /// becomes Unicode nvarchar on SQL Server.
        /// </summary>
        public void AtualizarRepTamanhoNomeServidor3_0_1_0()
        {
            String cmdText = "";
            string descricao = string.Empty;
            CommandType cmdType = CommandType.Text;
            switch (cmdType)
            {
                case CommandType.Text:
                    switch ((TipoConexao)configBD.tipoConexao)
                    {
                        case TipoConexao.Access:
                            cmdText = "ALTER TABLE Rep ALTER COLUMN nomeServidor varchar(150)";
                            break;
                        case TipoConexao.SqlServer:
                            cmdText = "ALTER TABLE Rep ALTER COLUMN nomeServidor nvarchar(150)";
                            break;
                        default:
                            break;
                    }
                    break;
                case CommandType.StoredProcedure:
                    break;
            }
            try
            {
                using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(cmdText))
                {
                    ExecuteNonQuery(command);
                }
            }
            catch (OleDbException eOLE)
            {
                string mensagem = Resources.errACONTECEU_ERRO_DB;
                eOLE.Data.Add("mensagem", mensagem);
                bool reLancarErro = ExceptionPolicy.HandleException(eOLE, "Politica Da");
                if (reLancarErro)
                {
                    throw;
                }
            }
            catch (Exception e)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                e.Data.Add("mensagem", mensagem);
                bool reLancarErro = ExceptionPolicy.HandleException(e, "Politica Da");
                if (reLancarErro)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Compacts the Access file Rep.mdb in place. The whole body sits in a try whose empty
        /// catch swallows every error, so a failed compaction leaves the file as it was and reports
        /// nothing to the caller.
        /// </summary>
        public void CompactarERepararAcces3_0_1_0()
        {
            try
            {
                // The path depends on the process working directory, not on the executable's
                // location. For example, a working directory of C:\App gives C:\App\DB\Rep.mdb.
                string caminhoBanco = System.IO.Directory.GetCurrentDirectory() + @"\" + "DB" + @"\" + "Rep.mdb";
                CommandType cmdType = CommandType.Text;
                switch (cmdType)
                {
                    case CommandType.Text:
                        switch ((TipoConexao)configBD.tipoConexao)
                        {
                            case TipoConexao.Access:
                                // The collect, wait and collect sequence lets objects awaiting
                                // finalization run their finalizers first. Any connections they
                                // still hold on the .mdb file are released before compaction
                                // starts.
                                GC.Collect();
                                GC.WaitForPendingFinalizers();
                                GC.Collect();

                                // CompactDatabase writes a compacted copy to a second file and
                                // leaves the source untouched. Both paths are lowercased, and
                                // Replace turns c:\app\db\rep.mdb into c:\app\db\reptmp.mdb. Every
                                // ".mdb" in the lowercased path is replaced, not only the
                                // extension.
                                JRO.JetEngine jro = new JRO.JetEngineClass();
                                jro.CompactDatabase(
                                "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + caminhoBanco.ToLower() + ";Jet OLEDB:Database Password=<DB_PASSWORD>",
                                "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + caminhoBanco.ToLower().Replace(".mdb", "tmp.mdb") + ";Jet OLEDB:Database Password=<DB_PASSWORD>");

                                // File.Replace swaps the compacted copy in over the original in one
                                // step, so the original stays in place if the swap fails.
                                // The destination is the un-lowercased path, so the final file
                                // keeps the original name casing.
                                System.IO.File.Replace(caminhoBanco.ToLower().Replace(".mdb", "tmp.mdb"), caminhoBanco, null);
                                break;
                            // SQL Server has no file to compact, so this step does nothing there.
                            case TipoConexao.SqlServer:
                                break;
                        }
                        break;
                    case CommandType.StoredProcedure:
                        break;
                }
            }
            catch { }
        }

        #endregion


        #region 3.0.2.0

        /// <summary>
        /// Sets DedoDuplicado to 0 on every AjusteBiometrico row, with no WHERE clause.
        /// </summary>
        public void AlterarTabelaAjusteBiometricoDedoDuplicadoDefault3_0_2_0()
        {
            string cmdText = "";
            string descricao = string.Empty;
            CommandType cmdType = CommandType.Text;
            switch (cmdType)
            {
                case CommandType.Text:
                    cmdText = " UPDATE AjusteBiometrico set DedoDuplicado = 0 ";
                    break;
                case CommandType.StoredProcedure:
                    break;
            }
            try
            {
                using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(cmdText))
                {
                    ExecuteNonQuery(command);
                }
            }
            catch (OleDbException eOLE)
            {
                TratarOleExcepTion(eOLE);
            }
            catch (Exception e)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                e.Data.Add("mensagem", mensagem);
                bool reLancarErro = ExceptionPolicy.HandleException(e, "Politica Da");
                if (reLancarErro)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Gives IdentCama the value 3 on the AjusteBiometrico row with the lowest id only.
        /// </summary>
        public void AtualizarAjusteBioIdentCamaMedio3_0_2_0()
        {
            string cmdText = "";
            string descricao = string.Empty;
            CommandType cmdType = CommandType.Text;
            switch (cmdType)
            {
                case CommandType.Text:
                    // With ids 1, 2 and 3, only row 1 changes. On an empty table the subquery
                    // yields NULL, so no row matches and nothing changes.
                    cmdText = " UPDATE AjusteBiometrico set IdentCama = 3 where ajusteBiometricoId = (select MIN(ajusteBiometricoId) as ajusteBiometricoIdMin from AjusteBiometrico) ";
                    break;
                case CommandType.StoredProcedure:
                    break;
            }
            try
            {
                using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(cmdText))
                {
                    ExecuteNonQuery(command);
                }
            }
            catch (OleDbException eOLE)
            {
                TratarOleExcepTion(eOLE);
            }
            catch (Exception e)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                e.Data.Add("mensagem", mensagem);
                bool reLancarErro = ExceptionPolicy.HandleException(e, "Politica Da");
                if (reLancarErro)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Gives IdentCama the value 4 on the row with the highest id. When the table has a single
        /// row, the MIN and MAX steps hit the same row, and whichever runs last decides its value.
        /// </summary>
        public void AtualizarAjusteBioIdentCamaAlto3_0_2_0()
        {
            string cmdText = "";
            string descricao = string.Empty;
            CommandType cmdType = CommandType.Text;
            switch (cmdType)
            {
                case CommandType.Text:
                    // With ids 1, 2 and 3, only row 3 changes. Row 2 keeps its value from either
                    // step.
                    cmdText = " UPDATE AjusteBiometrico set IdentCama = 4 where ajusteBiometricoId = (select MAX(ajusteBiometricoId) as ajusteBiometricoIdMax from AjusteBiometrico) ";
                    break;
                case CommandType.StoredProcedure:
                    break;
            }
            try
            {
                using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(cmdText))
                {
                    ExecuteNonQuery(command);
                }
            }
            catch (OleDbException eOLE)
            {
                TratarOleExcepTion(eOLE);
            }
            catch (Exception e)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                e.Data.Add("mensagem", mensagem);
                bool reLancarErro = ExceptionPolicy.HandleException(e, "Politica Da");
                if (reLancarErro)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Points every ConfiguracaoBio row without a responsible CPF at the id returned by
        /// RepBio.PequisarPrimeiroAjusteBiometrico.
        /// </summary>
        public void AtualizarAjusteBioRepsPlus3_0_2_0()
        {
            string cmdText = "";
            string descricao = string.Empty;
            DbParameter[] parms = new DbParameter[1];
            CommandType cmdType = CommandType.Text;
            RepBio repBio = new RepBio();
            // This lookup runs before the try block, so any exception it throws is not handled by
            // this method's catches.
            int ajusteBiometricoId = repBio.PequisarPrimeiroAjusteBiometrico();
            switch (cmdType)
            {
                case CommandType.Text:
                    // Both an empty string and NULL count as "no CPF". A row whose CPFResponsavel
                    // holds a value keeps its current ajusteBiometricoId.
                    cmdText = " UPDATE ConfiguracaoBio set ajusteBiometricoId = @ajusteBiometricoId where CPFResponsavel = '' or CPFResponsavel is null ";
                    break;
                case CommandType.StoredProcedure:
                    break;
            }
            // The parameter object must match the provider: OleDbParameter for Access,
            // SqlParameter for SQL Server. Only these two types get a parameter created.
            switch ((TipoConexao)configBD.tipoConexao)
            {
                case TipoConexao.Access:
                    parms[0] = new OleDbParameter("@ajusteBiometricoId", OleDbType.Integer);
                    break;
                case TipoConexao.SqlServer:
                    parms[0] = new SqlParameter("@ajusteBiometricoId", System.Data.SqlDbType.Int);
                    break;
            }
            parms[0].Value = ajusteBiometricoId;
            try
            {
                using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(cmdText))
                {
                    // The parameter is added before execution, so @ajusteBiometricoId in the text
                    // is bound to the looked-up id.
                    command.Parameters.AddRange(parms);
                    ExecuteNonQuery(command);
                }
            }
            catch (OleDbException eOLE)
            {
                TratarOleExcepTion(eOLE);
            }
            catch (Exception e)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                e.Data.Add("mensagem", mensagem);
                bool reLancarErro = ExceptionPolicy.HandleException(e, "Politica Da");
                if (reLancarErro)
                {
                    throw;
                }
            }
        }

        #endregion

        #region 3.0.2.13

        /// <summary>
        /// Insere na tabela BD TipoTerminalMetaDado a descrição do terminal Inner Rep Plus LC
        /// </summary>
        public void AtualizarTabelaTerminalInnerRepPlusLC3_0_2_13()
        {
            string cmdText = "";
            string ativaIdentity = "";
            string desativaIdentity = "";
            string comando = "";
            string descricao = string.Empty;
            CommandType cmdType = CommandType.Text;
            switch (cmdType)
            {
                case CommandType.Text:
                    // Only SQL Server needs the identity prefix and suffix. On Access both stay
                    // empty and the plain INSERT runs.
                    TipoConexao tipoConexao = (TipoConexao)configBD.tipoConexao;
                    switch (tipoConexao) 
                    {
                        case TipoConexao.SqlServer:
                            // IDENTITY_INSERT ON allows an explicit value in the table's identity
                            // column, so the row can be stored with terminalId 17. The database
                            // name from configBD.NomeBD is placed inside the brackets.
                            ativaIdentity = "SET IDENTITY_INSERT [" + configBD.NomeBD + "].[dbo].[TipoTerminalMetaDado] ON ";
                            desativaIdentity = " SET IDENTITY_INSERT [" + configBD.NomeBD + "].[dbo].[TipoTerminalMetaDado] OFF ";
                            break;
                    }
                        
                    // The id 17 is fixed. If that terminalId already exists, the insert fails and
                    // the error goes to the catches below.
                    cmdText = "INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (17,@ModeloRep)";
                    // The three pieces form one batch sent as a single command. The trailing and
                    // leading spaces keep the statements apart, giving "SET IDENTITY_INSERT [...]
                    // ON INSERT INTO ... SET IDENTITY_INSERT [...] OFF" on SQL Server.
                    comando = ativaIdentity + cmdText + desativaIdentity;
                    break;
                case CommandType.StoredProcedure:
                    break;
            }
            try
            {
                // Autonumbering is switched off only around this insert and switched back on right
                // after it, whether or not it succeeds.
                DesabilitarAutonumeracao("TipoTerminalMetaDado");
                try
                {
                    using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(comando))
                    {
                        // The description is sent as a parameter built by ValidaString, not
                        // concatenated into the SQL.
                        command.Parameters.Add(ValidaString("@ModeloRep", "Inner Rep Plus LC"));
                        ExecuteNonQuery(command);
                    }
                }
                finally
                {
                    HabilitarAutonumeracao("TipoTerminalMetaDado");
                }
            }
            catch (OleDbException eOLE)
            {
                TratarOleExcepTion(eOLE);
            }
            catch (Exception e)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                e.Data.Add("mensagem", mensagem);
                bool reLancarErro = ExceptionPolicy.HandleException(e, "Politica Da");
                if (reLancarErro)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Insere na tabela BD TipoTerminalMetaDado a descrição do terminal Inner Rep Plus LC Demonstração
        /// </summary>
        public void AtualizarTabelaTerminalInnerRepPlusDemonstracaoLC3_0_2_13()
        {
            string cmdText = "";
            string ativaIdentity = "";
            string desativaIdentity = "";
            string comando = "";
            string descricao = string.Empty;
            CommandType cmdType = CommandType.Text;
            switch (cmdType)
            {
                case CommandType.Text:
                    TipoConexao tipoConexao = (TipoConexao)configBD.tipoConexao;
                    switch (tipoConexao)
                    {
                        case TipoConexao.SqlServer:
                            ativaIdentity = "SET IDENTITY_INSERT [" + configBD.NomeBD + "].[dbo].[TipoTerminalMetaDado] ON ";
                            desativaIdentity = " SET IDENTITY_INSERT [" + configBD.NomeBD + "].[dbo].[TipoTerminalMetaDado] OFF ";
                            break;
                    }

                    cmdText = "INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (18,@ModeloRep)";
                    comando = ativaIdentity + cmdText + desativaIdentity;
                    break;
                case CommandType.StoredProcedure:
                    break;
            }
            try
            {
                // DesabilitarAutonumeracao and HabilitarAutonumeracao surround the insert on the
                // same table name as in the terminal 17 method.
                DesabilitarAutonumeracao("TipoTerminalMetaDado");
                using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(comando))
                {
                    command.Parameters.Add(ValidaString("@ModeloRep", "Inner Rep Plus LC Demonstração"));
                    ExecuteNonQuery(command);
                }
                HabilitarAutonumeracao("TipoTerminalMetaDado");
            }
            catch (OleDbException eOLE)
            {
                TratarOleExcepTion(eOLE);
            }
            catch (Exception e)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                e.Data.Add("mensagem", mensagem);
                bool reLancarErro = ExceptionPolicy.HandleException(e, "Politica Da");
                if (reLancarErro)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Adds the integer column LFD, with default 0, to ConfiguracaoBio. The engine is chosen
        /// first and then the command type, the reverse of the other methods.
        /// </summary>
        public void AtualizarConfiguracoesBioLFD3_0_2_13()
        {
            string cmdText = "";
            string descricao = string.Empty;
            CommandType cmdType = CommandType.Text;
            // Oracle shares SQL Server's ADD syntax. Any other engine leaves cmdText empty.
            switch ((TipoConexao)configBD.tipoConexao)
            {
                case TipoConexao.Access:
                    switch (cmdType)
                    {
                        case CommandType.StoredProcedure:
                            break;
                        case CommandType.Text:
                            cmdText = "ALTER TABLE ConfiguracaoBio ADD COLUMN LFD INTEGER DEFAULT 0";
                            break;
                    }
                    break;
                case TipoConexao.SqlServer:
                case TipoConexao.Oracle:
                    switch (cmdType)
                    {
                        case CommandType.Text:
                            cmdText = "ALTER TABLE ConfiguracaoBio ADD LFD INT DEFAULT 0";
                            break;
                        case CommandType.StoredProcedure:
                            break;
                    }
                    break;
            }
            try
            {
                using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(cmdText))
                {
                    ExecuteNonQuery(command);
                }
            }
            catch (OleDbException eOLE)
            {
                TratarOleExcepTion(eOLE);
            }
            catch (Exception e)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                e.Data.Add("mensagem", mensagem);
                bool reLancarErro = ExceptionPolicy.HandleException(e, "Politica Da");
                if (reLancarErro)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Sets LFD to 1 on every ConfiguracaoBio row. The LFD column must already exist, so this
        /// step depends on the one that adds it.
        /// </summary>
        public void AtualizarConfiguracoesBioLFDDefault3_0_2_13()
        {
            string cmdText = "";
            string descricao = string.Empty;
            CommandType cmdType = CommandType.Text;
            switch (cmdType)
            {
                case CommandType.Text:
                    cmdText = "UPDATE ConfiguracaoBio SET LFD = 1";
                    break;
                case CommandType.StoredProcedure:
                    break;
            }
            try
            {
                using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(cmdText))
                {
                    ExecuteNonQuery(command);
                }
            }
            catch (OleDbException eOLE)
            {
                TratarOleExcepTion(eOLE);
            }
            catch (Exception e)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                e.Data.Add("mensagem", mensagem);
                bool reLancarErro = ExceptionPolicy.HandleException(e, "Politica Da");
                if (reLancarErro)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Removes the LFD column from AjusteBiometrico. On SQL Server a column that still has a
        /// default constraint cannot be dropped, so the constraint name is looked up and dropped
        /// first. Each of the three steps swallows its own errors, and the final DROP COLUMN is
        /// attempted even when the earlier steps found nothing or failed.
        /// </summary>
        public void ApagarColunaLFDAjusteBiometrico3_0_2_13()
        {
            string cmdText = "";
            string descricao = string.Empty;
            string constraint = "";
            // This local reads the settings from ConfigBD_BI.getInstance() and hides the class
            // field of the same name for the rest of the method.
            ConfigBD_Entidade configBD = ConfigBD_BI.getInstance();

            CommandType cmdType = CommandType.Text;
            DbDataReader reader = null;
            switch (cmdType)
            {
                case CommandType.Text:
                    // Value 1 takes the branch that queries dbo.sysobjects. Value 0 and any other
                    // value leave the text empty, and then the lookup is skipped.
                    if (configBD.tipoConexao == 1)
                    {
                        // Type 'D' selects default constraints. The LIKE pattern matches any
                        // default whose name contains LFD, and only the first row read is used.
                        cmdText = "SELECT name FROM dbo.sysobjects WHERE type = 'D' and name like '%LFD%'";
                    }

                    if (configBD.tipoConexao == 0)
                    {
                        cmdText = "";
                    }
                    break;
                case CommandType.StoredProcedure:
                    break;
            }
            try
            {
                // An empty text skips the lookup, so constraint stays empty and the drop step
                // below is skipped as well.
                if (!cmdText.Equals(""))
                {
                    using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(cmdText))
                    {
                        reader = ExecuteDataReader(command);
                        if (reader.Read())
                        {
                            // A NULL name is treated the same as no name found.
                            constraint = reader[0] is DBNull ? "" : reader.GetString(0);
                        }
                    }
                }
            }
            catch{}
            finally { if (reader != null) reader.Close(); }

            // The constraint is dropped only when the lookup returned a name. For example, a
            // default named DF_AjusteBiometrico_LFD gives ALTER TABLE [dbo].[AjusteBiometrico]
            // DROP CONSTRAINT [DF_AjusteBiometrico_LFD].
            if (!constraint.Equals(""))
            {

                switch (cmdType)
                {
                    case CommandType.Text:
                        if (configBD.tipoConexao == 1)
                        {
                            // The name is put directly into the SQL inside brackets, because a
                            // constraint name cannot be passed as a parameter.
                            cmdText = "ALTER TABLE [dbo].[AjusteBiometrico] DROP CONSTRAINT [" + constraint + "]";
                        }

                        if (configBD.tipoConexao == 0)
                        {
                            cmdText = "";
                        }
                        break;
                    case CommandType.StoredProcedure:
                        break;
                }
                try
                {
                    if (!cmdText.Equals(""))
                    {
                        using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(cmdText))
                        {
                            ExecuteNonQuery(command);
                        }
                    }
                }
                catch { }
            }

            // The column drop runs for every engine, with the same text on each. If it fails, the
            // empty catch hides the failure.
            switch (cmdType)
            {
                case CommandType.Text:
                    cmdText = "ALTER TABLE AjusteBiometrico DROP COLUMN LFD";
                    break;
                case CommandType.StoredProcedure:
                    break;
            }
            try
            {
                using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(cmdText))
                {
                    ExecuteNonQuery(command);
                }
            }
            catch {}
        }
        #endregion
    
        #region 3.0.3.0

        /// <summary>
        /// Renames the description 'Nível Alto (Recomendado)' to 'Nível Alto'. The match is on the
        /// exact text, and rows with any other description are left alone.
        /// </summary>
        public void AtualizarAjusteBiometricoNivelAlto3_0_3_0()
        {
            string cmdText = "";
            string descricao = string.Empty;
            CommandType cmdType = CommandType.Text;
            switch (cmdType)
            {
                case CommandType.Text:
                    cmdText = "UPDATE AjusteBiometrico SET descricao = 'Nível Alto' where descricao = 'Nível Alto (Recomendado)'";
                    break;
                case CommandType.StoredProcedure:
                    break;
            }
            try
            {
                using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(cmdText))
                {
                    ExecuteNonQuery(command);
                }
            }
            catch (OleDbException dbEx)
            {
                TratarOleExcepTion(dbEx);
            }
            catch (Exception e)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                e.Data.Add("mensagem", mensagem);
                bool reLancarErro = ExceptionPolicy.HandleException(e, "Politica Da");
                if (reLancarErro)
                {
                    throw;
                }
            }
        }

        #endregion

        #region 04.00.00.01
        /// <summary>
        /// Renames the "Nível Alto (Recomendado)" level to "Nível Alto" and resets its TimeOut,
        /// DedoDuplicado, IdentCama and TimeOutCama.
        /// </summary>
        public void AtualizarAjusteBiometricoNivelAlto4_0_0_1()
        {
            string cmdText = string.Empty;
            string descricao = string.Empty;
            CommandType cmdType = CommandType.Text;
            switch (cmdType)
            {
                case CommandType.Text:
                    cmdText = "UPDATE AjusteBiometrico SET descricao = @descricao, TimeOut = 5 , DedoDuplicado = 0, IdentCama = 4, TimeOutCama = 5 where descricao like @descricaoAnterior";
                    break;
                case CommandType.StoredProcedure:
                    break;
            }
            try
            {
                using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(cmdText))
                {
                    command.Parameters.Add(ValidaString("@descricao", "Nível Alto"));
                    command.Parameters.Add(ValidaString("@descricaoAnterior", "Nível Alto (Recomendado)"));
                    ExecuteNonQuery(command);
                }
            }
            catch (OleDbException dbEx)
            {
                TratarOleExcepTion(dbEx);
            }
            catch (Exception e)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                e.Data.Add("mensagem", mensagem);
                bool reLancarErro = ExceptionPolicy.HandleException(e, "Politica Da");
                if (reLancarErro)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Adds "(Recomendado)" to the "Nível Médio" description, the opposite direction from the
        /// Alto step. The matched row gets the same TimeOut 5, DedoDuplicado 0, IdentCama 4 and
        /// TimeOutCama 5 values.
        /// </summary>
        public void AtualizarAjusteBiometricoNivelMedio4_0_0_1()
        {
            string cmdText = string.Empty;
            string descricao = string.Empty;
            CommandType cmdType = CommandType.Text;
            switch (cmdType)
            {
                case CommandType.Text:
                    cmdText = "UPDATE AjusteBiometrico SET descricao = @descricao, TimeOut = 5 , DedoDuplicado = 0, IdentCama = 4, TimeOutCama = 5 where descricao = @descricaoAnterior";
                    break;
                case CommandType.StoredProcedure:
                    break;
            }
            try
            {
                using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(cmdText))
                {
                    // @descricao is the new text and @descricaoAnterior is the one matched in
                    // WHERE. Swapping them would match nothing.
                    command.Parameters.Add(ValidaString("@descricao", "Nível Médio (Recomendado)"));
                    command.Parameters.Add(ValidaString("@descricaoAnterior", "Nível Médio"));
                    ExecuteNonQuery(command);
                }
            }
            catch (OleDbException dbEx)
            {
                TratarOleExcepTion(dbEx);
            }
            catch (Exception e)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                e.Data.Add("mensagem", mensagem);
                bool reLancarErro = ExceptionPolicy.HandleException(e, "Politica Da");
                if (reLancarErro)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Sets SobrescreveTemplates to 1 on every Configuracoes row, with no WHERE clause.
        /// </summary>
        public void AtualizarConfiguracoesSobrescreveTemplates4_0_0_1()
        {
            string cmdText = "";
            string descricao = string.Empty;
            CommandType cmdType = CommandType.Text;
            switch (cmdType)
            {
                case CommandType.Text:
                    cmdText = "UPDATE Configuracoes SET SobrescreveTemplates = 1";
                    break;
                case CommandType.StoredProcedure:
                    break;
            }
            try
            {
                using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(cmdText))
                {
                    ExecuteNonQuery(command);
                }
            }
            catch (OleDbException dbEx)
            {
                TratarOleExcepTion(dbEx);
            }
            catch (Exception e)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                e.Data.Add("mensagem", mensagem);
                bool reLancarErro = ExceptionPolicy.HandleException(e, "Politica Da");
                if (reLancarErro)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Renames the terminal with terminalId 13 to "Inner Rep Plus LFD". If no row has that id,
        /// nothing changes and no error is raised.
        /// </summary>
        public void AtualizarTipotermianlmetadadoInnerRepPlusparaLFD4_0_0_1()
        {
            string cmdText = string.Empty;
            string descricao = string.Empty;
            CommandType cmdType = CommandType.Text;
            switch (cmdType)
            {
                case CommandType.Text:
                    cmdText = "UPDATE TipoTerminalMetaDado SET descricao = @descricao WHERE terminalId = 13";
                    break;
                case CommandType.StoredProcedure:
                    break;
            }
            try
            {
                using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(cmdText))
                {
                    command.Parameters.Add(ValidaString("@descricao", "Inner Rep Plus LFD"));
                    ExecuteNonQuery(command);
                }
            }
            catch (OleDbException dbEx)
            {
                TratarOleExcepTion(dbEx);
            }
            catch (Exception e)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                e.Data.Add("mensagem", mensagem);
                bool reLancarErro = ExceptionPolicy.HandleException(e, "Politica Da");
                if (reLancarErro)
                {
                    throw;
                }
            }
        }
        #endregion
    }
}
