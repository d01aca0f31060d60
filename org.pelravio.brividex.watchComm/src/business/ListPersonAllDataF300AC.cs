using System;
using System.Collections.Generic;
using System.Linq;

using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("9B2EA415-C356-4a23-AB19-11E11A1DFC51")]
    public class ListPersonAllDataF300AC : IList<PersonAllDataF300AC>
    {
        /// <summary>
        /// Single backing store, created together with the object, so it is never null and starts
        /// empty.
        /// </summary>
        private List<PersonAllDataF300AC> _list = new List<PersonAllDataF300AC>();

        public int IndexOf(PersonAllDataF300AC item)
        {
            return _list.IndexOf(item);
        }

        public void Insert(int index, PersonAllDataF300AC item)
        {
            _list.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            _list.RemoveAt(index);
        }

        public PersonAllDataF300AC this[int index]
        {
            get
            {
                return _list[index];
            }
            set
            {
                _list[index] = value;
            }
        }

        public void Add(PersonAllDataF300AC item)
        {
            _list.Add(item);
        }

        public void Clear()
        {
            _list.Clear();
        }

        public bool Contains(PersonAllDataF300AC item)
        {
            return _list.Contains(item);
        }

        public void CopyTo(PersonAllDataF300AC[] array, int arrayIndex)
        {
            _list.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return _list.Count; }
        }

        /// <summary>
        /// Always false, so callers may add, remove and replace items.
        /// </summary>
        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool Remove(PersonAllDataF300AC item)
        {
            return _list.Remove(item);
        }

        public IEnumerator<PersonAllDataF300AC> GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        /// <summary>
        /// Positional lookup inside the assembly that takes a long; the index is cast to int and
        /// read through the list indexer.
        /// </summary>
        internal PersonAllDataF300AC GetPersonFaceData(long index)
        {
            return _list[(int)index];
        }
    }
}
