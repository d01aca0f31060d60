/*
 * Carries a notification text and an import count as event data; both are set at construction and
 * exposed only through get-only properties.
 */
using System;

namespace BrimeNo.GerenciadorRep.Da
{
    public class NotificarMigraAccessSqlServerEventArgs : EventArgs
    {
        private string _notificacao;
        private int _qtdImport;

        public NotificarMigraAccessSqlServerEventArgs(string notificacao, int qtdImport)
        {
            _notificacao = notificacao;
            _qtdImport = qtdImport;
        }
        public string notificacao
        {
            get
            {
                return _notificacao;
            }
        }
        public int qtdImport
        {
            get
            {
                return _qtdImport;
            }
        }

    }
}
