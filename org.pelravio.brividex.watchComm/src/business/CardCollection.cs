using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;


namespace org.pelravio.brividex.watchComm.business
{
    //Collections

    /// <summary>
    /// Representa uma lista de objetos do tipo Card, ou seja,
    /// uma lista de cartões.
    /// 
    /// Este classe é um wrapper para a classe 
    /// System.Collections.Generics.List<Card> do framework .NET 
    /// </summary>
    [Guid("D558A317-4775-4633-9281-98EA2AF1744F")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class CardCollection: IEnumerable
    {
        /// <summary>
        /// Order follows insertion. Remove deletes the first instance found by Card equality.
        /// </summary>
        private List<Card> myList = new List<Card>();

        /// <summary>
        /// Adiciona um objeto Card no final da lista
        /// </summary>
        /// <param name="Card">Objeto card adicionado</param>
        public void Add(Card Card)
        {
            myList.Add(Card);
        }

        /// <summary>
        /// retorna o número de cartões presentes na lista
        /// </summary>
        /// <returns>número de cartões presentes na lista</returns>
        public int Count()
        {
            return myList.Count;
        }

        /// <summary>
        /// Remove um objeto cartão da lista
        /// </summary>
        /// <param name="Card">Objeto card a ser removido</param>
        public void Remove(Card Card)
        {
            myList.Remove(Card);
        }

        /// <summary>
        /// Limpa a lista de cartões
        /// </summary>
        public void Clear()
        {
            myList.Clear();
        }

        /// <summary>
        /// Retorna a lista de cartões que estão presentes
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return myList.GetEnumerator();
        }
    }
}
