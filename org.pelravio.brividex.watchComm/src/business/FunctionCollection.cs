using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{
    /// <summary>
    /// COM-visible wrapper around a list. It exposes the non-generic IEnumerable because COM
    /// clients cannot use List&lt;T&gt;.
    /// </summary>
    [Guid("9CD55CA4-4A83-483a-89F6-A78CBA1FF107")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class FunctionCollection : IEnumerable
    {
        List<Function> listFunction = new List<Function>();

        /// <summary>
        /// Add a functions in the collection.
        /// </summary>
        public void Add(Function function)
        {
            listFunction.Add(function);
        }

        /// <summary>
        /// Returns the count of functions in the collection.
        /// </summary>
        public int Count()
        {
            return listFunction.Count;
        }

        /// <summary>
        /// Remove a function in the collection.
        /// </summary>
        public void Remove(Function function)
        {
            listFunction.Remove(function);
        }

        /// <summary>
        /// Clear all functions in the collection.
        /// </summary>
        public void Clear()
        {
            listFunction.Clear();
        }

        public IEnumerator GetEnumerator()
        {
            return listFunction.GetEnumerator();
        }
    }
}
