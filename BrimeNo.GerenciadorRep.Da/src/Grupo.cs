/*
 * Holds ADMINISTRADORES, a byte constant equal to 1.
 */
namespace BrimeNo.GerenciadorRep.Da
{
    public struct Grupo
    {
        public const byte ADMINISTRADORES = 1;
    }
}
