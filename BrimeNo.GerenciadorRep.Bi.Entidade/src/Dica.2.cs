/*
 * Holds a numeric Id and a description text; the description starts as an empty string rather than
 * null.
 */
using System;

namespace BrimeNo.GerenciadorRep.Bi.Entidade 
{
    public class Dica
    {
        private String _descricao = "";
        private int _id;

        public String Descricao
        {
            get { return _descricao; }
            set { _descricao = value; }
        }
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }
    }
}
