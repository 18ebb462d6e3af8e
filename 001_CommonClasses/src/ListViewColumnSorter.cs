/*
 * Sorts a WinForms ListView by the clicked column, using a CComparer stored in that column's Tag.
 * Assigning View subscribes to ColumnClick and remembers the view's previous item sorter, which is
 * put back when the view is replaced. A click on the current column flips the order, and a click
 * on another column starts ascending. sortByColumn then installs this object as the item sorter,
 * and Compare applies the column's comparer in the view's Sorting direction.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;

namespace CommonClasses
{
    public class ListViewColumnSorter : IComparer
    {
        public delegate int DCmp(object _o1, object _o2);

        /// <summary>
        /// Adapts a DCmp delegate to IComparer so it can be stored in a column Tag; a null delegate
        /// is rejected.
        /// </summary>
        public class CComparer : IComparer
        {
            private DCmp m_comparer;
            public CComparer(DCmp _comparer)
            {
                if (_comparer == null) throw(new ArgumentNullException("Comparer"));
                m_comparer = _comparer;
            }

            #region Members of IComparer
            public int Compare(object x, object y)
            {
                return m_comparer(x, y);
            }
            #endregion
        }

        /// <summary>
        /// Returns -1 while no sort order is active, whatever column was last used.
        /// </summary>
        public int SortColumn
        {
            get
            {
                if (m_sort_order == SortOrder.None) return -1;
                else return m_sort_column;
            }
        }

        public SortOrder SortOrder
        {
            get { return m_sort_order; }
        }

        public ListView View
        {
            get { return m_view; }
            set
            {
                // Restores the old view's own sorter and unhooks the click handler before
                // switching, so the old view drops its reference to this sorter; the new view
                // starts unsorted.
                if (m_view != null)
                {
                    m_view.ListViewItemSorter = m_old_sorter;
                    m_view.ColumnClick -= _ColumnClick;
                }
                m_view = value;
                m_sort_column = -1;
                m_sort_order = SortOrder.None;
                m_old_sorter = null;
                if (m_view != null)
                {
                    m_view.ColumnClick += _ColumnClick;
                    m_old_sorter = m_view.ListViewItemSorter;
                }
            }
        }

        public void sortByColumn(int _ix, SortOrder _order)
        {
            if (m_view != null && _ix >= 0)
            {
                if (m_view.Columns.Count <= _ix)
                    throw(new ArgumentOutOfRangeException("Column index out of bounds"));
                m_sort_column = _ix;
                m_sort_order = _order;

                // Columns whose Tag is not a CComparer cannot be compared, so the view is left
                // unsorted instead.
                if (View.Columns[_ix].Tag is CComparer)
                {
                    View.ListViewItemSorter = this;
                    View.Sorting = _order;
                    View.Sort();
                }
                else
                {
                    View.ListViewItemSorter = null;
                    View.Sorting = SortOrder.None;
                    View.Sort();
                }
            }
            else
            {
                View.Sorting = SortOrder.None;
                View.ListViewItemSorter = null;
                m_sort_column = -1;
                m_sort_order = SortOrder.None;
                View.Sort();
            }
        }

        /// <summary>
        /// Helper for DCmp delegates: index 0 reads the item's Tag, and any other index reads that
        /// subitem's Tag.
        /// </summary>
        public static object getSubitemTag(object _o, int _ix)
        {
            ListViewItem lvi = _o as ListViewItem;
            if (_ix == 0) return lvi.Tag;
            else return lvi.SubItems[_ix].Tag;
        }

        private void _ColumnClick(object sender, ColumnClickEventArgs e)
        {
            SortOrder new_order;
            if (e.Column == m_sort_column)
            {
                new_order = (m_sort_order == SortOrder.Ascending) ? SortOrder.Descending : SortOrder.Ascending;
                View.Sorting = m_sort_order;
            }
            else
            {
                new_order = SortOrder.Ascending;
            }              
            sortByColumn(e.Column, new_order);
        }

        #region IComparer Members

        public int Compare(object x, object y)
        {
            // Direction comes from View.Sorting, set in sortByColumn; descending multiplies the
            // comparer's result by -1.
            if (View.Sorting == SortOrder.None) return 0;
            int dir = (View.Sorting == SortOrder.Ascending) ? 1 : -1;
            return (View.Columns[m_sort_column].Tag as CComparer).Compare(x, y) * dir;
        }

        #endregion

        ~ListViewColumnSorter()
        {
            View = null;
        }

        private int m_sort_column = -1;
        private ListView m_view;
        private IComparer m_old_sorter;
        private SortOrder m_sort_order;
    }    
}
