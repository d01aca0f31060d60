namespace BrimeNo.GerenciadorRep.Bi.Dominio
{
    /// <summary>
    /// The employer as the REP Plus SDK keeps it before sending it to a clock or to a file.
    /// </summary>
    public class Empregador : Entidade.Empregador
    {
    }
}
