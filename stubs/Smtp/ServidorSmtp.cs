// Stand-in for an SMTP server (the mail server that CyneNia.Email sends to): a small receiver on a loopback
// ephemeral port that accepts every message and keeps its envelope (MAIL/RCPT lines) and data, so that a run
// or a test can see what was sent. The sender is pointed at Porta through system.net/mailSettings/smtp.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Stubs.Smtp
{
    public class ServidorSmtp : IDisposable
    {
        private readonly TcpListener _ouvinte = new TcpListener(IPAddress.Loopback, 0);

        public List<string> Mensagens { get; } = new List<string>();

        public int Porta { get; }

        public ServidorSmtp()
        {
            _ouvinte.Start();
            Porta = ((IPEndPoint)_ouvinte.LocalEndpoint).Port;
            new Thread(Aceitar) { IsBackground = true }.Start();
        }

        private void Aceitar()
        {
            try
            {
                while (true)
                {
                    TcpClient cliente = _ouvinte.AcceptTcpClient();
                    new Thread(() => Atender(cliente)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        private void Atender(TcpClient cliente)
        {
            using (cliente)
            {
                NetworkStream stream = cliente.GetStream();
                StreamReader leitor = new StreamReader(stream, Encoding.ASCII);
                StreamWriter escritor = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
                StringBuilder envelope = new StringBuilder();
                string linha;

                escritor.WriteLine("220 localhost SMTP");
                while ((linha = leitor.ReadLine()) != null)
                {
                    // Every command but DATA and QUIT gets 250 OK, unknown ones included, and DATA
                    // is taken even with no MAIL or RCPT before it, while an SMTP server answers
                    // an unknown command with 500 and DATA out of sequence with 503.
                    string comando = linha.Length > 4 ? linha.Substring(0, 4).ToUpperInvariant() : linha.ToUpperInvariant();
                    if (comando == "DATA")
                    {
                        escritor.WriteLine("354 End data with <CR><LF>.<CR><LF>");
                        while ((linha = leitor.ReadLine()) != null && linha != ".")
                            envelope.Append(linha.StartsWith(".") ? linha.Substring(1) : linha).Append("\r\n");
                        lock (Mensagens)
                            Mensagens.Add(envelope.ToString());
                        envelope.Clear();
                        escritor.WriteLine("250 OK");
                    }
                    else if (comando == "QUIT")
                    {
                        escritor.WriteLine("221 Bye");
                        break;
                    }
                    else
                    {
                        if (comando == "MAIL" || comando == "RCPT")
                            envelope.Append(linha).Append("\r\n");
                        escritor.WriteLine("250 OK");
                    }
                }
            }
        }

        public void Dispose()
        {
            _ouvinte.Stop();
        }
    }
}
