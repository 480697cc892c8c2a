/*
 * Holds a bindable, indexed list of database objects of one type, loads it from PostgreSQL and
 * writes changes back inside a caller's transaction. Load goes through LoadCore, which wraps the
 * item type's generated SELECT in a subquery, appends an optional filter and passes the reader to
 * Fill, which replaces the whole contents. Removing an item that has an int ID queues it in
 * listDeleted. Save deletes the queued items, saves each dirty item and registers for the
 * transaction's Finished event, so a commit clears dirty state and the queue through
 * AcceptChanges. The IDbView members refresh or delete a single row by ID.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Reflection;

using Zalnerix.Collections;
using Zalnerix.Data;
using Zalnerix.Text;

using DbObjects;

using Npgsql;

namespace DbObjectsPg
{
    /// <summary>
    /// T needs a public parameterless constructor because Fill, LoadCore and the IDbView members
    /// create items themselves.
    /// </summary>
    [Serializable]
    public class DbObjectCollection<T> : IndexedBindingList<T>, ITypedList, IComponent, IDisposable, ILoadableDataSource, IListSource, IDbView where T : CDbObjectAutoPersist, new()
    {
        #region Constructors
        public DbObjectCollection()
        {
        }
        /// <summary>
        /// Dispose(false) does nothing beyond raising Disposed.
        /// </summary>
        ~DbObjectCollection()
        {
            Dispose(false);
        }
        #endregion

        #region Fields
        private string name;
        [NonSerialized]
        private ISite site;
        /// <summary>
        /// Holds items removed from the list that had an int ID, which marks a row that exists in
        /// the database; Save deletes them, and AcceptChanges or Fill empties the queue. An item
        /// without an int ID is never queued, so removing an unsaved item simply drops it.
        /// </summary>
        protected System.Collections.Generic.List<T> listDeleted = new System.Collections.Generic.List<T>();
        #endregion

        #region Events
        [field: NonSerialized]
        public event EventHandler Disposed;
        #endregion

        #region Properties
        public virtual bool Dirty
        {
            get
            {
                // Pending deletions alone make the list dirty, e.g. after removing one saved item
                // from an otherwise clean list.
                if (listDeleted.Count > 0) return true;
                foreach (T item in this)
                    if (item.Dirty) return true;
                return false;
            }
        }
        public string Errors
        {
            get
            {
                // Each non-empty item error is followed by a newline, so errors "A" and "B" give
                // "A\nB\n", and no errors give an empty string.
                string res = string.Empty;
                foreach (T item in this)
                    if (!string.IsNullOrEmpty(item.Error))
                        res += item.Error + '\n';
                return res;
            }
        }
        [Browsable(false)]
        public bool HasErrors
        {
            get
            {
                foreach (T item in this)
                    if (item.HasErrors) return true;
                return false;
            }
        }
        [Browsable(false)]
        public bool HasWarnings
        {
            get
            {
                foreach (T item in this)
                    if (item.HasWarnings) return true;
                return false;
            }
        }
        [Browsable(false)]
        public string Name
        {
            get
            {
                // When no subclass has set a name, falls back to a value built from the runtime
                // type's name.
                return name ?? (string)(ToApp)GetType().Name;
            }
            protected set
            {
                name = value;
            }
        }
        public string Warning
        {
            get
            {
                string res = string.Empty;
                foreach (T item in this)
                    if (!string.IsNullOrEmpty(item.Warning))
                        res += item.Warning + '\n';
                return res;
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
        string IDbView.CaptionText
        {
            get
            {
                return Name;
            }
        }
        IRow[] IDbView.Rows
        {
            get
            {
                // Each read wraps every item in a new RowWrapper, so the array reflects the list's
                // count and order at that moment.
                IRow[] res = new IRow[Count];
                for (int i = 0; i < Count; i++)
                    res[i] = new DbObjects.Collections.RowWrapper(this[i]);
                return res;
            }
        }
        #endregion

        #region Explicit Interface Methods
        bool IListSource.ContainsListCollection
        {
            get
            {
                return false;
            }
        }
        #endregion

        #region Protected Virtual Properties
        protected virtual Filter InnerFilter
        {
            get
            {
                // Subclasses override this to restrict every load; it goes to the item's select
                // generator, while the filter passed to Load is applied outside that query.
                return null;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// TransactionFinished calls this after a commit; calling it earlier forgets queued
        /// deletions that were never sent to the database.
        /// </summary>
        public void AcceptChanges()
        {
            foreach (T item in this)
                item.AcceptChanges();
            listDeleted.Clear();
        }
        public void ClearDeleted()
        {
            listDeleted.Clear();
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        public virtual PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors)
        {
            // With no items and no accessors there is no instance to inspect, so the properties
            // come straight from T's type descriptor.
            if (Count < 1)
            {
                if (listAccessors == null || listAccessors.Length < 1)
                    return TypedListHelper.PostProcessProperties(TypeDescriptor.GetProperties(typeof(T)));
            }
            return TypedListHelper.GetItemProperties(this, listAccessors, true, false).Sort(new PropertyOrderComparer()) as PropertyDescriptorCollection;
        }
        public virtual string GetListName(PropertyDescriptor[] listAccessors)
        {
            return TypedListHelper.GetListName(this, listAccessors, true);
        }
        void IDbView.Delete(int ID, ATransaction t)
        {
            // Linear search by ID; the first match wins.
            int i = -1;
            for (int j = 0; j < Count; j++)
                if (ID.Equals(this[j].ID))
                {
                    i = j;
                    break;
                }

            // A listed item is deleted in the database at once and then removed; it is also taken
            // out of listDeleted in case the removal queued it, so Save does not delete it a
            // second time.
            if (i >= 0)
            {
                var item = this[i];
                item.Delete(t);
                RemoveAt(i);
                listDeleted.Remove(item);
            }
            else
            {
                // The ID is not listed: a fresh item is loaded by ID and deleted only if the load
                // produced an int ID, i.e. the row exists.
                var item = new T();
                item.Load(t, ID);
                if (item.ID is int)
                    item.Delete(t);
            }
        }
        IRow IDbView.GetIRow(int index)
        {
            return new DbObjects.Collections.RowWrapper(this[index]);
        }
        void IDbView.RefreshRow(int ID, ATransaction t)
        {
            int i = -1;
            for (int j = 0; j < Count; j++)
                if (ID.Equals(this[j].ID))
                {
                    i = j;
                    break;
                }

            // A listed item is reloaded in place; if it no longer has an int ID afterwards, the
            // row is gone, so the item leaves the list without staying queued for deletion.
            if (i >= 0)
            {
                var item = this[i];
                item.Load(t, ID);
                if (!(item.ID is int))
                {
                    RemoveAt(i);
                    listDeleted.Remove(item);
                }
            }
            else
            {
                // An ID not yet listed is loaded and appended only if the row exists.
                var item = new T();
                item.Load(t, ID);
                if(item.ID is int)
                    Add(item);
            }
        }
        System.Collections.IList IListSource.GetList()
        {
            return this;
        }
        /// <summary>
        /// Both overloads need a transaction because LoadCore takes its connection from it; the
        /// current contents are replaced, not merged.
        /// </summary>
        public void Load(Filter filter, ATransaction t)
        {
            if (t == null)
                throw new ArgumentNullException("t");

            LoadCore(filter, t);
        }
        public void Load(ATransaction t)
        {
            if (t == null)
                throw new ArgumentNullException("t");

            LoadCore(null, t);
        }
        public void RefreshItem(int sortedIndex, ATransaction t)
        {
            if (t == null)
                throw new ArgumentNullException("t");

            // The item must already have an int ID, or the cast throws. If the reload clears the
            // ID, Remove does not queue the item, because RemoveBase queues only items with an int
            // ID.
            var item = this[sortedIndex];
            item.Load(t, (int)item.ID);
            if (!(item.ID is int))
                Remove(item);
        }
        public void RefreshItem(T item, ATransaction t)
        {
            if (item == null)
                throw new ArgumentNullException("item");
            if (t == null)
                throw new ArgumentNullException("t");

            // Looks up the item's position and delegates, so both overloads follow the same
            // reload-and-remove rule.
            int index = IndexOf(item);
            if (index < 0)
                throw new ArgumentException("The specified item is not member of this collection.");
            RefreshItem(index, t);
        }
        public virtual void Save(ATransaction t)
        {
            if (t == null)
                throw new ArgumentNullException("t");

            // Subscribing before any work means a later commit of t accepts the changes. A
            // rollback leaves the dirty flags and the deletion queue as they are, so Save can be
            // tried again.
            t.Finished += TransactionFinished;
            // Queued deletions run before any item is saved.
            foreach (var item in listDeleted)
                item.Delete(t);

            // The loop runs over a copy, so it is not disturbed if saving an item changes the
            // list.
            var arr = ToArray();
            // BeginInit always runs, but EndInit only when IsInitialized was true on entry; Fill
            // follows the same pattern.
            bool init = IsInitialized;
            try
            {
                BeginInit();
                foreach (var item in arr)
                    if (item.Dirty)
                        item.Save(t);
            }
            finally
            {
                if (init)
                    EndInit();
            }
        }
        public T[] ToArray()
        {
            T[] res = new T[Count];
            for (int i = 0; i < res.Length; i++)
                res[i] = this[i];
            return res;
        }
        public F[] ToArray<F>()
        {
            // The check compares the types once: F must be T or a base type or interface of T. For
            // example, ToArray<object>() works, while a type unrelated to T throws
            // InvalidCastException before anything is copied.
            if (!typeof(F).IsAssignableFrom(typeof(T)))
                throw new InvalidCastException(string.Format("Type '{0}' is not convertible to type '{1}'.", typeof(T).Name, typeof(F).Name));

            F[] res = new F[Count];
            for (int i = 0; i < res.Length; i++)
                res[i] = (F)(object)this[i];
            return res;
        }
        public virtual void Validate(ATransaction t)
        {
            foreach (var item in this)
                item.Validate(t);
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Only raises Disposed; the list contents and pending deletions are left untouched.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            OnDisposed(EventArgs.Empty);
        }
        protected virtual void Fill(IDataReader reader)
        {
            bool init = IsInitialized;
            try
            {
                BeginInit();
                // The deletion queue is cleared as well, so items removed but not yet saved are
                // dropped without being deleted.
                Clear();
                listDeleted.Clear();
                while (reader.Read())
                {
                    // Each row becomes a new T that reads its own columns from the reader.
                    var item = new T();
                    item.Fill(reader);
                    Add(item);
                }
            }
            finally
            {
                if (init)
                    EndInit();
            }
        }
        protected virtual void LoadCore(Filter filter, ATransaction t)
        {
            // Wrapping the generated query as a subquery lets the caller's filter be appended as a
            // plain WHERE without clashing with clauses already in the generated SQL; e.g. "SELECT
            // a FROM x WHERE b" becomes "SELECT * FROM (SELECT a FROM x WHERE b) AS xxxxx WHERE
            // …".
            NpgsqlCommand cmd = new T().GenerateSelectCommand(InnerFilter);
            cmd.CommandText = string.Format("SELECT * FROM ({0}) AS xxxxx", cmd.CommandText);
            if (filter != null)
                cmd.CommandText += " WHERE " + CCommandBuilderSelect.GetWhereClause(filter, cmd);
            cmd.Connection = t.Connection;
            // The command runs inside the caller's transaction on that transaction's connection.
            cmd.Transaction = (NpgsqlTransaction)t;
            using (var reader = cmd.ExecuteReader())
                Fill(reader);
        }
        protected virtual void OnDisposed(EventArgs e)
        {
            if (Disposed != null)
                Disposed(this, e);
        }
        protected override void RemoveAtBase(int sortedIndex)
        {
            // The item is read before removal because afterwards the index no longer points at it;
            // only items with an int ID are queued.
            var item = this[sortedIndex];
            base.RemoveAtBase(sortedIndex);
            if (item.ID is int)
                listDeleted.Add(item);
        }
        protected override bool RemoveBase(T item)
        {
            // Queues only when the base class actually removed the item, so removing a non-member
            // queues nothing.
            bool res = base.RemoveBase(item);
            if (res && (item.ID is int))
                listDeleted.Add(item);
            return res;
        }
        protected virtual void TransactionFinished(object sender, EventArgs e)
        {
            ATransaction t = (ATransaction)sender;
            // Unsubscribing first makes each Save registration fire once; only a committed
            // transaction accepts the changes.
            t.Finished -= TransactionFinished;
            if (t.State == TransactionState.Committed)
                AcceptChanges();
        }
        #endregion
    }
}
