/*
 * Three connection kinds, Access, SqlServer and Oracle, implicitly numbered 0 to 2.
 */
namespace BrimeNo.GerenciadorRep.Da
{
    public enum TipoConexao
    {
        Access,
        SqlServer,
        Oracle
    }
}
