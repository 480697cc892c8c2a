using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Collections;
using System.Reflection;
using System.Text.RegularExpressions;

namespace valvivex.eNeschopenka.UI.Components
{
	/// <summary>
	/// Sortable extension of BindingList<T>.
	/// </summary>
	// Implemented IComponent to allow drag&drop from Toolbox, designer support, DesignerSerializationVisibility, etc.
	[global::System.Runtime.InteropServices.ClassInterface(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
	[global::System.Runtime.InteropServices.ComVisible(false)]
	public class SortedCollection<T>
		: BindingList<T>, IComponent
	{
		public SortedCollection()
		{
		}

        /// <summary>
        /// Gets/sets the current sorting order.
        /// </summary>
        [DefaultValue("")]
        public string Sort
        {
            get
            {
                string ret = String.Empty;
                var bind = ((IBindingList)this);
                if (bind.SortProperty != null)
                {
                    ret = bind.SortProperty.Name;
                    if (bind.SortDirection ==ListSortDirection.Descending)
                        ret += " DESC";
                }
                return ret;
            }
            set
            {
                //ukazatel na sort
                PropertyDescriptor prop = null;
                //defaultní smer
                ListSortDirection direction = ListSortDirection.Ascending;
                if (value != null)
                {
                    value = value.Trim();
                    //je napl atribut
                    if (value != String.Empty)
                    {
                        // Accepts "Name", "Name ASC", "Name DESC" and the ASCENDING/DESCENDING
                        // forms, any case; e.g. "Datum descending" sorts Datum descending.
                        string pattern =
                            @"^\s*(?<prop>\S+)(\s+(?<dir>ASC|DESC)(ENDING)?)?\s*$";
                        Match m = Regex.Match(
                            value, pattern, RegexOptions.IgnoreCase
                        );

                        if (!m.Success)
                        {
                            throw new FormatException(String.Format(
                                "Invalid format of sort string: '{0}'", value
                            ));
                        }

                        // vyhledám PropertyDescriptor pro atribut 
                        string propName = m.Result("${prop}");
                        string propDir = m.Result("${dir}");

                        // Property names come from ITypedList when it is implemented, otherwise
                        // from T; an unknown name throws FormatException.
                        prop = this.GetItemProperties()[propName];
                        if (prop == null)
                        {
                            throw new FormatException(String.Format(
                                "Invalid property '{0}' of sort " +
                                "string: '{1}'", propName, value
                            ));
                        }
                        if (propDir.StartsWith(
                            "DESC", StringComparison.InvariantCultureIgnoreCase
                        ))
                        {
                            direction = ListSortDirection.Descending;
                        }
                    }
                }
                // and, apply the sort:
                ((IBindingList)this).ApplySort(prop, direction);
            }
        }

        #region GetItemProperties()
        /// <summary>
        /// 1. If this instance is an ITypedList, the properties come from its GetItemProperties(null).
        /// 2. Otherwise the properties come from TypeDescriptor.GetProperties for the generic type T.
        /// </summary>
        private PropertyDescriptorCollection GetItemProperties()
        {
            // if we are data binding, use the metadata from the first 
            // object as the kind of objects to sort by:
            ITypedList dataBound = this as ITypedList;
            if (dataBound != null)
            {
                return dataBound.GetItemProperties(null);
            }
            else
            {   // otherwise standard reflection is fine:
                return TypeDescriptor.
                    GetProperties(typeof(T));
            }
        }
        #endregion

        #region SupportsSortingCore
        /// <summary>
        /// Always true because that's the base purpose of this class.
        /// </summary>
        protected override bool SupportsSortingCore
        {
            get
            {
                return true;
            }
        }
        #endregion

        #region SortPropertyCore
        /// <summary>
        /// The property by which we are currently sorting.
        /// </summary>
        protected override PropertyDescriptor SortPropertyCore
        {
            get
            {
                return this._sortProperty;
            }
        }
        #endregion

        #region PRIVATE PropertyDescriptor _sortProperty;
        /// <summary>
        /// Property descriptor for the property we are sorting by.
        /// </summary>
        private PropertyDescriptor _sortProperty;
        #endregion

        #region SortDirectionCore
        /// <summary>
        /// Returns the sort direction
        /// </summary>
        protected override ListSortDirection SortDirectionCore
        {
            get
            {
                return this._sortDirection;
            }
        }
        #endregion

        #region PRIVATE ListSortDirection _sortDirection;
        /// <summary>
        /// Our current sort direction.
        /// </summary>
        private ListSortDirection _sortDirection;
        #endregion

        #region PRIVATE ISite _site;
        private ISite _site;
        #endregion

        #region IsSortedCore
        /// <summary>
        /// Returns whether we are sorted at all.
        /// </summary>
        protected override bool IsSortedCore
        {
            get
            {
                return (this._sortProperty != null);
            }
        }
        #endregion

        #region RemoveSortCore()
        /// <summary>
        /// Removes all sorting from the data by clearing the sort property.
        /// </summary>
        protected override void RemoveSortCore()
        {
            this._sortProperty = null;
        }
        #endregion

        #region ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
        /// <summary>
        /// Applies the sorting to the collection.
        /// </summary>
        /// <param name="prop">The property which to sort by.</param>
        /// <param name="direction">The direction to sort.</param>
        protected override void ApplySortCore(
            PropertyDescriptor prop, ListSortDirection direction)
        {
            //podsroutje
            if (prop == null)
            {
                RemoveSortCore();
                return;
            }

            // Array to keep track of values:
            ItemStructure[] items = new ItemStructure[this.Items.Count];

            //naplnim pole 
            for (int i = 0; i < items.Length; i++)
            {
                items[i] = new ItemStructure(i, this.Items[i]);
            }

            Comparison<ItemStructure> Comparation =
                    delegate(ItemStructure x, ItemStructure y)
                    {
                        // kindly defer to the underlying implementation used to compare items:
                        int returnValue = CompareItems((T)x.value, (T)y.value, prop);

                        // reverse the sort:
                        returnValue =
                            (direction == ListSortDirection.Ascending
                                ? returnValue
                                : -returnValue)
                            ;

                        // stabilize the sort by the original index:
                        if (returnValue == 0)
                            returnValue = x.orgIndex.CompareTo(y.orgIndex);
                    return returnValue;
            };

            // sort the items collection with our comparison routine:
            Array.Sort<ItemStructure>(
                items, Comparation
            );

            // suppress list change events while the list is rebuilt,
            // use a try finally block to reset it afterwards:
            bool raiseEvents = this.RaiseListChangedEvents;

            try
            {
                this.RaiseListChangedEvents = false;

                //smazu collekci
                this.Items.Clear();

                //naplnim z pole
                for (int i = 0; i < items.Length; i++)
                {
                    this.Items.Add((T)items[i].value);
                }
            }
            finally
            {
                this.RaiseListChangedEvents = raiseEvents;
            }

            // The sort state is stored only after a successful rebuild, so IsSorted stays false if
            // a comparison throws.
            this._sortProperty = prop;
            this._sortDirection = direction;
            if (this.RaiseListChangedEvents)
            {
                this.OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, 0));
            }
        }
        #endregion

        #region CompareItems(T x, T y, PropertyDescriptor prop)
        /// <summary>
        /// Compares two items by the given property; nulls sort first.
        /// </summary>
        private static int CompareItems(T x, T y, PropertyDescriptor prop)
        {
            // Null items and null property values sort first in ascending order; values that are
            // not IComparable are compared as strings.
            if (x == null)
            {
                if (y == null)
                    return 0;
                return -1;
            }
            if (y == null)
                return 1;

            object valueX = prop.GetValue(x);
            object valueY = prop.GetValue(y);

            if (valueX == null)
            {
                if (valueY == null)
                    return 0;
                return -1;
            }
            if (valueY == null)
                return 1;

            IComparable comparable = valueX as IComparable;
            if (comparable != null)
                return comparable.CompareTo(valueY);

            return valueX.ToString().CompareTo(valueY.ToString());
        }
        #endregion

        #region private struct ItemStructure
        /// <summary>
        /// used when sorting by PropertyDescriptors: just a local type to store an item at a given original index.
        /// </summary>
        private struct ItemStructure
        {
            public int orgIndex;
            public object value;

            public ItemStructure(int orgIndex, object value)
            {
                this.value = value;
                this.orgIndex = orgIndex;
            }
        }
        #endregion

        #region Public event EventHandler IComponent.Disposed
        /// <summary>
        /// Public "Disposed" event (from IComponent).
        /// </summary>
        private event EventHandler _disposed;
        event EventHandler IComponent.Disposed
        {
            add { this._disposed += value; }
            remove { this._disposed -= value; }
        }
        #endregion

        #region ISite IComponent.Site { get; set;  }
        /// <summary>
        /// Public "Site" (from IComponent)
        /// </summary>
        ISite IComponent.Site
        {
            get { return this._site; }
            set { this._site = value; }
        }
        #endregion

        #region Public void IDisposable.Dispose()
        /// <summary>
        /// Implement IDisposable. NOTICE: Do not provide a finalizer in classes derived from this class.
        /// </summary>
        void IDisposable.Dispose()
        {
            OnDisposed(EventArgs.Empty);
        }
        #endregion

        #region OnDisposed
        /// <summary>
        /// Notifies Disposed event handlers that this instance has been disposed.
        /// </summary>
        private void OnDisposed(EventArgs e)
        {
            if (this._disposed != null)
                _disposed(this, e);
        }
        #endregion
        #region Public Method FillFromArray(List<T> records)
        /// <summary>
        /// Insert records into the collection.
        /// </summary>
        /// <param name="records"></param>
        public void FillFromArray(IEnumerable<T> records)
        {
            if (records == null) throw new ArgumentNullException("records");

            // suppress list change events while the list is rebuilt,
            // use a try finally block to reset it afterwards:
            bool raiseEvents = this.RaiseListChangedEvents;
            try
            {
                this.RaiseListChangedEvents = false;
                // Clearing and adding here raise no events, and the stored sort is applied again
                // before the single Reset at the end.
                this.Clear();
                foreach (var r in records)
                {
                    this.Add(r);
                }

                var bind = ((IBindingList)this);
                // Do this inside the raiseEvents bypass...
                if (bind.IsSorted)
                {
                    // The sort is reapplied inside the muted block, so the Reset raised inside
                    // ApplySortCore is suppressed and only the final one reaches listeners.
                    bind.ApplySort(bind.SortProperty, bind.SortDirection);
                }

            }
            finally
            {
                this.RaiseListChangedEvents = raiseEvents;
            }

            // And if they originally asked for events, raise one now:
            if (this.RaiseListChangedEvents)
            {
                this.OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, 0));
            }
        }
        #endregion
    }
}
