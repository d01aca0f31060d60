/*
 * Holds up to ten Template objects, throws when an eleventh is added, and can be walked with
 * foreach through the non-generic IEnumerable.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.InteropServices;


namespace org.pelravio.brividex.watchComm.business
{

    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("580074E5-6B1C-420a-BB83-0F9D060BFA86")]
    public class TemplateCollection : IEnumerable
    {
        List<Template> myList = new List<Template>();

        public void Add(Template myTemplate)
        {
            // The check runs before the add, so Count can reach 10 but never 11; the eleventh call
            // throws IndexOutOfRangeException and leaves the list unchanged.
            if (myList.Count >= 10)
            {
                throw new IndexOutOfRangeException("Index range 0 to 9 ");
            }
            else
            {
                myList.Add(myTemplate);
            }
        }
        public int Count()
        {
            return myList.Count;
        }

        /// <summary>
        /// List.Remove drops only the first equal entry and does nothing if the template is absent.
        /// </summary>
        public void Remove(Template myTemplate)
        {
            myList.Remove(myTemplate);
        }

        public void Clear()
        {
            myList.Clear();
        }

        /// <summary>
        /// Explicit implementation: foreach works on the collection, but GetEnumerator cannot be
        /// called on a TemplateCollection reference without a cast to IEnumerable.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return (IEnumerator)myList.GetEnumerator();
        }


    }



}
