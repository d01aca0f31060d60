using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{
    /// <summary>Classe que representa uma colecao de feriados.</summary>
    [Guid("7AA4642F-D9A2-4af3-A3B0-597FDE303AB3"),
    ClassInterface(ClassInterfaceType.AutoDual)]
    public class HolidayCollection : IEnumerable
    {
        /// <summary>
        /// Holidays are kept in insertion order; duplicates are allowed and null is not rejected.
        /// </summary>
        private List<Holiday> myList = new List<Holiday>();

        /// <summary>Adiciona um feriado a colecao.</summary>
        /// <param name="holiday">Feriado para ser adicionado.</param>
        public void Add(Holiday holiday)
        {
            myList.Add(holiday);
        }

        /// <summary>Retorna a quantidade de feriados da colecao.</summary>
        /// <returns>int - número inteiro que represnta a quantidade de feriados da lista.</returns>
        public int Count()
        {
            return myList.Count;
        }

        /// <summary>Remove um feriado da colecao.</summary>
        /// <param name="holiday">Feriado para ser removido.</param>
        public void Remove(Holiday holiday)
        {
            // Removes only the first matching entry; a holiday not in the list is ignored without
            // error.
            myList.Remove(holiday);
        }

        /// <summary>Limpa a colecao de feriados.     </summary>
        public void Clear()
        {
            myList.Clear();
        }

        /// <summary>
        /// Explicit implementation, so foreach works but the enumerator is reachable only through
        /// IEnumerable.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return myList.GetEnumerator();
        }
    }
}
