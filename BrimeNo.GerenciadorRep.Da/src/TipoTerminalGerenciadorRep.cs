/*
 * Five int constants, 1 to 5, one per terminal kind, with REP_NAO_SELECIONADO as 5.
 */
namespace BrimeNo.GerenciadorRep.Da
{
    public struct TipoTerminalGerenciadorRep
    {
        public const int REP_BIO = 1;
        public const int REP_BARRAS = 2;
        public const int REP_PROX = 3;
        public const int REP_MAGNETICO = 4;
        public const int REP_NAO_SELECIONADO = 5;
    }
}
