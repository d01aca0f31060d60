using System;
using System.Configuration;
using System.Net.Configuration;
using Stubs.Smtp;

namespace CyneNia.Exemplo
{
    /// <summary>
    /// Exemplo: chama alguns utilitários do CyneNia. O email vai para um servidor SMTP de teste no loopback,
    /// e o OutLook (substituto) grava o email enviado na pasta OUTLOOK_STANDIN_DIR (padrão: ./Outlook).
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            Console.WriteLine("CPF 529.982.247-25 válido: " + Cpf.ValidarCpf("529.982.247-25"));
            Console.WriteLine("CNPJ 11.222.333/0001-81 válido: " + Cnpj.ValidarCnpj("11.222.333/0001-81"));
            Console.WriteLine("Valor: " + Valor.FormatarValor(1234567.891m));
            Console.WriteLine("Hora: " + Hora.FormatarHora(8.5, 2));
            Console.WriteLine("Data: " + Data.FormatarDataNumerico(20101229));
            Console.WriteLine("MD5: " + EncodeString.Encode("abc"));

            using (ServidorSmtp servidor = new ServidorSmtp())
            {
                // A porta SMTP que o App.config (system.net/mailSettings/smtp) daria
                ((SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp")).Network.Port = servidor.Porta;
                string erro = Email.EnviarEmail("ponto@exemplo.com.br", "rh@exemplo.com.br", "", "Teste", "<b>Olá</b>",
                                                "127.0.0.1", "usuario", "senha");
                Console.WriteLine("Email: " + (erro == "" ? "enviado" : erro) + ", recebidos: " + servidor.Mensagens.Count);
            }

            string retorno = EmailOutLook.AbrirEmailOutLook("rh@exemplo.com.br", "Teste", "<b>Olá</b>", false);
            Console.WriteLine("OutLook: " + (retorno == "" ? "enviado" : retorno));
        }
    }
}
