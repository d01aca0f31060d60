using System;
using Microsoft.Win32;

namespace CyneNia
{
    /// <summary>
    /// Cria uma classe e métodos para acesso ao registro do Windows
    /// </summary>
    public class RegistroWindows
    {
        #region Métodos Estáticos
        /// <summary>
        /// Método que grava no registro a execução do programa inicialmente no Windows
        /// </summary>
        /// <param name="aplicacao">Nome da aplicação</param>
        /// <param name="programa">Caminho completo do programa</param>
        /// <param name="gravarExcluir"><b>True</b> Grava no registro, <b>False</b> Excluir do registro</param>
        /// <returns></returns>
        public static string IniciarPrograma(string aplicacao, string programa, bool gravarExcluir)
        {
            string _erro = "";
            string _local = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";
            RegistryKey _chave = null;
            Exception ex;

            if (gravarExcluir)
            {
                try
                {
                    _chave = Registry.CurrentUser.CreateSubKey(_local);
                    _chave.SetValue(aplicacao, programa);
                    _chave.Close();
                }
                catch (Exception e)
                {
                    ex = e;
                    _erro = ex.Message.ToString();
                }
            }
            else
            {
                try
                {
                    _chave = Registry.CurrentUser.OpenSubKey(_local, true);
                    _chave.DeleteValue(aplicacao);
                    _chave.Close();
                }
                catch (Exception e)
                {
                    ex = e;
                    _erro = "";
                }
            }

            return _erro;
        }

        /// <summary>
        /// Método que registra o parâmetro passado pelo usuário no registro do Windows
        /// </summary>
        /// <param name="aplicacao">Nome da aplicação</param>
        /// <param name="programa">Nome do programa na aplicação</param>
        /// <param name="chave">Nome da chave a gravar</param>
        /// <param name="valor">Valor do parametro</param>
        /// <returns></returns>
        public static string RegistrarParametro(string aplicacao, string programa, string chave, string valor)
        {
            string _erro = "";
            try
            {
                string _local = @"SOFTWARE\DALRIRIO\" + aplicacao + @"\" + programa;
                RegistryKey _chave = Registry.CurrentUser.CreateSubKey(_local);
                _chave.SetValue(chave.Trim(), valor);
                _chave.Close();
            }
            catch (Exception)
            {
                _erro = "";
            }

            return _erro;
        }

        /// <summary>
        /// Método que retorna o valor de uma chave do registro
        /// </summary>
        /// <param name="aplicacao">Nome da aplicação</param>
        /// <param name="programa">Nome do programa na aplicação</param>
        /// <param name="chave">Nome da chave a gravar</param>
        /// <returns></returns>
        public static string RetornarParametro(string aplicacao, string programa, string chave)
        {
            string _erro = "";
            try
            {
                string _local = @"SOFTWARE\DALRIRIO\" + aplicacao + @"\" + programa;

                RegistryKey _chave = Registry.CurrentUser.OpenSubKey(_local);
                _erro = _chave.GetValue(chave).ToString();
                _chave.Close();
            }
            catch (Exception)
            {
                _erro = "";
            }

            return _erro;
        }

        /// <summary>
        /// Método que executa a exclusão do parâmetro informado no registro do Windows
        /// </summary>
        /// <param name="aplicacao">Nome da aplicação</param>
        /// <param name="programa">Nome do programa na aplicação</param>
        /// <returns></returns>
        public static string ExcluirParametro(string aplicacao, string programa)
        {
            string _erro = "";
            try
            {
                string _local = @"SOFTWARE\DALRIRIO\" + aplicacao + @"\" + programa;
                Registry.CurrentUser.DeleteSubKey(_local);
            }
            catch (Exception)
            {
                _erro = "";
            }

            return _erro;
        }
        #endregion
    }
}
