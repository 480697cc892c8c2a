/*
 * Wraps one CDbObjectBase instance, held in the base class's item, so it can be bound and edited
 * as a component. Nearly every member casts item to IDbObject, IEditable, IDataErrorInfo or
 * CDbObjectBase and forwards the call, so item must be set before they are used. Advise hooks the
 * item's PropertyChanged and DirtyChanged events and re-raises them with this wrapper as sender,
 * and UnAdvise removes those handlers. The generic subclass starts with a new T and exposes it
 * with its own type.
 */
namespace DbObjectsPg
{
  using System;
  using System.ComponentModel;
  using System.Reflection;
  using System.Runtime.Serialization;

  using Zalnerix.Data;

  using DbObjects;


  [Serializable]
  public class DbComponentBase : COneItemArray, IDbObject, IDirty, INotifyPropertyChanged, IProvideErrorInfo, IDataErrorInfo, IEditable, IEditableObject
  {
    public DbComponentBase(CDbObjectBase obj)
      : base(obj)
    {
    }

    protected DbComponentBase(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
    }

    /// <summary>
    /// Raised through OnDirtyChanged whenever the wrapped item reports DirtyChanged, with this
    /// wrapper as the sender.
    /// </summary>
    public event EventHandler DirtyChanged;
    /// <summary>
    /// Handlers go straight onto the item that is current at that moment, so they stay attached to
    /// that item even after item is replaced.
    /// </summary>
    public event EditEventHandler Edit
    {
      add { ((IEditable)this.item).Edit += value; }
      remove { ((IEditable)this.item).Edit -= value; }
    }

    public event PropertyChangedEventHandler PropertyChanged;

    public bool Dirty
    {
      get { return ((IDbObject)this.item).Dirty; }
    }

    public string Error
    {
      get { return ((CDbObjectBase)this.item).Error; }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public object ID
    {
      get { return ((IDbObject)this.item).ID; }
    }

    public bool InEdit
    {
      get { return ((IEditable)this.item).InEdit; }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override object item
    {
      // Accepts only a non-null CDbObjectBase; once an item exists, a new one must be of the same
      // type or derived from it, for example a current item of type A accepts A or a subclass of A
      // but rejects A's base class or a sibling type.
      set
      {
        if (value == null)
        { throw new ArgumentNullException("item"); }
        if (!(value is CDbObjectBase))
        { throw new ArgumentException("Argument must be of the type CDbObjectBase!"); }
        if (this.item != null)
        {
          if (!(this.item.GetType().IsAssignableFrom(value.GetType())))
          {
            throw new ArgumentException("Argument must be of the type " + this.item.GetType().ToString() + " or its child!");
          }
        }

        base.item = value;
      }
    }

    public string Warning
    {
      get { return ((CDbObjectBase)this.item).Warning; }
    }

    /// <summary>
    /// The item must implement both IProvideErrorInfo and IDataErrorInfo, otherwise the casts throw
    /// InvalidCastException.
    /// </summary>
    string IDataErrorInfo.this[string columnName]
    {
      get { return ((IDataErrorInfo)(IProvideErrorInfo)this.item)[columnName]; }
    }

    bool IProvideErrorInfo.HasErrors
    {
      get { return ((CDbObjectBase)this.item).HasErrors; }
    }

    bool IProvideErrorInfo.HasWarnings
    {
      get { return ((CDbObjectBase)this.item).HasWarnings; }
    }

    string IProvideErrorInfo.ObjectError
    {
      get { return ((CDbObjectBase)this.item).ObjectError; }
    }

    string IProvideErrorInfo.ObjectWarning
    {
      get { return ((CDbObjectBase)this.item).ObjectWarning; }
    }

    public void BeginEdit()
    {
      ((IEditable)this.item).BeginEdit();
    }

    public void BeginEdit(object sender)
    {
      ((IEditable)this.item).BeginEdit(sender);
    }

    public void CancelEdit()
    {
      ((IEditable)this.item).CancelEdit();
    }

    public void CancelEdit(object sender)
    {
      ((IEditable)this.item).CancelEdit(sender);
    }

    public void Delete(ATransaction t)
    {
      ((IDbObject)this.item).Delete(t);
    }

    public void EndEdit()
    {
      ((IEditable)this.item).EndEdit();
    }

    public void EndEdit(object sender)
    {
      ((IEditable)this.item).EndEdit(sender);
    }

    void IProvideErrorInfo.ClearErrors()
    {
      ((CDbObjectBase)this.item).ClearErrors();
    }
    void IProvideErrorInfo.ClearWarnings()
    {
      ((CDbObjectBase)this.item).ClearWarnings();
    }

    string IProvideErrorInfo.GetPropertyError(string propertyName)
    {
      return ((CDbObjectBase)this.item).GetPropertyError(propertyName);
    }

    string IProvideErrorInfo.GetPropertyWarning(string propertyName)
    {
      return ((CDbObjectBase)this.item).GetPropertyWarning(propertyName);
    }

    public void Load(ATransaction t, int id)
    {
      ((IDbObject)this.item).Load(t, id);
      // Reports ItemChanged at index 0 after the item reloads; Save and Delete raise no list
      // change.
      this.RaiseListChanged(ListChangedType.ItemChanged, 0);
    }

    public void Save(ATransaction t)
    {
      ((IDbObject)this.item).Save(t);
    }

    /// <summary>
    /// Subscribes to the given item's events before the base class runs its own Advise steps, so
    /// changes on the item surface as PropertyChanged and DirtyChanged of this wrapper.
    /// </summary>
    protected override void Advise(object item)
    {
      ((INotifyPropertyChanged)(IDbObject)item).PropertyChanged += new PropertyChangedEventHandler(this.Item_PropertyChanged);
      ((IDbObject)item).DirtyChanged += new EventHandler(this.Item_DirtyChanged);

      base.Advise(item);
    }

    protected virtual void OnDirtyChanged(EventArgs e)
    {
      if (this.DirtyChanged != null)
      {
        this.DirtyChanged(this, e);
      }
    }

    protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
    {
      if (this.PropertyChanged != null)
      {
        this.PropertyChanged(this, e);
      }
    }

    /// <summary>
    /// Removes the handlers Advise attached, then lets the base class run its own UnAdvise.
    /// </summary>
    protected override void UnAdvise(object item)
    {
      ((INotifyPropertyChanged)(IDbObject)this.item).PropertyChanged -= new PropertyChangedEventHandler(this.Item_PropertyChanged);
      ((IDbObject)item).DirtyChanged -= new EventHandler(this.Item_DirtyChanged);

      base.UnAdvise(item);
    }

    private void Item_DirtyChanged(object sender, EventArgs e)
    {
      this.OnDirtyChanged(e);
    }

    private void Item_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      this.OnPropertyChanged(e);
    }
  }


  /// <summary>
  /// Typed form whose parameterless constructor supplies a fresh T, so the wrapper starts with an
  /// item without the caller creating one.
  /// </summary>
  public class DbComponentBase<T> : DbComponentBase
    where T : CDbObjectBase, new()
  {
    public DbComponentBase() : base(new T())
    {
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public T _Item
    {
      get
      {
        return (T)this.item;
      }
      // Rejects null here under the parameter name "value" before the base item setter runs its
      // own type checks.
      set
      {
        if (value == null)
        {
          throw new ArgumentNullException("value");
        }
        this.item = value;
      }
    }
  }
}
