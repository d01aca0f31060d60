/*
 * RepMagnetico adds nothing to RepBase; both constructors pass their arguments straight to the
 * base.
 */
using System;

namespace BrimeNo.GerenciadorRep.Bi.Dominio
{
    public class RepMagnetico : RepBase
    {
        public RepMagnetico() : base()
        {

        }

        public RepMagnetico(string ipAddress, int port, UInt16 numTerminal) :
            base(ipAddress, port, numTerminal)
        {

        }
    }
}
