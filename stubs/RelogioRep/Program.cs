// Stand-in for the REP time clock: console host of SimuladorRep (see SimuladorRep.cs).
//   mono RelogioRep.exe [--porta 51000] [--marcacoes PIS,PIS,...] [--papel 1,1] [--chave 16-char-key]
// Each --marcacoes PIS becomes one punch in the record memory at start; --papel sets the status of
// printer 1 and 2 (0 no paper, 1 paper, 2 not installed). Runs until killed.
using System;
using System.Threading;

namespace Stubs.RelogioRep
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int porta = 51000;
            string marcacoes = null, papel = null, chave = null;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--porta": porta = int.Parse(args[i + 1]); break;
                    case "--marcacoes": marcacoes = args[i + 1]; break;
                    case "--papel": papel = args[i + 1]; break;
                    case "--chave": chave = args[i + 1]; break;
                }
            }
            SimuladorRep simulador = new SimuladorRep(porta);
            simulador.Evento += texto => Console.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " " + texto);
            if (chave != null)
            {
                simulador.Chave = chave;
            }
            if (papel != null)
            {
                string[] status = papel.Split(',');
                simulador.Impressora1 = byte.Parse(status[0]);
                simulador.Impressora2 = byte.Parse(status[1]);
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
