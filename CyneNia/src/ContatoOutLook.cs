using System;
using Microsoft.Office.Interop.Outlook;

namespace CyneNia
{
    /// <summary>
    /// Classe para uso do OutLook - Contatos
    /// </summary>
    public class ContatoOutlook
    {
        #region Métodos Estáticos
        /// <summary>
        /// Método que salva/gerar contato no OutLook
        /// </summary>
        /// <param name="nome">Nome que aparecerá na agenda de contatos e email (nome do contato)</param>
        /// <param name="email">Endereço de email do contato</param>
        /// <returns></returns>
        public static string AtualizarContatoOutLook(string nome, string email)
        {
            string _Retorno = "";

            Microsoft.Office.Interop.Outlook.Application _AppOutLook = new Microsoft.Office.Interop.Outlook.Application();
            MAPIFolder _Folder = _AppOutLook.Session.GetDefaultFolder(OlDefaultFolders.olFolderContacts);
            ContactItem _Contato = (ContactItem)_Folder.Items.Add(OlItemType.olContactItem);

            _Contato.FullName = nome.Trim().ToString();
            _Contato.Email1Address = email.Trim().ToString();

            try
            {
                _Contato.Save();

                return "";
            }
            catch (System.Exception erro)
            {
                _Retorno = erro.Message.ToString();
                return _Retorno;
            }
        }
        #endregion
    }

}
