/*
 * Runs a fixed series of CyneNia calls and reports each one through Passo, which prints the result
 * and latches a shared failure flag that Main turns into the exit code. The mail checks must run
 * inside the test server's using block, after the port override, because the server counts the
 * messages there. The registry steps write, read, delete and reread the same key, in that order.
 */
using System;
using System.Configuration;
using System.Net.Configuration;
using CyneNia;
using Stubs.Smtp;

namespace CyneNia.Exemplo
{
    /// <summary>
    /// Exemplo: chama cada utilitário do CyneNia uma vez e imprime o resultado; sai com 1 quando algum falha.
    /// Os emails vão para um servidor SMTP de teste no loopback (o anexo de arquivo é o 1º argumento, ou este
    /// programa), o OutLook (substituto) grava emails e contatos na pasta OUTLOOK_STANDIN_DIR (padrão: ./Outlook)
    /// e o registro, no Mono, fica em arquivos sob ~/.mono/registry.
    /// </summary>
    class Program
    {
        private static bool _falhou;

        /// <summary>
        /// A false certo appends the "(falhou)" mark; the flag is OR-ed, so once any step fails the
        /// exit code stays 1.
        /// </summary>
        private static void Passo(string nome, object resultado, bool certo)
        {
            Console.WriteLine(nome + ": " + resultado + (certo ? "" : "  (falhou)"));
            _falhou |= !certo;
        }

        static int Main(string[] args)
        {
            bool r;
            // r is assigned inside the argument list so that the printed value and the pass check
            // use the same result; a negated check means the invalid number must be rejected.
            Passo("CPF 529.982.247-25 válido", r = Cpf.ValidarCpf("529.982.247-25"), r);
            Passo("CPF 529.982.247-24 válido", r = Cpf.ValidarCpf("529.982.247-24"), !r);
            Passo("CNPJ 11.222.333/0001-81 válido", r = Cnpj.ValidarCnpj("11.222.333/0001-81"), r);
            Passo("CNPJ 11.222.333/0001-80 válido", r = Cnpj.ValidarCnpj("11.222.333/0001-80"), !r);
            // Formatting steps pass true, so only their printed output shows whether they are
            // right.
            Passo("Valor", Valor.FormatarValor(1234567.891m), true);
            Passo("EliminarMascaraValor 1.234.567,89", Valor.EliminarMascaraValor("1.234.567,89"), true);
            Passo("Hora", Hora.FormatarHora(8.5, 2), true);
            Passo("HoraFormatadaParaDouble 08:30", Hora.HoraFormatadaParaDouble("08:30"), true);
            Passo("Data", Data.FormatarDataNumerico(20101229), true);
            // The span runs from 29 Dec 08:00 to 1 Jan 10:05, across a year boundary: 3 days, 2 h
            // and 5 min apart.
            DateTime inicio = new DateTime(2010, 12, 29, 8, 0, 0), fim = new DateTime(2011, 1, 1, 10, 5, 0);
            Passo("Diferença " + inicio + " a " + fim, Data.RetornarDiferencaDias(inicio, fim) + " dias, "
                  + Data.RetornarDiferencaHoras(inicio, fim) + " horas", true);
            Passo("MD5", EncodeString.Encode("abc"), true);
            string cifrado = Criptografia.Criptografar("senha do banco", "chave");
            string decifrado = Criptografia.Descriptografar(cifrado, "chave");
            // Round trip: the step passes only when decrypting with the same key gives back the
            // original text.
            Passo("Criptografia", cifrado + " -> " + decifrado, decifrado == "senha do banco");
            Passo("Estados", string.Join(", ", EstadosBrasil.RetornarEstados()), true);
            Passo("IP 127.0.0.1 válido", r = NumeroIP.ValidarNumeroIp("127.0.0.1"), r);
            Passo("Email rh@exemplo.com.br válido", r = Email.ValidarEnderecoEmail("rh@exemplo.com.br"), r);

            using (ServidorSmtp servidor = new ServidorSmtp())
            {
                // A porta SMTP que o App.config (system.net/mailSettings/smtp) daria
                ((SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp")).Network.Port = servidor.Porta;
                string erro = Email.EnviarEmail("ponto@exemplo.com.br", "rh@exemplo.com.br", "", "Teste", "<b>Olá</b>",
                                                "127.0.0.1", "usuario", "senha");
                Passo("Email", erro == "" ? "enviado" : erro, erro == "");
                erro = Email.EnviarEmailComAnexo("ponto@exemplo.com.br", "rh@exemplo.com.br", "", "Anexo", "Segue",
                                                 "127.0.0.1", "usuario", "senha", new byte[] { 1, 2, 3 }, "dados.bin");
                Passo("Email com anexo", erro == "" ? "enviado" : erro, erro == "");
                // The file attached is the first argument when one is given, else this program's
                // own assembly file, which is on disk.
                string arquivo = args.Length > 0 ? args[0] : typeof(Program).Assembly.Location;
                erro = Email.EnviarEmailComArquivoAnexo("ponto@exemplo.com.br", "rh@exemplo.com.br", "", "Arquivo", "Segue",
                                                        "127.0.0.1", "usuario", "senha", arquivo, System.IO.Path.GetFileName(arquivo));
                Passo("Email com arquivo " + arquivo, erro == "" ? "enviado" : erro, erro == "");
                // There were three sends above, so a count of three means each one reached the
                // server; the count is read before Dispose stops the server.
                Passo("Recebidos pelo SMTP", servidor.Mensagens.Count, servidor.Mensagens.Count == 3);
            }

            string retorno = EmailOutLook.AbrirEmailOutLook("rh@exemplo.com.br", "Teste", "<b>Olá</b>", false);
            Passo("OutLook", retorno == "" ? "enviado" : retorno, retorno == "");
            // Only the last argument changes, from false to true; the step still expects an empty
            // return.
            retorno = EmailOutLook.AbrirEmailOutLook("rh@exemplo.com.br", "Rascunho", "<b>Olá</b>", true);
            Passo("OutLook na tela", retorno == "" ? "mostrado" : retorno, retorno == "");
            retorno = ContatoOutlook.AtualizarContatoOutLook("Ana Souza", "ana@exemplo.com.br");
            Passo("Contato OutLook", retorno == "" ? "salvo" : retorno, retorno == "");

            retorno = RegistroWindows.IniciarPrograma("CyneNiaExemplo", typeof(Program).Assembly.Location, true);
            Passo("Iniciar com o Windows", retorno == "" ? "gravado" : retorno, retorno == "");
            // Same program name with enabled false, which per the step name removes the entry
            // written above, so no path is given.
            retorno = RegistroWindows.IniciarPrograma("CyneNiaExemplo", "", false);
            Passo("Não iniciar com o Windows", retorno == "" ? "excluído" : retorno, retorno == "");
            RegistroWindows.RegistrarParametro("CyneNiaExemplo", "Coletor", "Porta", "3000");
            retorno = RegistroWindows.RetornarParametro("CyneNiaExemplo", "Coletor", "Porta");
            Passo("Parâmetro Porta gravado", retorno, retorno == "3000");
            // Deletes the whole Coletor section, so rereading Porta must return an empty string.
            RegistroWindows.ExcluirParametro("CyneNiaExemplo", "Coletor");
            retorno = RegistroWindows.RetornarParametro("CyneNiaExemplo", "Coletor", "Porta");
            Passo("Parâmetro Porta excluído", retorno == "" ? "(vazio)" : retorno, retorno == "");

            // Returns 0 only when every Passo call passed.
            return _falhou ? 1 : 0;
        }
    }
}
