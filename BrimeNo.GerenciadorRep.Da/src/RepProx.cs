/*
 * Declares a repository over RepBase that has only an empty parameterless constructor.
 */
using System.Data.Common;
using BrimeNo.GerenciadorRep.Da.Conexao;
using BrimeNo.GerenciadorRep.Bi.Entidade;
using System.Data.OleDb;

namespace BrimeNo.GerenciadorRep.Da
{
    public class RepProx : RepBase
    {
        #region Construtores
        public RepProx()
        { }
        #endregion
    }
}
