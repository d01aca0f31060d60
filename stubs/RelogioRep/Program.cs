// Stand-in for the REP time clock: console host of SimuladorRepPlus (see SimuladorRep.cs and
// SimuladorRepPlus.cs), which answers REP and REP Plus connections alike.
//   mono RelogioRep.exe [--porta 51000] [--marcacoes PIS,PIS,...] [--papel 1,1] [--chave 16-char-key]
//                       [--empregador CNPJ,RAZAO SOCIAL]
// Each --marcacoes PIS becomes one punch in the record memory at start; --papel sets the status of
// printer 1 and 2 (0 no paper, 1 paper, 2 not installed), on the REP and the REP Plus side alike;
// --empregador registers an employer at start, as a REP Plus in use has (employees are refused
// without one). Runs until killed.
using System;
using System.Threading;

namespace Stubs.RelogioRep
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int porta = 51000;
            string marcacoes = null, papel = null, chave = null, empregador = null;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--porta": porta = int.Parse(args[i + 1]); break;
                    case "--marcacoes": marcacoes = args[i + 1]; break;
                    case "--papel": papel = args[i + 1]; break;
                    case "--chave": chave = args[i + 1]; break;
                    case "--empregador": empregador = args[i + 1]; break;
                }
            }
            SimuladorRepPlus simulador = new SimuladorRepPlus(porta);
            simulador.Evento += texto => Console.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " " + texto);
            if (chave != null)
            {
                simulador.Chave = chave;
            }
            if (empregador != null)
            {
                string[] dados = empregador.Split(new[] { ',' }, 2);
                simulador.CadastrarEmpregador(dados[0], dados[1]);
            }
            if (papel != null)
            {
                string[] status = papel.Split(',');
                simulador.Impressora1 = byte.Parse(status[0]);
                simulador.Impressora2 = byte.Parse(status[1]);
                // The same states in REP Plus codes: 0 no paper, 7 paper, 1 not installed.
                byte[] repPlus = { 0, 7, 1 };
                simulador.StatusPapel1 = repPlus[simulador.Impressora1];
                simulador.StatusPapel2 = repPlus[simulador.Impressora2];
            }
            if (marcacoes != null)
            {
                foreach (string pis in marcacoes.Split(','))
                {
                    simulador.Marcar(pis.Trim());
                }
            }
            Console.WriteLine("Relógio REP simulado em 127.0.0.1:" + simulador.Porta + ", relógio " + simulador.Relogio.ToString("dd/MM/yy HH:mm:ss"));
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
