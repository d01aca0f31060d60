/*
 * Appends text to a log file named by type and by day and month, in a LOG folder beside the
 * application's executable, and reports each write to any subscriber of OnNotificaEvento. Both
 * GravarLog overloads build the same path, open or create the file, write, raise the event with a
 * null sender and then close writer and stream. The only state shared between calls is the event's
 * subscriber list. Any exception inside either overload is caught and dropped, so callers get no
 * error back.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace BrimeNo.GerenciadorRep.Bi.Dominio
{
    public static class LogManagerBI
    {
        public static event EventHandler<OnUpdateLabelEventArgsBI> OnNotificaEvento;
        public static void GravarLog(string tipo, string informacao, bool gravaHorario)
        {
            try
            {
                string caminho;
                OnUpdateLabelEventArgsBI Evento;

                // Example: tipo "Erro" gives LOG\Log_Erro_dd.MM.txt, so one file gathers a type's
                // lines per day and month, and the name carries no year.
                caminho = Application.StartupPath + "\\LOG";

                if (!System.IO.Directory.Exists(caminho))
                {
                    System.IO.Directory.CreateDirectory(caminho);
                }

                string strLog;

                FileStream fsLog;
                // File.Create runs only when the file is missing, and FileMode.Append otherwise,
                // so earlier lines are always kept.
                if (!File.Exists(caminho + "\\Log_" + tipo + "_" + DateTime.Now.ToString("dd.MM") + ".txt"))
                    fsLog = File.Create(caminho + "\\Log_" + tipo + "_" + DateTime.Now.ToString("dd.MM") + ".txt");
                else
                    fsLog = File.Open(caminho + "\\Log_" + tipo + "_" + DateTime.Now.ToString("dd.MM") + ".txt", FileMode.Append);

                StreamWriter strLogWriter = new StreamWriter(fsLog);

                if (gravaHorario)
                    strLog = DateTime.Now.ToString("HH:mm:ss:fff") + " - " + informacao;
                else
                    strLog = informacao;

                strLogWriter.WriteLine(strLog);

                if (OnNotificaEvento != null)
                {
                    Evento = new OnUpdateLabelEventArgsBI(DateTime.Now.ToString("HH:mm:ss:fff") + " - " + informacao);
                    OnNotificaEvento(null, Evento);
                }

                strLogWriter.Close();
                fsLog.Close();
            }
            catch
            {
            }
        }

        public static void GravarLog(string tipo, List<string> lstInformacao, bool gravaHorario)
        {
            try
            {
                string caminho;
                
                caminho = Application.StartupPath + "\\LOG";

                var strLog = new StringBuilder();

                if (!System.IO.Directory.Exists(caminho))
                {
                    System.IO.Directory.CreateDirectory(caminho);
                }

                FileStream fsLog;
                if (!File.Exists(caminho + "\\Log_" + tipo + "_" + DateTime.Now.ToString("dd.MM") + ".txt"))
                    fsLog = File.Create(caminho + "\\Log_" + tipo + "_" + DateTime.Now.ToString("dd.MM") + ".txt");
                else
                    fsLog = File.Open(caminho + "\\Log_" + tipo + "_" + DateTime.Now.ToString("dd.MM") + ".txt", FileMode.Append);

                StreamWriter strLogWriter = new StreamWriter(fsLog);

                // For this type the caller's list is changed in place: its first item gets a time
                // prefix, so with gravaHorario also true it carries two; an empty list throws here
                // and no text is written.
                if (tipo == "Erro_Arquivo_Customizado")
                {
                    lstInformacao[0] = DateTime.Now.ToString("HH:mm:ss:fff") + " - " + lstInformacao[0];
                }

                foreach (var item in lstInformacao)
                {
                    if (gravaHorario)
                        strLog.AppendLine(DateTime.Now.ToString("HH:mm:ss:fff") + " - " + item);
                    else
                        strLog.AppendLine(item);
                }

                // The built text already ends in a newline, so WriteLine leaves an empty line
                // after each batch.
                strLogWriter.WriteLine(strLog);

                if (OnNotificaEvento != null)
                {
                    OnUpdateLabelEventArgsBI Evento = new OnUpdateLabelEventArgsBI(DateTime.Now.ToString("HH:mm:ss:fff") + " - " + "!!!Informação!!!");
                    OnNotificaEvento(null, Evento);
                }

                strLogWriter.Close();
                fsLog.Close();
            }
            catch (Exception)
            {
            }
        }
    }

    
}
