using System;

/// <summary>
/// Biihete de leitura para a funcionalidade Lote de Bilhetes
/// </summary>
namespace BrimeNo.Framework.Comunicacao
{
    /// <summary>
    /// One punch record in a batch. It is a struct, so copies share the Cartao array reference.
    /// </summary>
    public struct Bilhete
    {
        public Byte Dia;
        public Byte Mes;
        /// <summary>
        /// Ano is one byte, so it holds only part of the year.
        /// </summary>
        public Byte Ano;
        public Byte Hora;
        public Byte Minuto;
        public Byte Segundo;
        public Byte Evento;
        public Byte Origem;        
        public Byte[] Cartao;        
    }
}
