/*
 * Keeps up to ten Template objects in a list and exposes them to foreach through the non-generic
 * IEnumerable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using org.pelravio.brividex.watchComm.api;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{
	/// <summary>
	/// Summary description for TemplateCollection.
	/// </summary>
    [Guid("580074E5-6B1C-420a-BB83-0F9D060BFA86")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class TemplateCollection : IEnumerable
    {
        private List<Template> myList = new List<Template>();

        public void Add(Template myTemplate)
        {
            // The eleventh Add throws IndexOutOfRangeException and leaves the list unchanged;
            // duplicates and null are not checked and count toward the ten.
            if (myList.Count >= 10)
            {
                throw new IndexOutOfRangeException("Index range 0 to 9 ");
            }

            myList.Add(myTemplate);
        }

        public int Count()
        {
            return myList.Count;
        }

        public void Remove(Template myTemplate)
        {
            // Removes only the first matching entry, and does nothing if it is absent.
            myList.Remove(myTemplate);
        }

        public void Clear()
        {
            myList.Clear();
        }

        #region  IEnumerable Members

        /// <summary>
        /// Implemented explicitly, so callers reach the enumerator through foreach or an
        /// IEnumerable cast, not by calling GetEnumerator on the class.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return myList.GetEnumerator();
        }

        #endregion

    }
}
