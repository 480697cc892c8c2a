/*
 * Presents one database object of type T as a bindable list whose only element, at index 0, is
 * that object, and forwards almost every member to it. Setting item moves the PropertyChanged and
 * DirtyChanged subscriptions from the old object to the new one and raises a Reset. A change
 * inside the current object comes back as this wrapper's DirtyChanged or PropertyChanged, followed
 * by ItemChanged at index 0. The list is fixed and read-only: adding, removing, sorting and
 * searching are rejected, though the single element can be replaced through the indexer.
 */
using System;
using System.Collections;
using System.ComponentModel;

using DbObjects;

namespace DbObjectsPg
{
    /// <summary>
    /// Predstavuje nový prvok zoznamu alebo záznamu na priamu väzbu s RTG komponentmi.
    /// </summary>
    [Serializable]
    public class GUIDDbObjectCmp<T> : IComponent, IDisposable, IBindingList, IGUIDDbObject where T : GUIDDbObjectObj, new()
    {
        #region Constructors
        public GUIDDbObjectCmp()
        {
            // The assignment goes through the item setter, so the new object is subscribed from
            // the start; UnAdvise receives null at that point and does nothing.
            item = new T();
        }
        public GUIDDbObjectCmp(IContainer cont)
            : this()
        {
            // Adding the wrapper to a container puts it among that container's components.
            if (cont != null)
                cont.Add(this); 
        }
        ~GUIDDbObjectCmp()
        {
            Dispose(false);
        }
        #endregion

        #region Fields
        private T innerItem;
        [NonSerialized]
        private ISite site;
        #endregion

        #region Events
        [field: NonSerialized]
        public event EventHandler DirtyChanged;
        [field: NonSerialized]
        public event EventHandler Disposed;
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        [field: NonSerialized]
        public virtual event ListChangedEventHandler ListChanged;
        /// <summary>
        /// Handlers attach to whichever object is current when they subscribe; a later item
        /// replacement does not move them, and removing a handler after a replacement targets the
        /// new object.
        /// </summary>
        public event EditEventHandler Edit
        {
            add
            {
                ((CDbObjectBase)item).Edit += value;
            }
            remove
            {
                ((CDbObjectBase)item).Edit -= value;
            }
        }
        #endregion

        #region Properties
        public bool Dirty
        {
            get
            {
                return item.Dirty;
            }
        }
        public string Error
        {
            get
            {
                return item.Error;
            }
        }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object GUID
        {
            get
            {
                return item.GUID;
            }
        }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object ID
        {
            get
            {
                return item.ID;
            }
        }
        public bool InEdit
        {
            get
            {
                return item.InEdit;
            }
        }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual T item
        {
            get
            {
                return innerItem;
            }
            set
            {
                // Null is rejected. Assigning the same instance does nothing and raises no Reset;
                // otherwise the handlers move from the old object to the new one before the Reset
                // tells binders the whole list changed.
                if (value == null)
                    throw new ArgumentNullException("item");

                if (value != item)
                {
                    UnAdvise(item);
                    innerItem = value;
                    Advise(item);
                    RaiseListChanged();
                }
            }
        }
        public string Warning
        {
            get
            {
                return item.Warning;
            }
        }
        bool IBindingList.AllowEdit
        {
            get
            {
                return true;
            }
        }
        bool IBindingList.AllowNew
        {
            get
            {
                return false;
            }
        }
        bool IBindingList.AllowRemove
        {
            get
            {
                return false;
            }
        }
        bool IBindingList.IsSorted
        {
            get
            {
                // These throw rather than return defaults; SupportsSorting is false, so binders
                // that check it first never read them.
                throw new NotSupportedException();
            }
        }
        ListSortDirection IBindingList.SortDirection
        {
            get
            {
                throw new NotSupportedException();
            }
        }
        PropertyDescriptor IBindingList.SortProperty
        {
            get
            {
                throw new NotSupportedException();
            }
        }
        bool IBindingList.SupportsChangeNotification
        {
            get
            {
                return true;
            }
        }
        bool IBindingList.SupportsSearching
        {
            get
            {
                return false;
            }
        }
        bool IBindingList.SupportsSorting
        {
            get
            {
                return false;
            }
        }
        int ICollection.Count
        {
            get
            {
                // The wrapper always holds exactly one element.
                return 1;
            }
        }
        bool ICollection.IsSynchronized
        {
            get
            {
                return false;
            }
        }
        object ICollection.SyncRoot
        {
            get
            {
                return this;
            }
        }
        ISite IComponent.Site
        {
            get
            {
                return site;
            }
            set
            {
                site = value;
            }
        }
        string IDataErrorInfo.Error
        {
            get
            {
                return Error;
            }
        }
        string IDataErrorInfo.this[string columnName]
        {
            get
            {
                return ((IDataErrorInfo)item)[columnName];
            }
        }
        bool IList.IsFixedSize
        {
            get
            {
                return true;
            }
        }
        bool IList.IsReadOnly
        {
            get
            {
                return true;
            }
        }
        object IList.this[int index]
        {
            get
            {
                // Only index 0 exists. The setter goes through item, so it also rejects null and
                // moves subscriptions, and a value that is not a T fails the cast.
                if (index != 0)
                    throw new ArgumentOutOfRangeException("index");
                return item;
            }
            set
            {
                if (index != 0)
                    throw new ArgumentOutOfRangeException("index");
                item = (T)value;
            }
        }
        bool IProvideErrorInfo.HasErrors
        {
            get
            {
                return item.HasErrors;
            }
        }
        bool IProvideErrorInfo.HasWarnings
        {
            get
            {
                return item.HasWarnings;
            }
        }
        string IProvideErrorInfo.ObjectError
        {
            get
            {
                return item.ObjectError;
            }
        }
        string IProvideErrorInfo.ObjectWarning
        {
            get
            {
                return item.ObjectWarning;
            }
        }
        #endregion

