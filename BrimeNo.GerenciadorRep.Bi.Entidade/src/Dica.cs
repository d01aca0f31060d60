/*
 * Holds an integer id and a description; Descricao returns an empty string, not null, until a
 * value is assigned.
 */
using System;

namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    public class Dica
    {
        int _id;
         String _descricao = "";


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

         public Dica() { }
    }
}
