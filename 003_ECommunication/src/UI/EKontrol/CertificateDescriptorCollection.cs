/*
 * Holds CertificateDescriptor items in a bindable list with single-property sorting and lookups by
 * certificate. Sorting copies the items out, sorts them with a null-aware comparison and writes
 * them back, remembering the property and direction so IsSortedCore reflects the last sort.
 * Contains and IndexOf search linearly and rely on CertificateDescriptor.Equals to match either an
 * ICertificateInfo or an X509Certificate. IComponent is implemented with a stored site and a
 * Disposed event.
 */
using System;
using System.ComponentModel;
using System.Security.Cryptography.X509Certificates;
using ECommunicationServer.Certificates;
using valvivex.lib.Certificates;

namespace ECommunication.UI.EKontrol
{
    /// <summary>
    /// Represents the collection of certificate descriptors.
    /// </summary>
    internal class CertificateDescriptorCollection : BindingList<CertificateDescriptor>, IComponent
    {
        #region Sorting

        #region ApplySortCore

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
            // A null property clears the stored sort property and keeps the current order; the
            // direction field keeps its last value.
            if (prop == null)
            {
                this.RemoveSortCore();
            }
            else
            {
                // Writing back through Items, the inner list, avoids a change notification for
                // each item.
                CertificateDescriptor[] items = new CertificateDescriptor[this.Items.Count];
                this.Items.CopyTo(items, 0);

                Array.Sort<CertificateDescriptor>(items, delegate (CertificateDescriptor x, CertificateDescriptor y)
                {
                    int result = CompareCertificates(x, y, prop);
                    // Descending order negates the ascending result, so a value of -1 for A before
                    // B becomes 1 and B comes first.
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

                // The reset is raised on every sort, whatever RaiseListChangedEvents is set to.
                this.OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, 0));
            }
        }

        /// <summary>
        /// Nulls come first in ascending order: a null descriptor or null property value compares
        /// as smaller than any non-null one, and two nulls are equal.
        /// </summary>
        private int CompareCertificates(CertificateDescriptor x, CertificateDescriptor y, PropertyDescriptor prop)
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
                return iValX.CompareTo(valY);
            }
            else
            {
                // Values that are not IComparable are ordered by their ToString text.
                return valX.ToString().CompareTo(valY.ToString());
            }
        }

        private PropertyDescriptor _sortProperty;
        private ListSortDirection _sortDirection;

        #endregion

        #endregion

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

        void IDisposable.Dispose()
        {
            // Only notifies Disposed subscribers; the items and the sort state are kept.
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

        public bool Contains(ICertificateInfo certificate)
        {
            return this.IndexOf(certificate) >= 0;
        }

        internal bool Contains(X509Certificate certificate)
        {
            return this.IndexOf(certificate) >= 0;
        }

        /// <summary>
        /// Returns the first index whose descriptor's Equals accepts the argument, or -1 when none
        /// does; what counts as a match depends on that Equals.
        /// </summary>
        public int IndexOf(ICertificateInfo certificate)
        {
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i].Equals(certificate))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// The same linear search for an X509Certificate; each Contains overload is true exactly
        /// when the matching IndexOf is not negative.
        /// </summary>
        internal int IndexOf(X509Certificate certificate)
        {
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i].Equals(certificate))
                {
                    return i;
                }
            }
            return -1;
        }

        public CertificateDescriptorCollection()
        {
        }
    }
}
