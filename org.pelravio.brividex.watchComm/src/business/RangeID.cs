#region

using System.Runtime.InteropServices;
using org.pelravio.brividex.watchComm.impl;

#endregion

namespace org.pelravio.brividex.watchComm.business
{
    /// <summary>
    /// Classe que representa um range de Ids Vb.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("6C8E22C4-7B3A-4ea6-886C-B6FEA92B6C3B")]
    public class RangeID
    {
        /// <summary>
        /// Construtor padrão da classe que representa um range.
        /// </summary>
        public RangeID()
        {
            Start = 0;
            End = 0;
        }

        /// <summary>
        /// Inicio do Range
        /// </summary>
        public long Start { get; set; }

        /// <summary>
        /// Fim do Range
        /// </summary>
        public long End { get; set; }

        /// <summary>
        /// Recupera o inicio do Range.
        /// </summary>
        /// <returns></returns>
        public int GetStart()
        {
            // Start is a long and the cast to int drops the high bits, so values outside the int
            // range come back changed.
            return (int) Start;
        }

        /// <summary>
        /// Recupera o fim do Range.
        /// </summary>
        /// <returns></returns>
        public int GetEnd()
        {
            // Same truncation as GetStart: End values outside the int range do not survive the
            // round trip.
            return (int) End;
        }

        /// <summary>
        /// Atribui o valor do inicio do Range.
        /// </summary>
        /// <param name="start"></param>
        public void SetStart(int start)
        {
            // Int setter for COM clients; it widens to the long property without loss.
            Start = start;
        }

        /// <summary>
        /// Atribui o valor do fim do Range.
        /// </summary>
        /// <param name="end"></param>
        public void SetEnd(int end)
        {
            End = end;
        }
    }
}
