/*
 * Non-generic single-object wrapper built on COneItemArray: item is held as object, and each
 * member casts it to the interface or class it needs before forwarding. The item setter accepts
 * only a GUIDDbObjectObj, and once an object is set, only one of the same type or a subclass.
 * Advise and UnAdvise add and remove relays that turn the object's PropertyChanged and
 * DirtyChanged into this wrapper's events, then defer to the base class. Both Load overloads also
 * raise ItemChanged at index 0 through the base class.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using DbObjects;

namespace DbObjectsPg
{
    /// <summary>
    /// Predstavuje nový prvok zoznamu alebo záznamu na priamu väzbu s RTG komponentmi.
    /// </summary>
    [Serializable]
    public class GUIDDbObjectCmp : COneItemArray, IGUIDDbObject
    {
        #region Constructors
        public GUIDDbObjectCmp(GUIDDbObjectObj obj)
            : base(obj)
        {

        }
        /// <summary>
        /// Reˇalizuje deszerializáciu objektu.
        /// </summary>
        protected GUIDDbObjectCmp(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        #endregion

        #region Events
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        [field: NonSerialized]
        public event EventHandler DirtyChanged;
        /// <summary>
        /// Subscriptions are made on the current object, so they stay with it if item is replaced.
        /// </summary>
        public event EditEventHandler Edit
        {
            add
            {
                ((IEditable)item).Edit += value;
            }
            remove
            {
                ((IEditable)item).Edit -= value;
            }
        }
        #endregion

        #region Properties
        public bool Dirty
        {
            get
            {
                return ((IDbObject)item).Dirty;
            }
        }
        public string Error
        {
            get
            {
                return ((GUIDDbObjectObj)item).Error;
            }
        }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override object item
        {
            set
            {
                // Example: if the current item has type A, a value of a subclass of A is accepted,
                // but a value of A's base type or of a sibling type is rejected. When no item is
                // set yet, any GUIDDbObjectObj passes.
                if (value == null)
                    throw new ArgumentNullException("item");
                if (!(value is GUIDDbObjectObj))
                    throw new ArgumentException("Argument must be of the type GUIDDbObjectObj!");
                if (item != null && !item.GetType().IsAssignableFrom(value.GetType()))
                     throw new ArgumentException("Argument must be of the type " + item.GetType() + " or its child!");
                base.item = value;
            }
        }
        string System.ComponentModel.IDataErrorInfo.this[string columnName]
        {
            get
            {
                // The item is reached through IProvideErrorInfo and then IDataErrorInfo, so
                // per-column messages come from the wrapped object, which must implement both
                // interfaces or the casts throw.
                return ((IDataErrorInfo)(IProvideErrorInfo)item)[columnName];
            }
        }
        bool IProvideErrorInfo.HasErrors
        {
            get
            {
                return ((GUIDDbObjectObj)item).HasErrors;
            }
        }
        bool IProvideErrorInfo.HasWarnings
        {
            get
            {
                return ((GUIDDbObjectObj)item).HasWarnings;
            }
        }
        string IProvideErrorInfo.ObjectError
        {
            get
            {
                return ((GUIDDbObjectObj)item).ObjectError;
            }
        }
        string IProvideErrorInfo.ObjectWarning
        {
            get
            {
                return ((GUIDDbObjectObj)item).ObjectWarning;
            }
        }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object GUID
        {
            get
            {
                return ((IGUIDDbObject)item).GUID;
            }
        }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object ID
        {
            get
            {
                return ((IDbObject)item).ID;
            }
        }
        public bool InEdit
        {
            get
            {
                return ((IEditable)item).InEdit;
            }
        }
        public string Warning
        {
            get
            {
                return ((GUIDDbObjectObj)item).Warning;
            }
        }
        #endregion

        #region Methods
        public void BeginEdit()
        {
            ((IEditableObject)item).BeginEdit();
        }
        public void BeginEdit(object sender)
        {
            ((IEditable)item).BeginEdit(sender);
        }
        public void CancelEdit()
        {
            ((IEditableObject)item).CancelEdit();
        }
        public void CancelEdit(object sender)
        {
            ((IEditable)item).CancelEdit(sender);
        }
        public void Delete(ATransaction t)
        {
            ((IDbObject)item).Delete(t);
        }
        public void EndEdit()
        {
            ((IEditableObject)item).EndEdit();
        }
        public void EndEdit(object sender)
        {
            ((IEditable)item).EndEdit(sender);
        }
        void IProvideErrorInfo.ClearErrors()
        {
            ((GUIDDbObjectObj)item).ClearErrors();
        }
        void IProvideErrorInfo.ClearWarnings()
        {
            ((GUIDDbObjectObj)item).ClearWarnings();
        }
        string IProvideErrorInfo.GetPropertyError(string propertyName)
        {
            return ((GUIDDbObjectObj)item).GetPropertyError(propertyName);
        }
        string IProvideErrorInfo.GetPropertyWarning(string propertyName)
        {
            return ((GUIDDbObjectObj)item).GetPropertyWarning(propertyName);
        }
        public void Load(ATransaction t, int id)
        {
            ((IDbObject)item).Load(t, id);
            // Bound views are told that element 0 changed; Save, by contrast, raises nothing
            // itself.
            RaiseListChanged(ListChangedType.ItemChanged, 0);
        }
        public void Load(ATransaction t, Guid guid)
        {
            ((IGUIDDbObject)item).Load(t, guid);
            RaiseListChanged(ListChangedType.ItemChanged, 0);
        }
        public void Save(ATransaction t)
        {
            ((IDbObject)item).Save(t);
        }

        /// <summary>
        /// The object must implement INotifyPropertyChanged and IDbObject, or the casts throw; the
        /// relays are in place before base.Advise runs.
        /// </summary>
        protected override void Advise(object item)
        {
            ((INotifyPropertyChanged)item).PropertyChanged += Item_PropertyChanged;
            ((IDbObject)item).DirtyChanged += Item_DirtyChanged;
            base.Advise(item);
        }
        protected virtual void OnDirtyChanged(EventArgs e)
        {
            if (DirtyChanged != null)
                DirtyChanged(this, e); 
        }
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, e);
        }
        protected override void UnAdvise(object item)
        {
            ((INotifyPropertyChanged)(IDbObject)this.item).PropertyChanged -= Item_PropertyChanged;
            ((IDbObject)item).DirtyChanged -= Item_DirtyChanged;
            // The relays are removed before base.UnAdvise runs.
            base.UnAdvise(item);
        }

        /// <summary>
        /// These relays only forward to this wrapper's own events; unlike the generic wrapper, they
        /// raise no ListChanged here.
        /// </summary>
        private void Item_DirtyChanged(object sender, EventArgs e)
        {
            OnDirtyChanged(e);
        }
        private void Item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e);
        }
        #endregion
    }
}
