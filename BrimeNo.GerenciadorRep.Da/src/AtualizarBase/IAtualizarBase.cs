/*
 * Five operations on a version string; only RetornarScript returns a value, a string.
 */
namespace BrimeNo.GerenciadorRep.Da.AtualizarBase
{
    public interface IAtualizarBase
    {
        void Atualiza(string versao);
          void AtualizaDriver(string versao);
          void AtualizaVersao(string versao);
          void AtualizaVersaoDriver(string versao);
        string RetornarScript(string versao);
    }
}
