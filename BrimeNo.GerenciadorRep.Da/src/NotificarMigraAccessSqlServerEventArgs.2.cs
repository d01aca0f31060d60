/*
 * Event arguments carrying a notification text and an import count, both set once by the
 * constructor and exposed only through read-only properties.
 */
using System;
using System.Data.SqlClient;

using BrimeNo.GerenciadorRep.Da.Conexao;
using BrimeNo.GerenciadorRep.Bi.Entidade;
using BrimeNo.GerenciadorRep.Ferramentas;

using System.Data.OleDb;
using System.Data.Common;

namespace BrimeNo.GerenciadorRep.Da
{
    public class NotificarMigraAccessSqlServerEventArgs : System.EventArgs
    {
        private String _notificacao;
        /// <summary>
        /// Count supplied by whoever raises the event; nothing here checks its range.
        /// </summary>
        private int _qtdImport;

        public NotificarMigraAccessSqlServerEventArgs(String notificacao, int qtdImport)
        {
            _notificacao = notificacao;
            _qtdImport = qtdImport;
        }

        public String notificacao { get { return _notificacao; } }
        public int qtdImport { get { return _qtdImport; } }
    }

    
}
