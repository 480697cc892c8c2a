using System;
using System.Collections;
using System.ComponentModel;
using System.Reflection;

using Zalnerix.Data;

using DbObjects;

namespace DbObjectsPg
{
	#region CDbObjectBase

	/// <summary>
	/// Base class for objects whose values are persisted in the database.
	/// </summary>
	[Serializable]
	public abstract class CDbObjectBase : IDbObject, IDirty, INotifyPropertyChanged, IProvideErrorInfo, IDataErrorInfo, IEditable, IEditableObject
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="CDbObjectBase"/> class.
		/// </summary>
		public CDbObjectBase()
		{
		}

		// Events

		/// <summary>
		/// Occurs when the value of the Dirty property changes from <K>true</K> to <K>false</K> or vice versa.
		/// </summary>
		[field: NonSerialized]
		public event EventHandler DirtyChanged;

		/// <summary>
		/// Occurs when editing of the <B>CDbObjectBase</B> instance begins, is ended or is cancelled.
		/// </summary>
		[field: NonSerialized]
		public event EditEventHandler Edit;

		/// <summary>
		/// Occurs when the value of a property in <B>CDbObjectBase</B> instance changes.
		/// </summary>
		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		// Properties

		/// <summary>
		/// Gets a value indicating whether the object's data has changed since the last time <see cref="AcceptChanges"/> was called.
		/// </summary>
		[Zalnerix.Data.GridBrowsable(Zalnerix.Data.GridBrowsable.Hidden)]
		[Zalnerix.Data.Filterable(false)]
		[DbColumn(false)]
		public virtual bool Dirty
		{
			// A new store starts dirty, so a freshly created object reports Dirty until
			// AcceptChanges runs or the store is filled from a record.
			get
			{
				return this.store.Dirty;
			}
		}

