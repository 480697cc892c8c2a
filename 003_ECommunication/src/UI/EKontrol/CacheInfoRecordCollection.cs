/*
 * Keeps CacheInfoRecord items in a bindable list that stays sorted by one property. Fill replaces
 * the whole contents with notifications turned off and then raises a single reset, so a bound grid
 * redraws once per load. The sort chosen through ApplySort is stored, and Resort applies it again
 * after each Fill. The list also implements IComponent with its own site and Disposed event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ECommunicationServer.Persistence;

namespace ECommunication.UI.EKontrol
{
    internal class CacheInfoRecordCollection : BindingList<CacheInfoRecord>, System.ComponentModel.IComponent
    {
        public void Fill(CacheInfoRecord[] records)
        {
            // The caller's notification setting is restored in finally even if adding or sorting
            // throws.
            bool raiseListChangedEvents = this.RaiseListChangedEvents;
            try
            {
                // With notifications off, Clear, each Add and the sort raise no ListChanged, so
                // the grid is not updated once per item.
                this.RaiseListChangedEvents = false;
                this.Clear();
                if (records != null)
                {
                    foreach (CacheInfoRecord item in records)
                    {
                        base.Add(item);
                    }
                    this.Resort();
                }
            }
            finally
            {
                this.RaiseListChangedEvents = raiseListChangedEvents;
            }
            // Only this final reset is raised, and only when notifications were enabled before
            // Fill; index -1 marks a change to the whole list.
            if (this.RaiseListChangedEvents)
            {
                OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
            }
        }

        public void ApplySort(string sortProperty, ListSortDirection sortDirection)
        {
            PropertyDescriptor prop = null;

            // A null or empty name resolves to no property, which removes the sort instead of
            // failing.
            if (!string.IsNullOrEmpty(sortProperty))
            {
                PropertyDescriptorCollection props = TypeDescriptor.GetProperties(typeof(CacheInfoRecord));
                prop = props[sortProperty];
                if (prop == null)
                {
                    throw new ArgumentException(string.Format("No property '{0}' found in type '{1}'.", 
                        sortProperty, typeof(CacheInfoRecord)));
                }
            }
            this.ApplySortCore(prop, sortDirection);
        }

        public void Resort()
        {
            // If no sort was ever stored, the null property makes this clear the sort state and
            // leave the order as it is.
            this.ApplySortCore(this.SortPropertyCore, this.SortDirectionCore);
        }

        protected override bool SupportsSortingCore
        {
            get { return true; }
        }

        protected override PropertyDescriptor SortPropertyCore
        {
            get { return _sortProperty; }
        }

        protected override ListSortDirection SortDirectionCore
        {
            get { return _sortDirection; }
        }

        protected override bool IsSortedCore
        {
            get { return _sortProperty != null; }
        }

        protected override void RemoveSortCore()
        {
            _sortProperty = null;
        }

        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
        {
            if (prop == null)
            {
                this.RemoveSortCore();
            }
            else
            {
                // Items are copied out, sorted as an array and written back through Items, the
                // inner list, so no per-item notifications are raised.
                CacheInfoRecord[] items = new CacheInfoRecord[this.Items.Count];
                this.Items.CopyTo(items, 0);

                Array.Sort<CacheInfoRecord>(items, delegate(CacheInfoRecord x, CacheInfoRecord y)
                {
                    int result = CompareItems(x, y, prop);
                    // Descending order comes from negating the ascending result; for example a
                    // comparison result of 1 becomes -1, so the later item moves first.
                    if (direction != ListSortDirection.Ascending)
                    {
                        result = 0 - result;
                    }
                    return result;
                });

                this.Items.Clear();
                for (int i = 0; i < items.Length; i++)
                {
                    this.Items.Insert(i, items[i]);
                }

                _sortProperty = prop;
                _sortDirection = direction;

                // Unlike Fill's reset, this one carries index 0; during Fill notifications are
                // off, so none is raised here.
                if (this.RaiseListChangedEvents)
                {
                    OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, 0));
                }
            }
        }

        /// <summary>
        /// Null records and null property values sort before non-null ones in ascending order; for
        /// example values null and 5 give -1, so the null row comes first, and two nulls compare
        /// equal.
        /// </summary>
        private static int CompareItems(CacheInfoRecord x, CacheInfoRecord y, PropertyDescriptor prop)
        {
            if (x == null || y == null)
            {
                if (x == null && y == null)
                {
                    return 0;
                }
                else
                {
                    return x == null ? -1 : 1;
                }
            }

            object valX = prop.GetValue(x);
            object valY = prop.GetValue(y);
            if (valX == null || valY == null)
            {
                if (valX == null && valY == null)
                {
                    return 0;
                }
                else
                {
                    return valX == null ? -1 : 1;
                }
            }

            IComparable iValX = valX as IComparable;
            if (iValX != null)
            {
                // The first value's IComparable implementation decides the order; values without
                // it fall back to comparing their ToString text.
                return iValX.CompareTo(valY);
            }
            else
            {
                return valX.ToString().CompareTo(valY.ToString());
            }
        }

        private PropertyDescriptor _sortProperty;
        private ListSortDirection _sortDirection;

        #region IComponent Members

        private event EventHandler _disposed;
        event EventHandler IComponent.Disposed
        {
            add { _disposed += value; }
            remove { _disposed -= value; }
        }

        private ISite _site;
        ISite IComponent.Site
        {
            get { return _site; }
            set { _site = value; }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Disposing only raises Disposed for subscribers; the items and the sort state stay as
        /// they are.
        /// </summary>
        void IDisposable.Dispose()
        {
            this.OnDisposed(EventArgs.Empty);
        }

        private void OnDisposed(EventArgs e)
        {
            if (_disposed != null)
            {
                _disposed(this, e);
            }
        }

        #endregion
    }
}
