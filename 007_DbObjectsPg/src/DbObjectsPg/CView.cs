namespace DbObjectsPg
{
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Data;
  using System.Data.SqlClient;
  using System.Diagnostics;
  using System.Runtime.Serialization;

  using Zalnerix.Data;

  using DbObjects;


  [Serializable]
  [DebuggerDisplay("Count = {Count}")]
  public abstract class CView : MarshalByValueComponent, IDbView, IBindingList, IList, ICollection, IEnumerable, ITypedList, ISupportInitialize, ISerializable, ILoadableDataSource, IListSource
  {
    protected class RowWrapper : IRow
    {
      private DataRow row;
      public RowWrapper(DataRow row)
      {
        this.row = row;
      }

      object IRow.this[string columnName]
      {
        get { return this.row[columnName]; }
        set { this.row[columnName] = value; }
      }
    }

    protected static Hashtable htTables;
    protected Npgsql.NpgsqlDataAdapter adapter = new Npgsql.NpgsqlDataAdapter();
    protected DataView dv;
    protected string defaultSort = "";
    protected string[] HiddenFields;
    protected string[] joins;
    protected string[] Modifiers;
    protected string[] SelectableFields;
    private string captionText;
    private string clientTableName;
    private string serverTableName;
    private string serverTableNameAs = string.Empty;
    private Filter innerFilter;
    private bool suppressListChanged;

    static CView()
    {
      htTables = new Hashtable();
    }

    public CView()
    {
      // Init subclass
      this.Init();

      // Načítam template tabuľky
      DataTable dtTemplate = (DataTable)htTables[this.GetType()];
      if (dtTemplate == null)
      {
        // template tabuľka nie je  ešte vytvorená
        dtTemplate = new DataTable(this.ClientTableName);
        this.dv = new DataView(dtTemplate);

        // Natiahnem prázdnu tabuľku z DB
        using (ATransaction t = AConnection.BeginTransaction(System.Data.IsolationLevel.ReadUncommitted))
        {
          this.Load(Filter.None, t);
          t.Commit();
        }

        // Vytvorím templátu pre ďalšie použitia.
        htTables[this.GetType()] = dtTemplate.Clone();
      }
      else
      {
        // Skopírujem templátu na prácu v inštancií aplikácie
        this.dv = new DataView(dtTemplate.Clone());
      }
      // Nastavim sortovanie a naviažem event
      this.DataView.Sort = this.defaultSort;
      this.DataView.ListChanged += new ListChangedEventHandler(this.DataView_ListChanged);
    }

    protected CView(SerializationInfo info, StreamingContext context)
    {
      this.clientTableName = (string)info.GetValue("clientTableName", typeof(string));
      this.serverTableName = (string)info.GetValue("serverTableName", typeof(string));
      this.captionText = (string)info.GetValue("captionText", typeof(string));
      this.innerFilter = (Filter)info.GetValue("innerFilter", typeof(Filter));
      this.Modifiers = (string[])info.GetValue("Modifiers", typeof(string[]));
      this.Joins = (string[])info.GetValue("Joins", typeof(string[]));
      this.SelectableFields = (string[])info.GetValue("SelectableFields", typeof(string[]));
      this.HiddenFields = (string[])info.GetValue("HiddenFields", typeof(string[]));
      this.defaultSort = (string)info.GetValue("defaultSort", typeof(string));
      DataTable dt = (DataTable)info.GetValue("table", typeof(DataTable));
      this.dv = new DataView(dt);
      this.DataView.Sort = this.defaultSort;
    }

    public event ListChangedEventHandler ListChanged;

    public bool AllowEdit
    {
      get { return this.DataView.AllowEdit; }
    }

    public bool AllowNew
    {
      get { return this.DataView.AllowNew; }
    }

    public bool AllowRemove
    {
      get { return this.DataView.AllowDelete; }
    }

    [DefaultValue(null)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string CaptionText
    {
      get
      {
        if (this.captionText == null || this.captionText.Equals(string.Empty))
          return this.ClientTableName;
        else
          return this.captionText;
      }
      set
      {
        this.captionText = value;
      }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public string ClientTableName
    {
      get
      {
        if (this.clientTableName == null || this.clientTableName.Equals(string.Empty))
          return this.ServerTableName;
        else
          return this.clientTableName;
      }
      set { this.clientTableName = value; }
    }

    [Browsable(false)]
    public DataColumnCollection Columns
    {
      get { return this.DataView.Table.Columns; }
    }

    public int Count
    {
      get { return this.DataView.Count; }
    }

    [Browsable(false)]
    public virtual DataView DataView
    {
      get { return this.dv; }
    }

    public bool IsFixedSize
    {
      get { return ((IList)this.DataView).IsFixedSize; }
    }

    public bool IsReadOnly
    {
      get { return ((IList)this.DataView).IsReadOnly; }
    }

    public bool IsSorted
    {
      get { return ((IBindingList)this.DataView).IsSorted; }
    }

    public bool IsSynchronized
    {
      get { return ((IList)this.DataView).IsSynchronized; }
    }

    public IRow[] Rows
    {
      get
      {
        return RowArrayFromDataView(this.DataView);
      }
    }

    public string ServerTableColumnPrefix
    {
      get
      {
        if (this.ServerTableNameAs.Length > 0)
          return this.ServerTableNameAs;
        else
          return this.ServerTableName;
      }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public string ServerTableName
    {
      get { return this.serverTableName; }
      set { this.serverTableName = value; }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public string ServerTableNameAs
    {
      get { return this.serverTableNameAs; }
      set { this.serverTableNameAs = value; }
    }

    public virtual string Sort
    {
      get { return this.DataView.Sort; }
      set { this.DataView.Sort = value; }
    }

    public ListSortDirection SortDirection
    {
      get { return ((IBindingList)this.DataView).SortDirection; }
    }

    public PropertyDescriptor SortProperty
    {
      get { return ((IBindingList)this.DataView).SortProperty; }
    }

    public bool SupportsChangeNotification
    {
      get { return ((IBindingList)this.DataView).SupportsChangeNotification; }
    }

    public bool SupportsSearching
    {
      get { return ((IBindingList)this.DataView).SupportsSearching; }
    }

    public bool SupportsSorting
    {
      get { return ((IBindingList)this.DataView).SupportsSorting; }
    }

    public object SyncRoot
    {
      get { return this; }
    }

    object IList.this[int index]
    {
      get
      {
        return ((IList)this.DataView)[index];
      }
      set
      {
        ((IList)this.DataView)[index] = value;
      }
    }

    bool IListSource.ContainsListCollection
    {
      get { return false; }
    }

    protected virtual Filter InnerFilter
    {
      get
      {
        return this.innerFilter;
      }

      set
      {
        this.innerFilter = value;
      }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    protected virtual string[] Joins
    {
      get { return this.joins; }
      set { this.joins = value; }
    }

    protected bool SuppressListChanged
    {
      get { return this.suppressListChanged; }
      set { this.suppressListChanged = value; }
    }

    public virtual object this[int index, string ColumnName]
    {
      get { return this.DataView[index][ColumnName]; }
      set
      {
        if (value == null)
          value = DBNull.Value;
        this.DataView[index][ColumnName] = value;
      }
    }

    public virtual IRow this[int index]
    {
      get { return this.GetIRow(index); }
    }

    public int Add(object value)
    {
      return ((IList)this.DataView).Add(value);
    }

    /// <summary>
    /// Creates a new sorted column specified by the property descriptor.
    /// </summary>
    /// <param name="property">The property descriptor used to determine the new 
    /// index.</param>
    public void AddIndex(PropertyDescriptor property)
    {
      ((IBindingList)this.DataView).AddIndex(property);
    }

    /// <summary>
    /// Adds a new row to the end of the underlying DataTable.
    /// </summary>
    /// <returns>A new DataRowView.</returns>
    public object AddNew()
    {
      return ((IBindingList)this.DataView).AddNew();
    }

    /// <summary>
    /// Creates a new row in client memory view.
    /// </summary>
    public IRow AddNewRow()
    {
      DataRow row = this.DataView.Table.NewRow();
      this.DataView.Table.Rows.Add(row);
      return new RowWrapper(row);
    }

    /// <summary>
    /// Sorts a list in ascending or descending order based on a specified
    /// property.
    /// </summary>
    /// <param name="property">A property to sort the list on.</param>
    /// <param name="direction">A sort direction.</param>
    public void ApplySort(PropertyDescriptor property, ListSortDirection direction)
    {
      ((IBindingList)this.DataView).ApplySort(property, direction);
    }

    public void BeginInit()
    {
      this.DataView.BeginInit();
    }

    /// <summary>
    /// Clears the data in client memory.
    /// </summary>
    public virtual void Clear()
    {
      this.DataView.Table.Clear();
    }

    /// <summary>
    /// Determines whether the view contains the specified object.
    /// </summary>
    /// <param name="value">The object to look for.</param>
    public bool Contains(object value)
    {
      return ((IList)this.DataView).Contains(value);
    }

    /// <summary>
    /// Copies the elements of the view to an array, starting at the specified 
    /// index.
    /// </summary>
    public void CopyTo(Array array, int index)
    {
      ICollection icollection = (ICollection)this.DataView;
      icollection.CopyTo(array, index);
    }

    /// <summary>
    /// Delete object with specified ID from server.
    /// </summary>
    public virtual void Delete(int ID, ATransaction t)
    {
      Npgsql.NpgsqlCommand sqlDelCmd = AConnection.CreateSqlCommand();
      sqlDelCmd.CommandText = "DELETE FROM " + this.ServerTableName + " WHERE ID = @ID";
      sqlDelCmd.Parameters.AddWithValue("@ID", ID);
      sqlDelCmd.Connection = t.Connection;
      sqlDelCmd.Transaction = (Npgsql.NpgsqlTransaction)t;
      try
      {
        sqlDelCmd.ExecuteNonQuery();
      }
      catch (System.Data.SqlClient.SqlException sqlException)
      {
        if (sqlException.Number == 547)
          throw new UserDbDeleteConstraintConflictException(sqlException) { ID = ID };
        else
          throw;
      }
    }

    public void EndInit()
    {
      this.DataView.EndInit();
    }

    /// <summary>
    /// Returns the index of the row that has the given property descriptor.
    /// </summary>
    public int Find(PropertyDescriptor property, object key)
    {
      return ((IBindingList)this.DataView).Find(property, key);
    }

    /// <summary>
    /// Returns an enumerator that iterates through a collection.
    /// </summary>
    /// <returns>An IEnumerator object that can be used to iterate 
    /// through the collection.</returns>
    public IEnumerator GetEnumerator()
    {
      return this.DataView.GetEnumerator();
    }

    public object GetIdFromIndex(int index)
    {
      return this.DataView[index]["ID"];
    }

    public int GetIndexFromID(object ID)
    {
      if (ID is int)
      {
        DataView dv = this.DataView;
        for (int i = 0; i < dv.Count; i++)
        {
          int id = (int)ID;
          if (id.Equals(dv[i]["ID"]))
          {
            return i;
          }
        }
      }
      return -1;
    }

    public IRow GetIRow(int index)
    {
      return new RowWrapper(this.DataView[index].Row);
    }

    public object GetItemByID(int ID)
    {
      foreach (DataRowView item in this.DataView)
      {
        if (ID.Equals(item["ID"]))
        {
          return item;
        }
      }
      return null;
    }

    /// <summary>
    /// Returns the collection of PropertyDescriptor objects.
    /// </summary>
    public virtual PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors)
    {
      return ((ITypedList)this.DataView).GetItemProperties(listAccessors);
    }

    /// <summary>
    /// Returns the name of the list.
    /// </summary>
    public string GetListName(PropertyDescriptor[] listAccessors)
    {
      return ((ITypedList)this.DataView).GetListName(listAccessors);
    }

    public string[] GetNazvyZobrazenychStlpcov()
    {
      ArrayList columns = new ArrayList();
      if (this.DataView != null)
      {
        foreach (DataColumn column in this.DataView.Table.Columns)
        {
          if (column.ColumnMapping != MappingType.Hidden)
          {
            columns.Add(column.ColumnName);
          }
        }
      }
      return (string[])columns.ToArray(typeof(string));
    }

    public void HideField(string fieldToHide)
    {
      if (this.AddHiddenField(fieldToHide))
      {
        this.DataView.Table.Columns[fieldToHide].ColumnMapping = MappingType.Hidden;
      }
    }

    IList IListSource.GetList()
    {
      return this;
    }

    #region ILoadableDataSource Members
    void ILoadableDataSource.Load(Filter filter, ATransaction t)
    {
      this.Load(filter, t);
    }
    #endregion  // ILoadableDataSource Members

    /// <summary>
    /// Returns the index of a given object.
    /// </summary>
    /// <param name="value">The object to find.</param>
    public int IndexOf(object value)
    {
      return ((IList)this.DataView).IndexOf(value);
    }

    /// <summary>
    /// Inserts a row into the data view at the specified index.
    /// </summary>
    public void Insert(int index, object value)
    {
      ((IList)this.DataView).Insert(index, value);
    }

    #region ISerializable Members
    void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
    {
      info.AddValue("clientTableName", this.clientTableName);
      info.AddValue("serverTableName", this.serverTableName);
      info.AddValue("captionText", this.captionText);
      info.AddValue("innerFilter", this.innerFilter);
      info.AddValue("Modifiers", this.Modifiers);
      info.AddValue("Joins", this.Joins);
      info.AddValue("SelectableFields", this.SelectableFields);
      info.AddValue("HiddenFields", this.HiddenFields);
      info.AddValue("defaultSort", this.defaultSort);
      info.AddValue("table", this.DataView.Table);
    }
    #endregion

    public virtual void Load(Filter filter, ATransaction t)
    {
      this.adapter.SelectCommand = CCommandBuilderSelect.Build(this.ServerTableName, this.serverTableNameAs, this.Joins, this.SelectableFields, this.Modifiers, this.InnerFilter);
      string where = this.adapter.SelectCommand.CommandText;
      where = "SELECT * FROM (" + where + ") AS xxxxx ";

      if (filter != null)
      {
        where = where + " WHERE " + CCommandBuilderSelect.GetWhereClause(filter, this.adapter.SelectCommand);
      }

      this.adapter.SelectCommand.CommandText = where;

      this.adapter.SelectCommand.Connection = t.Connection;
      this.adapter.SelectCommand.Transaction = (Npgsql.NpgsqlTransaction)t;
      this.OnAfterCreateSqlCommand();

      this.InnerLoad();
    }

    public void Load(ATransaction t)
    {
      this.Load(Filter.All, t);
    }

    /// <summary>
    /// Refresh specified object from server.
    /// </summary>
    public virtual void RefreshRow(int ID, ATransaction t)
    {
      Filter filter = this.InnerFilter & new Filter(this.ServerTableName + ".ID", Operator.je_rovne, ID);
      this.adapter.SelectCommand = CCommandBuilderSelect.Build(this.ServerTableName, this.serverTableNameAs, this.Joins, this.SelectableFields, this.Modifiers, filter);
      this.adapter.SelectCommand.Connection = t.Connection;
      this.adapter.SelectCommand.Transaction = (Npgsql.NpgsqlTransaction)t;
      this.OnAfterCreateSqlCommand();
      DataTable rowData = this.DataView.Table.Clone();
      this.adapter.Fill(rowData);
      if (rowData.Rows.Count > 0)
      {
        this.DataView.Table.BeginLoadData();
        try
        {
          this.DataView.Table.LoadDataRow(rowData.Rows[0].ItemArray, true);
        }
        finally
        {
          this.DataView.Table.EndLoadData();
        }
      }
      else
      {
        /* Toto je pre to ked sa objekt nanajde v databaze, vtedy sa vymaze zo zobrazenia. Napr pri Masovej oprave. To je totiz
         efektivnejsie ako natiahnut znovu cely DataView.
        */
        DataView onlyDeleted = new DataView(this.DataView.Table);
        /* Pre sigurnost triedim */
        onlyDeleted.Sort = "ID";
        int index = onlyDeleted.Find(ID);
        if (index >= 0)
        {
          DataRowView rowView = onlyDeleted[index];
          rowView.Delete();
          rowView.Row.AcceptChanges();
        }
      }
    }

    public void Remove(object value)
    {
      int index = this.IndexOf(value);
      if (index < 0)
      {
        // if value is not specific row view
        ((IList)this.DataView).Remove(value);
      }
      else
      {
        // only row view can be removed at specified index
        this.RemoveAt(index);
      }
    }

    public void RemoveAt(int index)
    {
      ((IList)this.DataView).RemoveAt(index);
    }

    public void RemoveIndex(PropertyDescriptor property)
    {
      ((IBindingList)this.DataView).RemoveIndex(property);
    }

    public void RemoveSort()
    {
      ((IBindingList)this.DataView).RemoveSort();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        this.DataView.Table.Dispose();
        this.DataView.Dispose();
      }

      base.Dispose(disposing);
    }

    protected virtual void InnerLoad()
    {
      bool oldEvents = this.SuppressListChanged;
      try
      {
        this.SuppressListChanged = true;
        this.DataView.Table.BeginLoadData();
        this.DataView.Table.Clear();
        this.adapter.Fill(this.DataView.Table);
      }
      finally
      {
        this.SuppressListChanged = oldEvents;
        this.DataView.Table.EndLoadData();
      }
      this.OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, 0));

      // Hide hidden fields
      if (this.HiddenFields != null)
      {
        foreach (string column in this.HiddenFields)
        {
          if (this.DataView.Table.Columns[column] != null)
          {
            this.DataView.Table.Columns[column].ColumnMapping = MappingType.Hidden;
          }
        }
      }
      if (this.DataView.Table.Columns["ID"] != null)
      {
        this.DataView.Table.Columns["ID"].ReadOnly = true;                // All ID column in tables are readonly
        this.DataView.Table.Columns["ID"].AutoIncrement = true;           // ID fields are autoincrement fields
        this.DataView.Table.Columns["ID"].AutoIncrementSeed = 1073741824L;
        this.DataView.Table.Columns["ID"].AutoIncrementStep = 1;
        this.DataView.Table.PrimaryKey = new DataColumn[] { this.DataView.Table.Columns["ID"] };  // All tables are by defalult sorted by ID.
      }
      if (this.DataView.Table.Columns["TS"] != null)
      {
        this.DataView.Table.Columns["TS"].ReadOnly = true;                // All tables are readonly TimeStam field
      }
    }

    protected virtual void OnAfterCreateSqlCommand()
    {
    }

    protected virtual void OnListChanged(ListChangedEventArgs e)
    {
      if (this.ListChanged != null && !this.SuppressListChanged)
      {
        this.ListChanged(this, e);
      }
    }

    protected virtual void ResetSort()
    {
      this.Sort = this.defaultSort;
    }

    protected virtual bool ShouldSerializeSort()
    {
      return this.Sort != this.defaultSort;
    }

    /// <summary>
    /// Wraps the rows of the data view.
    /// </summary>
    /// <returns>Array of IRow</returns>
    protected IRow[] RowArrayFromDataView(DataView dv)
    {
      IRow[] result = new IRow[dv.Count];
      for (int i = 0; i < dv.Count; i++)
      {
        result[i] = new RowWrapper((DataRow)dv[i].Row);
      }
      return result;
    }

    private bool AddHiddenField(string fieldToHide)
    {
      bool result = false;
      Hashtable fields = new Hashtable();
      if (this.HiddenFields != null)
      {
        foreach (string field in this.HiddenFields)
        {
          if (field == fieldToHide)
          {
            // Column which should be hidden is already hidden
            result = true;
            return result;
          }
          else
          {
            fields[field] = true;
          }
        }
      }
      int count = fields.Count;
      fields[fieldToHide] = true;
      if (fields.Count > count)
      {
        result = true;
      }
      ArrayList columns = new ArrayList();
      foreach (string s in fields.Keys)
      {
        columns.Add(s);
      }
      this.HiddenFields = (string[])columns.ToArray(typeof(string));

      return result;
    }

    private void DataView_ListChanged(object sender, ListChangedEventArgs e)
    {
      this.OnListChanged(e);
    }
    #region Initialize generated code
    /// <summary>
    /// Init method, do not edit
    /// </summary>
    public abstract void Init();
    #endregion
  }
}