		/// <summary>
		/// Gets an error message indicating what is wrong with this object.
		/// </summary>
		[Zalnerix.Data.GridBrowsable(Zalnerix.Data.GridBrowsable.Hidden)]
		[Filterable(false)]
		[DbColumn(false)]
		public virtual string Error
		{
			get
			{
				// Object-level errors come first, then one line per property error, then the text
				// of each sub-object; trailing newlines are trimmed at the end.
				string text = string.Empty;
	
				// errors of this object
				if (ObjectError != string.Empty) 
					text += ObjectError + "\n";
	
				foreach(DictionaryEntry de in this.htErrors)
				{
					// The "this" entry holds the object-level error and is already emitted through
					// ObjectError above.
					if (de.Key.ToString() == "this") continue;
	
					string temp = de.Value.ToString();
					// Entries get a "- " bullet unless they already start with "-", e.g. "Name
					// missing" becomes "- Name missing".
					if (! temp.StartsWith("-")) text += "- ";
					text += temp;
					if (! text.EndsWith("\n")) text += "\n";
				}
				
				// errors of sub objects
				foreach (IEditableObject io in GetEditableSubobjects())
				{
					// A sub-object that reports its own errors is asked directly; otherwise a
					// DbComponentBase is unwrapped to its item, and anything else contributes
					// nothing.
					if (io is IProvideErrorInfo)
						text += ((IProvideErrorInfo)io).Error + "\n";
					else
					{
						CDbObjectBase sub = null;
						if (io is DbComponentBase)
							sub = (((DbComponentBase)io).item as CDbObjectBase);
						else if (io is CDbObjectBase)
							sub = (io as CDbObjectBase);
						if (sub != null)
							text += sub.Error;

						if (! text.EndsWith("\n")) text += "\n";
					}
				}
				
				// Only trailing '\n' is removed, so an object without errors yields an empty
				// string.
				text = text.TrimEnd('\n');
				return text;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the object's data has errors.
		/// </summary>
		[Zalnerix.Data.GridBrowsable(Zalnerix.Data.GridBrowsable.Hidden)]
		[Filterable(false)]
		[DbColumn(false)]
		public virtual bool HasErrors
		{
			get
			{
				// Any stored entry counts, including the object-level "this" entry; empty messages
				// are never stored, so the count is enough.
				bool result = (this.htErrors.Count > 0);
				if (result) return true;

				// errors of sub objects
				foreach (IEditableObject io in GetEditableSubobjects())
				{
					if (io is IProvideErrorInfo)
						result |= ((IProvideErrorInfo)io).HasErrors;
					else
					{
						CDbObjectBase sub = null;
						if (io is DbComponentBase)
							sub = (((DbComponentBase)io).item as CDbObjectBase);
						else if (io is CDbObjectBase)
							sub = (io as CDbObjectBase);

						if (sub != null)
						{
							result |= sub.HasErrors;
							if (result) return true;
						}
					}
				}
				
				return result;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the object's data has warnings.
		/// </summary>
		[Zalnerix.Data.GridBrowsable(Zalnerix.Data.GridBrowsable.Hidden)]
		[Filterable(false)]
		[DbColumn(false)]
		public virtual bool HasWarnings
		{
			get
			{
				bool result = (this.htWarnings.Count > 0);
				if (result) return true;

				foreach (IEditableObject io in GetEditableSubobjects())
				{
					if (io is IProvideErrorInfo)
						result |= ((IProvideErrorInfo)io).HasWarnings;
					else
					{
						CDbObjectBase sub = null;
						if (io is DbComponentBase)
							sub = (((DbComponentBase)io).item as CDbObjectBase);
						else if (io is CDbObjectBase)
							sub = (io as CDbObjectBase);

						if (sub != null)
						{
							result |= sub.HasWarnings;
							if (result) return true;
						}
					}
				}
				
				return result;
			}
		}

		/// <summary>
		/// Gets the object's unique identifier in the database.
		/// </summary>
		[Zalnerix.Data.GridBrowsable(Zalnerix.Data.GridBrowsable.ReadOnly)]
		[Zalnerix.Data.PropertyOrder(-1000)]
		[PropertyType(typeof(int))]
		[DbReadOnly()]
		[DbColumn(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual object ID
		{
			get 
			{
				// Throws ArgumentException if no "ID" field has been registered in the store.
				return this["ID"];
			}
		}

		/// <summary>
		/// Gets a value indicating whether the object is in edit mode.
		/// </summary>
		[Zalnerix.Data.GridBrowsable(Zalnerix.Data.GridBrowsable.Hidden)]
		[Filterable(false)]
		[DbColumn(false)]
		public virtual bool InEdit
		{
			get
			{
				// True while at least one sender's snapshot from BeginEdit is still pending.
				return (this.alBackup.Count > 0);
			}
		}

        /// <summary>
        /// Gets the long version of the time stamp (if possible).
        /// </summary>
        [Zalnerix.Data.GridBrowsable(Zalnerix.Data.GridBrowsable.ReadOnly)]
		[Zalnerix.Data.PropertyOrder(-998)]
		[DbColumn(false)]
        [Filterable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual ulong? LongTS
        {
            get
            {
                // Only an 8-byte array is converted; DBNull, null or any other length gives null.
                var bytes = this.TS as byte[];
                if (bytes == null || bytes.Length != 8)
                {
					return null;
                }
                ulong result = 0;
                foreach (var b in bytes)
                {
                    // The first byte is the most significant, e.g. {0,0,0,0,0,0,1,2} gives 0x0102
                    // = 258.
                    result = (result << 8) | b;
                }
                return result;
            }
        }

        /// <summary>
		/// Gets the error message for this object.
		/// </summary>
		[Zalnerix.Data.GridBrowsable(Zalnerix.Data.GridBrowsable.Hidden)]
		[Filterable(false)]
		[DbColumn(false)]
		public virtual string ObjectError
		{
			get
			{
				string text = string.Empty;
				// Object-level messages are stored under the key "this", which is where a null or
				// empty property name is mapped.
				if (this.htErrors["this"] != null)
					text = this.htErrors["this"].ToString();

				foreach (IEditableObject io in GetEditableSubobjects())
				{
					if (io is IProvideErrorInfo)
						text += ((IProvideErrorInfo)io).ObjectError + "\n";
					else
					{
						CDbObjectBase sub = null;
						if (io is DbComponentBase)
							sub = (((DbComponentBase)io).item as CDbObjectBase);
						else if (io is CDbObjectBase)
							sub = (io as CDbObjectBase);
						if (sub != null)
							text += sub.ObjectError + "\n";
					}
				}
				
				// Trimming both ends removes the leading newline left when this object has no own
				// error but a sub-object does.
				return text.Trim('\n');
			}
		}

		/// <summary>
		/// Gets the warning message for this object.
		/// </summary>
		[Zalnerix.Data.GridBrowsable(Zalnerix.Data.GridBrowsable.Hidden)]
		[Filterable(false)]
		[DbColumn(false)]
		public virtual string ObjectWarning
		{
			get
			{
				string text = string.Empty;
				if (this.htWarnings["this"] != null)
					text = this.htWarnings["this"].ToString();

				foreach (IEditableObject io in GetEditableSubobjects())
				{
					if (io is IProvideErrorInfo)
						text += ((IProvideErrorInfo)io).ObjectWarning + "\n";
					else
					{
						CDbObjectBase sub = null;
						if (io is DbComponentBase)
							sub = (((DbComponentBase)io).item as CDbObjectBase);
						else if (io is CDbObjectBase)
							sub = (io as CDbObjectBase);
						if (sub != null)
							text += sub.ObjectWarning + "\n";
					}
				}
				
				return text.Trim('\n');
			}
		}

		/// <summary>
		/// Gets the time stamp of the object in the database.
		/// </summary>
		[Zalnerix.Data.GridBrowsable(Zalnerix.Data.GridBrowsable.Hidden)]
		[Zalnerix.Data.PropertyOrder(-999)]
		[PropertyType(typeof(byte[]))]
		[DbReadOnly()]
		[Filterable(false)]
		[DbColumn(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual object TS
		{
			get 
			{
				return this["TS"];
			}
		}

		/// <summary>
		/// Gets the warning message.
		/// </summary>
		[Zalnerix.Data.GridBrowsable(Zalnerix.Data.GridBrowsable.Hidden)]
		[Filterable(false)]
		[DbColumn(false)]
		public virtual string Warning
		{
			get
			{
				string text = string.Empty;

				// warnings of this object
				if (ObjectWarning != string.Empty) 
					text += ObjectWarning + "\n";

				foreach(DictionaryEntry de in this.htWarnings)
				{
					if (de.Key.ToString() == "this") continue;
	
					string temp = de.Value.ToString();
					if (! temp.StartsWith("-")) text += "- ";
					text += temp + "\n";
				}
				
				// warnings of sub objects
				foreach (IEditableObject io in GetEditableSubobjects())
				{
					if (io is IProvideErrorInfo)
						text += ((IProvideErrorInfo)io).Warning + "\n";
					else
					{
						CDbObjectBase sub = null;
						if (io is DbComponentBase)
							sub = (((DbComponentBase)io).item as CDbObjectBase);
						else if (io is CDbObjectBase)
							sub = (io as CDbObjectBase);
						if (sub != null)
							text += sub.Warning + "\n";
					}
				}
				
				text = text.TrimEnd('\n');
				return text;
			}
		}

		// Get errors by propertyname
		string IDataErrorInfo.this[string propertyName]
		{
			get
			{
				string result = String.Empty;

				// Both lookups throw ArgumentException for a name that is not a public instance
				// property; a null or empty name returns the object-level messages.
				string propError = GetPropertyError(propertyName);
				string propWarning = GetPropertyWarning(propertyName);

				if (!String.IsNullOrWhiteSpace(propError))
				{
					result += propError;
				}
				if (!String.IsNullOrWhiteSpace(propWarning))
				{
					// The error comes first, and the warning follows on a new line only when both
					// are present.
					if (!String.IsNullOrWhiteSpace(result))
						result += Environment.NewLine;
					result += propWarning;
				}

				return result.Trim('\n');
			}
		}

		/// <summary>
		/// Gets or sets the internally managed store of object values.
		/// </summary>
		[DbColumn(false)]
		protected object this[string ColName]
		{
			get
			{
				return this.store[ColName];
			}
			set
			{
				// Null and empty string are both stored as DBNull, so clearing a text value never
				// leaves "" in the store.
				if (value == null || string.Empty.Equals(value)) value = DBNull.Value;

				// The getter throws for an unknown column. The flag below is true when the object
				// was clean before the change, so DirtyChanged fires only on the clean-to-dirty
				// transition.
				if (! this[ColName].Equals(value))
				{
					// remember state
					bool wasDirty = (! Dirty);

					// change
					this.store[ColName] = value;
					OnPropertyChanged(new PropertyChangedEventArgs(ColName));

					// raise event
					if (wasDirty) OnDirtyChanged(EventArgs.Empty);
				}
			}
		}

		#region Methods

		/// <summary>
		/// Loads the object with the specified identifier from the database.
		/// </summary>
		/// <param name="t">The transaction to wrap the load operation into.</param>
		/// <param name="id">The identifier of the object.</param>
		public abstract void Load(ATransaction t, int id);

		/// <summary>
		/// Resets the object's dirty state to false.
		/// </summary>
		public virtual void AcceptChanges()
		{
			// DirtyChanged fires only when the store actually goes from dirty to clean.
			if (this.Dirty)
			{
				this.store.AcceptChanges();
				if (! this.Dirty) OnDirtyChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Puts the <B>CDbObjectBase</B> instance into edit mode.
		/// </summary>
		/// <remarks>
		/// If a <B>CDbObjectBase</B> instance is already in edit mode and this method is called twice, the second call will have no effect. 
		/// </remarks>
		public void BeginEdit()
		{
			// The object itself acts as the sender, so this snapshot level is independent of
			// levels opened by other senders.
			this.BeginEdit(this);
		}

		/// <summary>
		/// Puts the <B>CDbObjectBase</B> instance into edit mode.
		/// </summary>
		public virtual void BeginEdit(object sender)
		{
			// already in backup-list?
			foreach (object[] backupItems in this.alBackup)
				if (sender == backupItems[0]) return;

			// clone everything
			CDbObjectDataStore storeBackup	= this.store.Copy();
			// A repeated BeginEdit from the same sender returns before this point, so only its
			// first snapshot is kept. Errors and warnings are copied along with the values so
			// CancelEdit can revert them too.
			Hashtable htErrorsBackup		= ((Hashtable)this.htErrors.Clone());
			Hashtable htWarningBackup		= ((Hashtable)this.htWarnings.Clone());

 			// put items in list
			object[] items	= new object[] {sender, storeBackup, htErrorsBackup, htWarningBackup};

			// Add
			this.alBackup.Add(items);

			// edit children, too
			foreach (IEditableObject io in GetEditableSubobjects())
			{
				// Children receive the same sender so a later CancelEdit or EndEdit with that
				// sender finds their matching snapshot; null fields are skipped.
				if (io is IEditable)
					((IEditable)io).BeginEdit(sender);
				else if (io != null)
					io.BeginEdit();
			}

			// Raise Event
			OnEdit(new EditEventArgs((IEditable)this, EditEventType.Begin));
		}

		/// <summary>
		/// Discards changes since the last <see cref="BeginEdit"/> call.
		/// </summary>
		public void CancelEdit()
		{
			this.CancelEdit(this);
		}
		
		/// <summary>
		/// Discards changes since the last <see cref="BeginEdit"/> call.
		/// </summary>
		public virtual void CancelEdit(object sender)
		{
			// in edit mode at all?
			if (! this.InEdit) return;

			// search item in alBackup
			object[] items	= null;
			// A sender without a snapshot leaves the object untouched and raises no events.
			int index		= 0;

			// find backup list
			for (index = 0; index < alBackup.Count; index++)
			{
				items = (object[])this.alBackup[index];
				if (sender == items[0]) break;
				items = null;
			}

			if (items == null) return;
				
			// update data
			this.store		= (CDbObjectDataStore)items[1];
			// The snapshot instance itself becomes the live store, and snapshots of other senders
			// stay in the list.
			this.htErrors	= (Hashtable)items[2];
			this.htWarnings	= (Hashtable)items[3];

			// remove item
			alBackup.RemoveAt(index);

			// suspend property change events for a while
			var subobjects = GetEditableSubobjects();
			// This object's PropertyChanged stays silent while children revert; the finally block
			// clears the flag even if a child throws.
			try
			{
				this.propertyChangedEventSuspended = true;

				// edit children, too
				foreach (IEditableObject io in subobjects)
				{
					if (io is IEditable)
						((IEditable)io).CancelEdit(sender);
					else if (io != null)
						io.CancelEdit();
				}
			}
			finally
			{
				this.propertyChangedEventSuspended = false;
			}

			// raise events
			OnEdit(new EditEventArgs((IEditable)this, EditEventType.Cancel));
			// A null property name tells listeners that every property may have changed.
			OnPropertyChanged(new PropertyChangedEventArgs((string)null));
		}

		/// <summary>
		/// Clears errors of this instance and its contained columns.
		/// </summary>
		public virtual void ClearErrors()
		{
			// Clears recursively through sub-objects, then raises a single "Error" notification
			// for this object.
			this.htErrors.Clear();

			// for subobjects
			foreach (IEditableObject io in GetEditableSubobjects())
			{
				if (io is IProvideErrorInfo)
					((IProvideErrorInfo)io).ClearErrors();
				else
				{
					CDbObjectBase sub = null;
					if (io is DbComponentBase)
						sub = (((DbComponentBase)io).item as CDbObjectBase);
					else if (io is CDbObjectBase)
						sub = (io as CDbObjectBase);

					if (sub != null)
						sub.ClearErrors();
				}
			}

			OnPropertyChanged(new PropertyChangedEventArgs("Error"));
		}

		/// <summary>
		/// Clears warnings of this instance and its contained columns.
		/// </summary>
		public virtual void ClearWarnings()
		{
			this.htWarnings.Clear();

			foreach (IEditableObject io in GetEditableSubobjects())
			{
				if (io is IProvideErrorInfo)
					((IProvideErrorInfo)io).ClearWarnings();
				else
				{
					CDbObjectBase sub = null;
					if (io is DbComponentBase)
						sub = (((DbComponentBase)io).item as CDbObjectBase);
					else if (io is CDbObjectBase)
						sub = (io as CDbObjectBase);

					if (sub != null)
						sub.ClearWarnings();
				}
			}

			OnPropertyChanged(new PropertyChangedEventArgs("Warning"));
		}

		/// <summary>
		/// Deletes the object's row from the database.
		/// </summary>
		/// <param name="t">The transaction to wrap the delete operation into.</param>
		public virtual void Delete(ATransaction t)
		{
			// backup data state
			BackupData();

			// register
			t.Finished += new EventHandler(OnTransactionFinished);
		}

		/// <summary>
		/// Commits changes since the last <see cref="BeginEdit"/> call.
		/// </summary>
		public void EndEdit()
		{
			this.EndEdit(this);
		}

		/// <summary>
		/// Commits changes since the last <see cref="BeginEdit"/> call.
		/// </summary>
		public virtual void EndEdit(object sender)
		{
			// in edit mode at all?
			if (! this.InEdit) return;

			// search item in alBackup
			object[] items	= null;
			// Changes are kept; only this sender's snapshot is discarded, and other senders can
			// still cancel back to theirs.
			int index		= 0;

			// find backup list
			for (index = 0; index < this.alBackup.Count; index++)
			{
				items = (object[])this.alBackup[index];
				if (sender == items[0]) break;
				items = null;
			}

			// An unknown sender is ignored, so children are not ended either and no Edit event is
			// raised.
			if (items == null) return;

			// remove item
			this.alBackup.RemoveAt(index);

			// edit children, too
			foreach (IEditableObject io in GetEditableSubobjects())
			{
				if (io is IEditable)
					((IEditable)io).EndEdit(sender);
				else if (io != null)
					io.EndEdit();
			}

			OnEdit(new EditEventArgs((IEditable)this, EditEventType.End));
		}

		/// <summary>
		/// Gets the error message for the property with the given name based on internal validation rules.
		/// </summary>
		/// <param name="propertyName">The name of the property whose error message is to be retrieved.</param>
		/// <returns></returns>
		public virtual string GetPropertyError(string propertyName)
		{
			// Null or empty selects the object-level entry; any other name must be a public
			// instance property of the runtime type or ArgumentException is thrown.
			if (String.IsNullOrEmpty(propertyName))
			{
				propertyName = "this";
			}
			else if (propertyName != "this")
			{
				if (GetType().GetProperty(propertyName, BindingFlags.Instance | BindingFlags.Public) == null)
				{
					throw new ArgumentException(String.Format("No public property '{0}' exists on class '{1}'.", propertyName, GetType().Name));
				}
			}

			return this.htErrors[propertyName] == null ? String.Empty : this.htErrors[propertyName].ToString();
		}

		/// <summary>
		/// Gets the warning message for the property with the given name based on internal validation rules.
		/// </summary>
		/// <param name="propertyName">The name of the property whose warning message is to be retrieved.</param>
		/// <returns></returns>
		public virtual string GetPropertyWarning(string propertyName)
		{
			if (String.IsNullOrEmpty(propertyName))
			{
				propertyName = "this";
			}
			else if (propertyName != "this")
			{
				if (GetType().GetProperty(propertyName, BindingFlags.Instance | BindingFlags.Public) == null)
				{
					throw new ArgumentException(String.Format("No public property '{0}' exists on class '{1}'.", propertyName, GetType().Name));
				}
			}

			return this.htWarnings[propertyName] == null ? String.Empty : this.htWarnings[propertyName].ToString();
		}

		/// <summary>
		/// Resets the object (called after a doofy delete operation by the object browser to resync object display).
		/// </summary>
		public virtual void Reset()
		{
			// Fields stay registered while values fall back to their defaults on next access, and
			// the store becomes dirty.
			this.store.Clear();
			EnsureRecord();
		}

		/// <summary>
		/// Updates the object's database representation as well as in-memory state.
		/// </summary>
		/// <param name="t">The transaction to be wrapped the save operation into.</param>
		public virtual void Save(ATransaction t)
		{
			// Validate first clears all errors and warnings, so only messages added during this
			// run decide the outcome. On errors the method throws before any backup is taken or
			// the transaction is subscribed.
			Validate(t);
			if (HasErrors) throw new Zalnerix.UserException(Error);

			// backup data state
			BackupData();

			// register
			t.Finished += new EventHandler(OnTransactionFinished);
		}
	
		/// <summary>
		/// Validates and if neccessary corrects the object's values.
		/// </summary>
		/// <remarks>
		/// This method may temper the object's data. Also, its basically up to derived implementations how to handle veritification. 
		/// </remarks>
		/// <param name="t">The transaction that is to be used for additional veritification purposes.</param>
		public virtual void Validate(ATransaction t)
		{
			// reset error comment
			this.ClearErrors();
			this.ClearWarnings();
		}
		
		#endregion

		#region Helper Methods

		/// <summary>
		/// Converts the specified object instance to a <see cref="Nullable"/> instance of the specified value type.
		/// </summary>
		/// <typeparam name="T">An arbitrary value-type.</typeparam>
		/// <param name="obj">The object that is to be converted.</param>
		/// <returns></returns>
		protected static T? GetNullable<T>(object obj) where T : struct
		{
			return SHelper.GetNullable<T>(obj);
		}

		/// <summary>
		/// Adds the specified error message to the store of error messages linked to the specified property.
		/// </summary>
		/// <param name="propertyName">The name of the property of the object.</param>
		/// <param name="error">The error message.</param>
		protected virtual void AddPropertyError(string propertyName, string error)
		{
			if (String.IsNullOrEmpty(propertyName))
			{
				propertyName = "this";
			}
			else if (propertyName != "this")
			{
				if (GetType().GetProperty(propertyName, BindingFlags.Instance | BindingFlags.Public) == null)
				{
					throw new ArgumentException(String.Format("No public property '{0}' exists on class '{1}'.", propertyName, GetType().Name));
				}
			}

			// The name is validated first, so an unknown property throws even when the message is
			// empty.
			if (error == null || error.Length<1) return;

			string oldError = GetPropertyError(propertyName);
			// Messages for one property accumulate, e.g. adding "A" then "B" stores "A\nB".
			if (oldError.Length > 0) oldError += "\n";
			oldError += error;

			SetPropertyError(propertyName, oldError);
		}


		/// <summary>
		/// Adds the specified warning message to the store of warning messages linked to the specified property.
		/// </summary>
		/// <param name="propertyName">The name of the property of the object.</param>
		/// <param name="warning">The warning message.</param>
		protected virtual void AddPropertyWarning(string propertyName, string warning)
		{
			if (String.IsNullOrEmpty(propertyName))
			{
				propertyName = "this";
			}
			else if (propertyName != "this")
			{
				if (GetType().GetProperty(propertyName, BindingFlags.Instance | BindingFlags.Public) == null)
				{
					throw new ArgumentException(String.Format("No public property '{0}' exists on class '{1}'.", propertyName, GetType().Name));
				}
			}

			if (warning == null || warning.Length<1) return;

			string oldWarning = GetPropertyWarning(propertyName);
			if (oldWarning.Length > 0) oldWarning += "\n";
			oldWarning += warning;

			SetPropertyWarning(propertyName, oldWarning);
		}

		/// <summary>
		/// Copies the object's internally managed store of object values to an internal backup store.
		/// </summary>
		protected void BackupData()
		{
			// A copy with cloned byte arrays, so later edits cannot alter what a rollback
			// restores. There is a single slot, so a second Save or Delete before the first
			// transaction finishes replaces it.
			this.storePersistencyBackup = this.store.Copy();
		}

		/// <summary>
		/// Clears the internally managed backup of object values.
		/// </summary>
		protected void ClearBackup()
		{
			this.storePersistencyBackup = null;
		}

		/// <summary>
		/// Performs setup of the object to prepare for adding a new record.
		/// </summary>
		/// <remarks>
		/// This method is implemented by derived classes to ensure that required fields such as ID and TS are initialized. Typical implementations
		/// of this method only add those fields that aren't inherited from base classes.
		/// </remarks>
		protected virtual void EnsureRecord()
		{
		}


		/// <summary>
		/// Retrieves all table columns that use the concept of editable sub-objects.
		/// </summary>
		/// <returns></returns>
		protected IEditableObject[] GetEditableSubobjects()
		{
			// get all public or protected fields
			FieldInfo[] fields = this.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic);

			// Private fields declared in base classes are not returned by reflection on GetType().
			// Null field values are included, and a value not implementing IEditableObject makes
			// the final cast throw InvalidCastException.
			object[] atts;
			ArrayList alSubobjects	= new ArrayList();

			foreach (FieldInfo f in fields)
			{
				// do we have EditableSubobjectAttribute?
				atts = f.GetCustomAttributes(typeof(EditableSubobjectAttribute), true);

				// check values of attribute
				if (atts.Length != 0)
				{
					// Only the first matching attribute on a field is consulted.
					if (((EditableSubobjectAttribute)atts[0]).IsEditableSubobject)
						alSubobjects.Add(f.GetValue(this));
				}
			}
			

			// return results
			return (IEditableObject[])alSubobjects.ToArray(typeof(IEditableObject));
		}

		/// <summary>
		/// Raises object's <see cref="DirtyChanged"/> event.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnDirtyChanged(EventArgs e)
		{
			if (this.DirtyChanged != null) this.DirtyChanged(this, e);
		}

		/// <summary>
		/// Raises the object's <see cref="Edit"/> event.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnEdit(EditEventArgs e)
		{
			if (this.Edit != null) this.Edit(this, e);
		}

		/// <summary>
		/// Raises object's <see cref="PropertyChanged"/> event.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			// No listener is called while CancelEdit is reverting sub-objects.
			if (!this.propertyChangedEventSuspended && this.PropertyChanged != null) this.PropertyChanged(this, e);
		}

		/// <summary>
		/// Handles the Finished event of the transactions that have been opened to update the object in the persistent storage.
		/// </summary>
		/// <param name="sender">The <see cref="ATransaction"/> instance that triggered this event.</param>
		/// <param name="e"></param>
		protected virtual void OnTransactionFinished(object sender, EventArgs e)
		{
			// Only a committed transaction keeps the new values; every other state restores the
			// backup taken before saving or deleting.
			switch (((ATransaction)sender).State)
			{
				case TransactionState.Commited:
					AcceptChanges();
					break;

				default:
				case TransactionState.RolledBack:
				case TransactionState.Waiting:
					RestoreData();
					break;
			}

			// The handler detaches itself, so one Save or Delete reacts to exactly one transaction
			// outcome.
			ClearBackup();
			((ATransaction)sender).Finished -= new EventHandler(OnTransactionFinished);
		}

		/// <summary>
		/// Restore the object's internally managed store of object values to those that have been previously backupped.
		/// </summary>
		protected void RestoreData()
		{
			// Without a backup the values stay as they are, but listeners are still told that all
			// properties changed.
			if (this.storePersistencyBackup != null) this.store = this.storePersistencyBackup;
			OnPropertyChanged(new PropertyChangedEventArgs((string)null));
		}

		/// <summary>
		/// Stores the value of the object's <see cref="CDbObjectBase.ID"/> property in its internal store of object values.
		/// </summary>
		/// <param name="id"></param>
		protected virtual void SetID(object id)
		{
			// Goes through the indexer, so null becomes DBNull and an "ID" field must exist.
			this["ID"] = id;
		}

		/// <summary>
		/// Sets the store of error messages linked to the object itself.
		/// </summary>
		/// <param name="error">The error message.</param>
		protected virtual void SetObjectError(string error)
		{
			SetPropertyError(null, error);
		}

		/// <summary>
		/// Sets the store of warning messages linked to the object itself.
		/// </summary>
		/// <param name="warning">The warning message.</param>
		protected virtual void SetObjectWarning(string warning)
		{
			SetPropertyWarning(null, warning);
		}

		/// <summary>
		/// Sets the store of error messages linked to the specified property.
		/// </summary>
		/// <param name="propertyName">The name of the property of the object.</param>
		/// <param name="error">The error message.</param>
		protected virtual void SetPropertyError(string propertyName, string error)
		{
			if (String.IsNullOrEmpty(propertyName))
			{
				propertyName = "this";
			}
			else if (propertyName != "this")
			{
				if (GetType().GetProperty(propertyName, BindingFlags.Instance | BindingFlags.Public) == null)
				{
					throw new ArgumentException(String.Format("No public property '{0}' exists on class '{1}'.", propertyName, GetType().Name));
				}
			}

			if (error == null) error = string.Empty;
			// An unchanged message raises no event.
			if (this.GetPropertyError(propertyName) == error) return;

			// Empty messages are removed rather than stored, which keeps HasErrors equal to "any
			// non-empty message".
			if (error.Length<1) this.htErrors.Remove(propertyName);
			else this.htErrors[propertyName] = error;

			OnPropertyChanged(new PropertyChangedEventArgs("Error"));
		}


		/// <summary>
		/// Sets the store of warning messages linked to the specified property.
		/// </summary>
		/// <param name="propertyName">The name of the property of the object.</param>
		/// <param name="warning">The warning message.</param>
		protected virtual void SetPropertyWarning(string propertyName, string warning)
		{
			if (String.IsNullOrEmpty(propertyName))
			{
				propertyName = "this";
			}
			else if (propertyName != "this")
			{
				if (GetType().GetProperty(propertyName, BindingFlags.Instance | BindingFlags.Public) == null)
				{
					throw new ArgumentException(String.Format("No public property '{0}' exists on class '{1}'.", propertyName, GetType().Name));
				}
			}

			if (warning == null) warning = string.Empty;
			if (this.GetPropertyWarning(propertyName) == warning) return;

			// Same rule as errors: an empty warning removes the entry so HasWarnings stays false.
			if (warning.Length<1) this.htWarnings.Remove(propertyName);
			else this.htWarnings[propertyName] = warning;

			OnPropertyChanged(new PropertyChangedEventArgs("Warning"));
		}

		/// <summary>
		/// Stores the value of the object's <see cref="CDbObjectBase.TS"/> property in its internal store of object values.
		/// </summary>
		/// <param name="ts"></param>
		protected virtual void SetTS(object ts)
		{
			this["TS"] = ts;
		}

		#endregion


		#region Members

		// Attributes to be considered during editing

		/// <summary>
		/// Used to suppress the <see cref="PropertyChanged"/> event while sub-objects are being reverted.
		/// </summary>
		protected bool propertyChangedEventSuspended = false;

        // Error message representation

        /// <summary>
        /// Used to collect error messages related to the current <see cref="CDbObjectBase"/> instance.
        /// </summary>
        protected Hashtable htErrors	= new Hashtable();

		// Warning message representation

		/// <summary>
		/// Used to collect warning messages related to the current <see cref="CDbObjectBase"/> instance.
		/// </summary>
		protected Hashtable htWarnings	= new Hashtable();

		// The internal 
		// store

		/// <summary>
		/// The internal store of the object's values.
		/// </summary>
		[NonSerialized()] private CDbObjectDataStore storePersistencyBackup;
		protected CDbObjectDataStore store = new CDbObjectDataStore();

		// Backup list

		/// <summary>
		/// Used to keep track of all backups of the <see cref="CDbObjectBase"/> instance.
		/// </summary>
		protected ArrayList alBackup = new ArrayList();
		#endregion
	}

	#endregion

}
