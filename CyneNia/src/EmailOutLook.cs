using System;
using Microsoft.Office.Interop.Outlook;

namespace CyneNia
{
    public class EmailOutLook
    {
        #region Métodos Estáticos
        /// <summary>
        /// Método que abre o Email do OutLooK já digitado os dados
        /// </summary>
        /// <param name="para">Email de envio</param>
        /// <param name="assunto">Assunto do email</param>
        /// <param name="conteudo">Conteudo do email</param>
        /// <param name="abrirOutLook">Boolean mostrar a tela do OutLook (true) ou enviar direto</param>
        /// <returns></returns>
        public static string AbrirEmailOutLook(string para, string assunto, string conteudo, bool abrirOutLook)
        {
            // An empty string means success. Otherwise this holds the exception message.
            string _retorno = "";

            // Failures while starting Outlook or creating the item happen outside the try block
            // and reach the caller.
            Application _email = new Application();
            MailItem _item = (MailItem)_email.CreateItem(OlItemType.olMailItem);
            try
            {
                _item.To = para;
                _item.Subject = assunto;
                _item.HTMLBody = conteudo;
                _item.BodyFormat = OlBodyFormat.olFormatHTML;
                
                if (abrirOutLook)
                {
                    // Display(false) opens the window non-modally, so the method returns without
                    // waiting for the user.
                    _item.Display(false);
                }
                else
                {
                    _item.Send();
                }
            }
            catch (System.Exception erro)
            {
                _retorno = erro.Message.ToString();
            }
            
            _item = null;
            _email = null;

            return _retorno;
        }
        #endregion
    }
}
