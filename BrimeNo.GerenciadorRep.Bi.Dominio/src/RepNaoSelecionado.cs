/*
 * RepNaoSelecionado adds nothing to RepBase; both constructors pass their arguments straight to
 * the base.
 */
using System;

namespace BrimeNo.GerenciadorRep.Bi.Dominio
{
    public class RepNaoSelecionado : RepBase
    {
        public RepNaoSelecionado() : base()
        {

        }

        public RepNaoSelecionado(string ipAddress, int port, UInt16 numTerminal) :
            base(ipAddress, port, numTerminal)
        {

        }
    }
}
