using System.Collections.Generic;
using System.ComponentModel;

namespace CylaNor.SDK.Collections
{
    /// <summary>
    /// A binding list that a bound grid can sort by any property of T.
    /// </summary>
    public class SortedBindingList<T> : BindingList<T>
    {
        private bool m_isSorted;
        private PropertyDescriptor m_sortProperty;
        private ListSortDirection m_sortDirection;

        public SortedBindingList() { }

        public SortedBindingList(IList<T> list) : base(list) { }

        protected override bool SupportsSortingCore { get { return true; } }
        protected override bool IsSortedCore { get { return m_isSorted; } }
        protected override PropertyDescriptor SortPropertyCore { get { return m_sortProperty; } }
        protected override ListSortDirection SortDirectionCore { get { return m_sortDirection; } }

        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
        {
            List<T> items = (List<T>)Items;
            Comparer<object> comparer = Comparer<object>.Default;
            int sign = direction == ListSortDirection.Ascending ? 1 : -1;
            items.Sort((a, b) => sign * comparer.Compare(prop.GetValue(a), prop.GetValue(b)));
            m_sortProperty = prop;
            m_sortDirection = direction;
            m_isSorted = true;
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        protected override void RemoveSortCore()
        {
            m_isSorted = false;
            m_sortProperty = null;
        }
    }
}
