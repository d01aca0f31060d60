// Stand-in for the web system that Brimeno.exe (acesso) posts to through siin.dll: a small
// HTTP/1.0 server on loopback. Every POST is a form; the value of its "events" or "eventos" field
// (a JSON array) is kept, with the request path, and saved as a file in the given folder; the
// answer is always "OK".
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Stubs.SistemaWeb
{
    public class ServidorWeb : IDisposable
    {
        private readonly TcpListener _ouvinte;
        private readonly string _pasta;
        private int _contador;

        public ServidorWeb(int porta, string pasta)
        {
            _pasta = pasta;
            if (_pasta != null)
            {
                Directory.CreateDirectory(_pasta);
            }
            _ouvinte = new TcpListener(IPAddress.Loopback, porta);
            _ouvinte.Start();
            Porta = ((IPEndPoint)_ouvinte.LocalEndpoint).Port;
            new Thread(Aceitar) { IsBackground = true }.Start();
        }

        public int Porta { get; private set; }

        /// <summary>
        /// Each received JSON with the path it was posted to, in arrival order.
        /// </summary>
        public List<KeyValuePair<string, string>> Recebidos { get; } = new List<KeyValuePair<string, string>>();

        public event Action<string, string> Recebido;

        private void Aceitar()
        {
            while (true)
            {
                TcpClient cliente;
                try
                {
                    cliente = _ouvinte.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                new Thread(() => Atender(cliente)) { IsBackground = true }.Start();
            }
        }

        private void Atender(TcpClient cliente)
        {
            using (cliente)
            {
                try
                {
                    NetworkStream fluxo = cliente.GetStream();
                    MemoryStream pedido = new MemoryStream();
                    byte[] leitura = new byte[4096];
                    int fimCabecalho = -1, tamanho = 0, lidos;
                    // The body is read only up to Content-Length, so a request sent with chunked
                    // transfer coding and no Content-Length ends here with an empty body, whereas
                    // an HTTP/1.1 server must decode chunked bodies.
                    while ((fimCabecalho < 0 || pedido.Length < fimCabecalho + tamanho)
                        && (lidos = fluxo.Read(leitura, 0, leitura.Length)) > 0)
                    {
                        pedido.Write(leitura, 0, lidos);
                        if (fimCabecalho < 0)
                        {
                            string ate = Encoding.ASCII.GetString(pedido.ToArray());
                            int i = ate.IndexOf("\r\n\r\n", StringComparison.Ordinal);
                            if (i >= 0)
                            {
                                fimCabecalho = i + 4;
                                foreach (string linha in ate.Substring(0, i).Split(new[] { "\r\n" }, StringSplitOptions.None))
                                {
                                    if (linha.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                                    {
                                        // A Content-Length that is not a number throws here and
                                        // the connection closes with no answer at all, where an
                                        // HTTP/1.1 server answers 400.
                                        tamanho = int.Parse(linha.Substring(15).Trim());
                                    }
                                }
                            }
                        }
                    }
                    byte[] bytes = pedido.ToArray();
                    string primeiraLinha = Encoding.ASCII.GetString(bytes).Split('\r')[0];
                    string caminho = primeiraLinha.Split(' ')[1];
                    string corpo = Encoding.ASCII.GetString(bytes, fimCabecalho, Math.Min(tamanho, bytes.Length - fimCabecalho));
                    foreach (string campo in corpo.Split('&'))
                    {
                        int igual = campo.IndexOf('=');
                        if (igual < 0)
                        {
                            continue;
                        }
                        string nome = Decodificar(campo.Substring(0, igual));
                        if (nome == "events" || nome == "eventos")
                        {
                            Guardar(caminho, Decodificar(campo.Substring(igual + 1)));
                        }
                    }
                    byte[] resposta = Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\nContent-Type: text/plain\r\nContent-Length: 2\r\n\r\nOK");
                    fluxo.Write(resposta, 0, resposta.Length);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Form decoding: '+' is a space and %XX a byte; the bytes are UTF-8.
        /// </summary>
        private static string Decodificar(string texto)
        {
            return Uri.UnescapeDataString(texto.Replace('+', ' '));
        }

        private void Guardar(string caminho, string json)
        {
            lock (Recebidos)
            {
                Recebidos.Add(new KeyValuePair<string, string>(caminho, json));
                _contador++;
                if (_pasta != null)
                {
                    string nome = string.Format("{0:000000}_{1}.json", _contador, caminho.Trim('/').Replace('/', '_'));
                    File.WriteAllText(Path.Combine(_pasta, nome), json, new UTF8Encoding(false));
                }
            }
            Action<string, string> recebido = Recebido;
            if (recebido != null)
            {
                recebido(caminho, json);
            }
        }

        public void Dispose()
        {
            _ouvinte.Stop();
        }
    }
}
