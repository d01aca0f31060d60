using System;
using System.IO;
using System.Net.Mail;
using System.Net.Mime;
using System.Text.RegularExpressions;

namespace CyneNia
{
    /// <summary>
    /// Classe que disponibiliza métodos para envio de emails
    /// </summary>
    public class Email
    {
        #region Métodos Estáticos
        /// <summary>
        /// Método que envia um email, com ou sem cópia oculta (Cco)
        /// </summary>
        /// <param name="de">Endereço Email: de origem</param>
        /// <param name="para">Endereço Email: para quem será enviado (podendo ser > que 1 endereco separados por ';')</param>
        /// <param name="cco">Endereço Email: cópia do email</param>
        /// <param name="assunto">Assunto do Email</param>
        /// <param name="conteudo">Coteúdo do Email</param>
        /// <param name="smtp">Endereço do SMTP do email</param>
        /// <param name="usuario">Usuário de acesso do email</param>
        /// <param name="senha">Senha de acesso do email</param>
        /// <returns></returns>
        public static string EnviarEmail(string de, string para, string cco, string assunto, string conteudo,
                                         string smtp, string usuario, string senha)
        {
            string _erro = "";

            //envia email
            MailMessage _email = new MailMessage();
            _email.From = new MailAddress(de);

            string[] _para = para.Split(';');
            for (int y = 0; y < _para.Length; y++)
            {
                _email.To.Add(_para[y]);
            }
            _email.Subject = assunto;
            _email.Body = conteudo;
            _email.IsBodyHtml = true;

            if (!string.IsNullOrEmpty(cco)) _email.Bcc.Add(cco);
            
            SmtpClient _SmtpClient = new SmtpClient(smtp);
            _SmtpClient.Credentials = new System.Net.NetworkCredential(usuario, senha);

            try
            {
                _SmtpClient.Send(_email);
                _email.Dispose();
            }
            catch (SmtpException e)
            {
                Exception _e = e;
                while (_e != null)
                {
                    _erro += _e.ToString();
                    _e = _e.InnerException;
                }
            }

            return _erro;
        }

        /// <summary>
        /// Método que envia um email com anexo oriundo de um array de bytes
        /// </summary>
        /// <param name="de">Endereço Email: de origem</param>
        /// <param name="para">Endereço Email: para quem será enviado (podendo ser > que 1 endereco separados por ';')</param>
        /// <param name="cco">Endereço Email: cópia do email</param>
        /// <param name="assunto">Assunto do Email</param>
        /// <param name="conteudo">Coteúdo do Email</param>
        /// <param name="smtp">Endereço do SMTP do email</param>
        /// <param name="usuario">Usuário de acesso do email</param>
        /// <param name="senha">Senha de acesso do email</param>
        /// <param name="anexo">Array de bytes do anexo</param>
        /// <param name="nomeAnexo">Nome do anexo (nome do arquivo)</param>
        /// <returns></returns>
        public static string EnviarEmailComAnexo(string de, string para, string cco, string assunto, string conteudo,
                                         string smtp, string usuario, string senha, byte[] anexo, string nomeAnexo)
        {
            string _erro = "";

            //envia email
            MailMessage _email = new MailMessage();
            _email.From = new MailAddress(de);

            string[] _para = para.Split(';');
            for (int y = 0; y < _para.Length; y++)
            {
                _email.To.Add(_para[y]);
            }
            _email.Subject = assunto;
            _email.Body = conteudo;
            _email.IsBodyHtml = true;

            if (!string.IsNullOrEmpty(cco)) _email.Bcc.Add(cco);

            //adiciona anexo
            if (anexo.Length > 0)
            {
                if (!string.IsNullOrEmpty(nomeAnexo))
                {
                    System.IO.MemoryStream stream = new System.IO.MemoryStream(anexo);
                    System.Net.Mime.ContentType ct = new System.Net.Mime.ContentType();
                    ct.MediaType = "application/octet-stream";
                    ct.Name = nomeAnexo;
                    _email.Attachments.Add(new System.Net.Mail.Attachment(stream, ct));
                }
            }


            SmtpClient _SmtpClient = new SmtpClient(smtp);
            _SmtpClient.Credentials = new System.Net.NetworkCredential(usuario, senha);

            try
            {
                _SmtpClient.Send(_email);
                _email.Dispose();
            }
            catch (SmtpException e)
            {
                Exception _e = e;
                while (_e != null)
                {
                    _erro += _e.ToString();
                    _e = _e.InnerException;
                }
            }

            return _erro;
        }

        /// <summary>
        /// Método que envia um email com anexo oriundo do sistema de arquivos
        /// </summary>
        /// <param name="de">Endereço Email: de origem</param>
        /// <param name="para">Endereço Email: para quem será enviado (podendo ser > que 1 endereco separados por ';')</param>
        /// <param name="cco">Endereço Email: cópia do email</param>
        /// <param name="assunto">Assunto do Email</param>
        /// <param name="conteudo">Coteúdo do Email</param>
        /// <param name="smtp">Endereço do SMTP do email</param>
        /// <param name="usuario">Usuário de acesso do email</param>
        /// <param name="senha">Senha de acesso do email</param>
        /// <param name="localAnexo">Local do anexo no sistema de arquivos</param>
        /// <param name="nomeAnexo">Nome do anexo (nome do arquivo)</param>
        /// <returns></returns>
        public static string EnviarEmailComArquivoAnexo(string de, string para, string cco, string assunto, string conteudo,
                                         string smtp, string usuario, string senha, string localAnexo, string nomeAnexo)
        {
            string _erro = "";

            //envia email
            MailMessage _email = new MailMessage();
            _email.From = new MailAddress(de);

            string[] _para = para.Split(';');
            for (int y = 0; y < _para.Length; y++)
            {
                _email.To.Add(_para[y]);
            }
            _email.Subject = assunto;
            _email.Body = conteudo;
            _email.IsBodyHtml = true;

            if (!string.IsNullOrEmpty(cco)) _email.Bcc.Add(cco);

            //adiciona anexo
            if (!string.IsNullOrEmpty(localAnexo))
            {
                if (!string.IsNullOrEmpty(nomeAnexo))
                {
                    System.Net.Mail.Attachment _attachment = new Attachment(localAnexo) { Name = nomeAnexo };
                    _email.Attachments.Add(_attachment);
                }
            }


            SmtpClient _SmtpClient = new SmtpClient(smtp);
            _SmtpClient.Credentials = new System.Net.NetworkCredential(usuario, senha);

            try
            {
                _SmtpClient.Send(_email);
                _email.Dispose();
            }
            catch (SmtpException e)
            {
                Exception _e = e;
                while (_e != null)
                {
                    _erro += _e.ToString();
                    _e = _e.InnerException;
                }
            }

            return _erro;
        }

        /// <summary>
        /// Método que valida o formato de um endereço de email
        /// </summary>
        /// <param name="email">String do endereço de email</param>
        /// <returns></returns>
        public static bool ValidarEnderecoEmail(string email)
        {
            if (email == null)
                return false;

            int arroba1 = email.IndexOf('@');
            int arroba2 = email.LastIndexOf('@');

            //Email inválido caso possua mais de um arroba 
            if (arroba1 > 0 && arroba2 == arroba1 && arroba1 < email.Length - 1)
            {
                return Regex.IsMatch(email, @"^[^@\s]+@[\w-]+(\.[\w-]+)+\z");
            }

            return false;
        }
        #endregion
    }
}
