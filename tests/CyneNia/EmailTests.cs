/*
 * Sends three messages through a local SMTP listener: a plain one, one with an attachment from
 * bytes, and one with an attachment from a file. It then checks that each one arrives, in the
 * order sent, with its recipients and Base64 content. It checks address validation on malformed
 * and null input. It also checks the EmailOutLook and ContatoOutlook calls by reading the items
 * they write under the folder named in OUTLOOK_STANDIN_DIR.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net.Configuration;
using CyneNia;
using Stubs.Smtp;
using Xunit;

namespace Brimeno.Tests.CyneNia
{
    public class EmailTests
    {
        [Fact]
        public void EnviaEmailSimplesComAnexoEComArquivo()
        {
            // A fresh GUID folder per run keeps the attachment file from clashing with other runs,
            // and the finally block removes the whole tree.
            string pasta = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(pasta);
            string arquivo = Path.Combine(pasta, "espelho.txt");
            File.WriteAllText(arquivo, "espelho de ponto");
            try
            {
                // Disposing the server after the sends stops the listener even when an assertion
                // fails.
                using (ServidorSmtp servidor = new ServidorSmtp())
                {
                    // the port an App.config would give in system.net/mailSettings/smtp
                    ((SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp")).Network.Port = servidor.Porta;

                    // An empty string means success for these methods; any other text is the
                    // failure message. Two recipients in the To list, separated by a semicolon,
                    // plus one copy address give three RCPT lines.
                    Assert.Equal("", Email.EnviarEmail("ponto@exemplo.com.br", "a@exemplo.com.br;b@exemplo.com.br", "c@exemplo.com.br",
                                                       "Simples", "<b>corpo</b>", "127.0.0.1", "usuario", "senha"));
                    Assert.Equal("", Email.EnviarEmailComAnexo("ponto@exemplo.com.br", "a@exemplo.com.br", "", "Bytes", "corpo",
                                                               "127.0.0.1", "usuario", "senha", new byte[] { 1, 2, 3 }, "dados.bin"));
                    Assert.Equal("", Email.EnviarEmailComArquivoAnexo("ponto@exemplo.com.br", "a@exemplo.com.br", "", "Arquivo", "corpo",
                                                                      "127.0.0.1", "usuario", "senha", arquivo, "espelho.txt"));

                    // Messages are captured in arrival order, so index 0 is the plain mail, 1 the
                    // byte attachment and 2 the file attachment.
                    Assert.Equal(3, servidor.Mensagens.Count);
                    string simples = servidor.Mensagens[0];
                    Assert.Contains("RCPT TO:<a@exemplo.com.br>", simples);
                    Assert.Contains("RCPT TO:<b@exemplo.com.br>", simples);
                    Assert.Contains("RCPT TO:<c@exemplo.com.br>", simples);
                    Assert.Contains("Subject: Simples", simples);
                    Assert.Contains("dados.bin", servidor.Mensagens[1]);
                    // Attachments travel Base64-encoded, so the raw bytes are checked in that form
                    // inside the captured message text.
                    Assert.Contains(Convert.ToBase64String(new byte[] { 1, 2, 3 }), servidor.Mensagens[1]);
                    Assert.Contains("espelho.txt", servidor.Mensagens[2]);
                    Assert.Contains(Convert.ToBase64String(File.ReadAllBytes(arquivo)), servidor.Mensagens[2]);
                }
            }
            finally
            {
                Directory.Delete(pasta, true);
            }
        }

        [Fact]
        public void ValidaEnderecoEmail()
        {
            Assert.True(Email.ValidarEnderecoEmail("rh@exemplo.com.br"));
            // A doubled @, an empty local part, a domain without a dot and null are each rejected
            // rather than throwing.
            Assert.False(Email.ValidarEnderecoEmail("rh@@exemplo.com"));
            Assert.False(Email.ValidarEnderecoEmail("@exemplo.com"));
            Assert.False(Email.ValidarEnderecoEmail("rh@exemplo"));
            Assert.False(Email.ValidarEnderecoEmail(null));
        }

        [Fact]
        public void EnviaEmailESalvaContatoNoOutLook()
        {
            string pasta = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            // The variable is set before any call, because the item files are written beneath this
            // folder.
            Environment.SetEnvironmentVariable("OUTLOOK_STANDIN_DIR", pasta);
            try
            {
                Assert.Equal("", EmailOutLook.AbrirEmailOutLook("rh@exemplo.com.br", "Ponto", "<b>corpo</b>", false));
                // The last argument picks the outcome: false lands the item in Sent, true in
                // Displayed.
                Assert.Equal("", EmailOutLook.AbrirEmailOutLook("rh@exemplo.com.br", "Rascunho", "corpo", true));
                Assert.Equal("", ContatoOutlook.AtualizarContatoOutLook(" Ana Maria Souza ", " ana@exemplo.com.br "));

                string enviado = File.ReadAllText(Directory.GetFiles(Path.Combine(pasta, "Sent")).Single());
                Assert.Contains("To: rh@exemplo.com.br\r\nSubject: Ponto\r\nBodyFormat: olFormatHTML\r\n\r\n<b>corpo</b>", enviado);
                Assert.Contains("Subject: Rascunho", File.ReadAllText(Directory.GetFiles(Path.Combine(pasta, "Displayed")).Single()));
                // The contact's name and address are stored trimmed of their surrounding spaces.
                Assert.Equal("FullName: Ana Maria Souza\r\nEmail1Address: ana@exemplo.com.br\r\n",
                             File.ReadAllText(Directory.GetFiles(Path.Combine(pasta, "Contacts")).Single()));
            }
            finally
            {
                // The variable is cleared first so later tests in the process do not write into a
                // deleted folder.
                Environment.SetEnvironmentVariable("OUTLOOK_STANDIN_DIR", null);
                if (Directory.Exists(pasta))
                    Directory.Delete(pasta, true);
            }
        }
    }
}
