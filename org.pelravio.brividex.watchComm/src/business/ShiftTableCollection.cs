/*
 * Collects up to six ShiftTable entries under a short Id for COM callers, and removes the colons
 * from each entry's start and end times as it is added.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace org.pelravio.brividex.watchComm.business
{
    [System.Runtime.InteropServices.Guid("F3E7E810-A66D-4f08-9B3F-56342C57A064"),
     System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class ShiftTableCollection : IEnumerable
    {
        private short _Id;

        public short Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        private List<ShiftTable> myList = new List<ShiftTable>();

        public void Add(ShiftTable faixa)
        {
            // Colons are removed from both times before the entry is stored, so "08:30" becomes
            // "0830".
            faixa.Inicio = faixa.Inicio.Replace(":", "");
            faixa.Fim = faixa.Fim.Replace(":", "");

            // The check runs before the add, so six entries fit (indexes 0 to 5) and a seventh Add
            // throws.
            if (myList.Count > 5)
            {
                throw new IndexOutOfRangeException("Index range 0 to 5 ");
            }
            
            myList.Add(faixa);
        }

        public int Count()
        {
            return myList.Count;
        }

        public void Remove(ShiftTable faixa)
        {
            myList.Remove(faixa);
        }

        public void Clear()
        {
            myList.Clear();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return myList.GetEnumerator();
        }
    }
}
