/*
 * Five members each take a version string: four return nothing, and RetornarScript returns a
 * String.
 */
using System;

namespace BrimeNo.GerenciadorRep.Da.AtualizarBase
{
    public interface IAtualizarBase
    {
        void Atualiza(string versao);
        void AtualizaDriver(string versao);
        void AtualizaVersao(string versao);
        void AtualizaVersaoDriver(string versao);
        String RetornarScript(string versao);
    }
}
