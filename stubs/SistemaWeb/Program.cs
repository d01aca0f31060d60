// Stand-in for the web system: console host of ServidorWeb (see ServidorWeb.cs).
//   mono SistemaWeb.exe [--porta 8080] [--pasta recebidos]
// Prints each received JSON with its path and saves it in the folder. Runs until killed.
using System;
using System.Threading;

namespace Stubs.SistemaWeb
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int porta = 8080;
            string pasta = "recebidos";
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--porta": porta = int.Parse(args[i + 1]); break;
                    case "--pasta": pasta = args[i + 1]; break;
                }
            }
            ServidorWeb servidor = new ServidorWeb(porta, pasta);
            servidor.Recebido += (caminho, json) => Console.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " " + caminho + " " + json);
            Console.WriteLine("Sistema web simulado em http://127.0.0.1:" + servidor.Porta + "/, gravando em " + pasta);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
