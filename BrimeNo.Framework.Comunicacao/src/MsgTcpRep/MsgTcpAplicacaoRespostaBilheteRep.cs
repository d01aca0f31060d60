/*
 * Collects the decoded reply to a ticket request: group, command, the TerminouBilhete flag, and
 * the BilheteRep entries appended through Add. ContaLstBilhete reports how many entries are held.
 */
using System.Collections.Generic;

namespace BrimeNo.Framework.Comunicacao.MsgTcpRep
{
    public class MsgTcpAplicacaoRespostaBilheteRep
    {
        #region Membros

        private byte _grp;
        private byte _cmd;
        /// <summary>
        /// Defaults to false until a caller sets it.
        /// </summary>
        private bool _terminouBilhete;

        private List<BilheteRep> _lstBilhetes;

        #endregion

        #region Construtor

        public MsgTcpAplicacaoRespostaBilheteRep()
        {
            _lstBilhetes = new List<BilheteRep>();
        }

        #endregion

        #region Propriedades

        public byte Grp
        {
            get { return _grp; }
            set { _grp = value; }
        }

        public byte Cmd
        {
            get { return _cmd; }
            set { _cmd = value; }
        }

        public bool TerminouBilhete
        {
            get { return _terminouBilhete; }
            set { _terminouBilhete = value; }
        }

        /// <summary>
        /// Getter only. The list is created in the constructor, so it is never null, and Add
        /// appends with no duplicate check.
        /// </summary>
        public List<BilheteRep> LstBilhetes
        {
            get { return _lstBilhetes; }
        }

        #endregion

        #region Funcoes

        public void Add(BilheteRep bilhete)
        {
            _lstBilhetes.Add(bilhete);
        }

        public int ContaLstBilhete()
        {
            return _lstBilhetes.Count;
        }

        #endregion
    }
}
