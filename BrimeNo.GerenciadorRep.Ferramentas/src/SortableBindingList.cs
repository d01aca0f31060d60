/*
 * Adds property sorting to a BindingList, so a bound grid can sort it by clicking a column header.
 * ApplySortCore reorders the items in place and stores the property and direction, which the Core
 * overrides then report back to the grid.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace BrimeNo.GerenciadorRep.Ferramentas
{
    /// <summary>
    /// BindingList that a bound grid can sort by any property of T.
    /// </summary>
    public class SortableBindingList<T> : BindingList<T>
    {
        private bool _ordenado;
        private ListSortDirection _direcao;
        private PropertyDescriptor _propriedade;

        protected override bool SupportsSortingCore
        {
            get { return true; }
        }

        protected override bool IsSortedCore
        {
            get { return _ordenado; }
        }

        protected override ListSortDirection SortDirectionCore
        {
            get { return _direcao; }
        }

        protected override PropertyDescriptor SortPropertyCore
        {
            get { return _propriedade; }
        }

        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
        {
            List<T> itens = new List<T>(Items);
            itens.Sort(delegate(T a, T b)
            {
                // Comparer<object>.Default compares through IComparable, so each value of the
                // property must implement it, and nulls sort first; for descending order the
                // result is negated.
                int comp = Comparer<object>.Default.Compare(prop.GetValue(a), prop.GetValue(b));
                return direction == ListSortDirection.Ascending ? comp : -comp;
            });
            Items.Clear();
            foreach (T item in itens)
                Items.Add(item);
            _propriedade = prop;
            _direcao = direction;
            _ordenado = true;
            // Reset makes bound controls reread the whole list, because adding to the inner Items
            // list directly raises no per-item change events.
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        protected override void RemoveSortCore()
        {
            // This only clears the flag; the items keep their sorted order.
            _ordenado = false;
        }
    }
}