        #region Methods
        public void BeginEdit()
        {
            item.BeginEdit();
        }
        public void BeginEdit(object sender)
        {
            item.BeginEdit(sender);
        }
        public void CancelEdit()
        {
            item.CancelEdit();
        }
        public void CancelEdit(object sender)
        {
            item.CancelEdit(sender);
        }
        public void Delete(ATransaction t)
        {
            item.Delete(t);
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        public void EndEdit()
        {
            item.EndEdit();
        }
        public void EndEdit(object sender)
        {
            item.EndEdit(sender);
        }
        /// <summary>
        /// No indexes are kept, so adding or removing one is a no-op rather than an error.
        /// </summary>
        void IBindingList.AddIndex(PropertyDescriptor property)
        {
        }

        object IBindingList.AddNew()
        {
            throw new NotSupportedException();
        }

        void IBindingList.ApplySort(PropertyDescriptor property, ListSortDirection direction)
        {
            throw new NotSupportedException();
        }

        int IBindingList.Find(PropertyDescriptor property, object key)
        {
            throw new NotSupportedException();
        }

        void IBindingList.RemoveIndex(PropertyDescriptor property)
        {
        }

        void IBindingList.RemoveSort()
        {
            throw new NotSupportedException();
        }

        void ICollection.CopyTo(Array array, int index)
        {
            // Copies the single element to array[index]; Array.Copy checks the array's bounds and
            // element type.
            Array.Copy(new object[] { item }, 0, array, index, 1);
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            yield return item;
        }
        int IList.Add(object value)
        {
            throw new NotSupportedException();
        }
        void IList.Clear()
        {
            throw new NotSupportedException();
        }
        bool IList.Contains(object value)
        {
            // Reference comparison: an equal but distinct object is not contained, and IndexOf
            // returns -1 for it.
            return value == item;
        }
        int IList.IndexOf(object value)
        {
            if (value != item)
                return -1;
            return 0;
        }
        void IList.Insert(int index, object value)
        {
            throw new NotSupportedException();
        }
        void IList.Remove(object value)
        {
            throw new NotSupportedException();
        }
        void IList.RemoveAt(int index)
        {
            throw new NotSupportedException();
        }
        void IProvideErrorInfo.ClearErrors()
        {
            item.ClearErrors();
        }
        void IProvideErrorInfo.ClearWarnings()
        {
            item.ClearWarnings();
        }
        string IProvideErrorInfo.GetPropertyError(string propertyName)
        {
            return item.GetPropertyError(propertyName);
        }
        string IProvideErrorInfo.GetPropertyWarning(string propertyName)
        {
            return item.GetPropertyWarning(propertyName);
        }
        /// <summary>
        /// After loading, bound views are told that element 0 changed, since the load changes the
        /// object's values without going through the setter.
        /// </summary>
        public void Load(ATransaction t, int id)
        {
            item.Load(t, id);
            RaiseListChanged(ListChangedType.ItemChanged, 0);
        }
        public void Load(ATransaction t, Guid guid)
        {
            item.Load(t, guid);
            RaiseListChanged(ListChangedType.ItemChanged, 0);
        }
        /// <summary>
        /// Unlike Load, this raises no ListChanged itself; any notice comes through the item's own
        /// DirtyChanged or PropertyChanged.
        /// </summary>
        public void Save(ATransaction t)
        {
            item.Save(t);
        }

        protected virtual void Advise(T item)
        {
            // Null is skipped, which covers the first assignment made by the constructor.
            if (item != null)
            {
                item.PropertyChanged += Item_PropertyChanged;
                item.DirtyChanged += Item_DirtyChanged;
            }
        }
        /// <summary>
        /// Only raises Disposed; the wrapped object is neither disposed nor unsubscribed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            OnDisposed(EventArgs.Empty);
        }
        protected virtual void OnDirtyChanged(EventArgs e)
        {
            if (DirtyChanged != null)
                DirtyChanged(this, e); 
        }
        protected virtual void OnDisposed(EventArgs e)
        {
            if (Disposed != null)
                Disposed(this, e); 
        }
        protected virtual void OnListChanged(ListChangedEventArgs e)
        {
            if (ListChanged != null)
                ListChanged(this, e); 
        }
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, e); 
        }
        protected void RaiseListChanged()
        {
            // A Reset tells binders to reread the whole list.
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, 0));
        }
        protected void RaiseListChanged(ListChangedType type, int newIndex)
        {
            OnListChanged(new ListChangedEventArgs(type, newIndex));
        }
        protected virtual void UnAdvise(T item)
        {
            if (item != null)
            {
                item.PropertyChanged -= Item_PropertyChanged;
                item.DirtyChanged -= Item_DirtyChanged;
            }
        }

        private void Item_DirtyChanged(object sender, EventArgs e)
        {
            // Both relays raise this wrapper's own event first and then ItemChanged at index 0, so
            // a bound view refreshes its only row.
            OnDirtyChanged(e);
            OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, 0));
        }
        private void Item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e);
            OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, 0));
        }
        #endregion
    }
}
