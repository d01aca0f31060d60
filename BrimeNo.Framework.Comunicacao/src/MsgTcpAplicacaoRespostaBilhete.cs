/*
 * Holds the fields of a Bilhete response: group and command bytes, the NumPendente and PagAtual
 * counters, and a list of Bilhete entries. The list starts empty and grows through Add.
 */
using System.Collections.Generic;

namespace BrimeNo.Framework.Comunicacao
{
    public class MsgTcpAplicacaoRespostaBilhete
    {
        byte _grp;
        byte _cmd;
        ushort _numPendente;
        ushort _pagAtual;
        List<Bilhete> _lstBilhetes;

        public MsgTcpAplicacaoRespostaBilhete()
        {
            _lstBilhetes = new List<Bilhete>();
        }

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
        
        public ushort NumPendente
        {
            get { return _numPendente; }
            set { _numPendente = value; }
        }
        
        public ushort PagAtual
        {
            get { return _pagAtual; }
            set { _pagAtual = value; }
        }
        
        /// <summary>
        /// Returns the live list rather than a copy. Entries added here and entries added through
        /// Add share one collection, and ContaLstBilhete counts both.
        /// </summary>
        public List<BrimeNo.Framework.Comunicacao.Bilhete> LstBilhetes
        {
            get { return _lstBilhetes; }
        }
        
        public void Add( Bilhete bilhete )
        {
            _lstBilhetes.Add(bilhete);
        }
        
        public int ContaLstBilhete()
        {
            return _lstBilhetes.Count;
        }
    }
}
