using System;
using System.Runtime.CompilerServices;

namespace DbObjectsPg
{
	/// <summary>
	/// Represents a dynamic container of multiple values with individual names and types.
	/// </summary>
	/// <remarks>
	/// The fields store their associated object using dynamic, memory-efficient mapping. The store maintains a <see cref="Dirty"/>
	/// property that reports whether any modification occured since the last called to <see cref="AcceptChanges"/>. Application can
	/// also explicitly call <see cref="Clear"/> to reset the store to its default state.
	/// </remarks>
	[Serializable]
	public sealed class CDbObjectDataStore
	{
		private CDbObjectDataStoreFieldCollection	_fields;
		private object[]							_values;
		/// <summary>
		/// A new or cleared store is dirty until AcceptChanges or Fill runs.
		/// </summary>
		private bool								_dirty			= true;
		private string								_tableName		= string.Empty;

		/// <summary>
		/// Initializes a new instance of the <see cref="CDbObjectDataStore"/> class.
		/// </summary>
		public CDbObjectDataStore()
		{
		}

		/// <summary>
		/// Gets a value indicating whether the store has been modified since the last time <see cref="AcceptChanges"/> was invoked.
		/// </summary>
		public bool Dirty
		{
			get
			{
				return _dirty;
			}
		}

		/// <summary>
		/// Gets the collection of field definitions stored in the current store instance.
		/// </summary>
		public CDbObjectDataStoreFieldCollection Fields
		{
			get
			{
				if (_fields == null)
				{
					_fields = new CDbObjectDataStoreFieldCollection();
				}
				return _fields;
			}
		}

		/// <summary>
		/// Gets or sets the name of the table whose values are represented by the current store instance.
		/// </summary>
		public string TableName
		{
			get
			{
				return _tableName;
			}
			set
			{
				_tableName = value ?? string.Empty;
			}
		}

		private object[] Values
		{
			get
			{
				// Values are rebuilt when fields were added since the last access: existing values
				// keep their positions and new slots receive copies of the defaults. This relies
				// on fields only ever being appended.
				if (_values == null || _values.Length != Fields.Count)
				{
					object[] values = new object[Fields.Count];
					for (int i = 0; i < values.Length; i++)
					{
						if (_values != null && i < _values.Length)
						{
							values[i] = CloneValue(_values[i]);
						}
						else
						{
							// The default is cloned so a byte-array default is never shared with,
							// or mutated through, a stored value.
							values[i] = CloneValue(Fields[i].DefaultValue);
						}
					}
					_values = values;
				}
				return _values;
			}
		}

		/// <summary>
		/// Gets or sets the value of the specified field.
		/// </summary>
		/// <param name="fieldName">The name of the field to get or set.</param>
		/// <returns></returns>
		/// <exception cref="T:System.ArgumentException">Thrown if the specified field doesn't exist in the store.</exception>
		public object this[string fieldName]
		{
			get
			{
				int order = Fields.GetFieldOrder(fieldName);
				if (order < 0)
				{
					throw new ArgumentException(string.Format("The field with name '{0}' was not found.", (object)fieldName));
				}
				return Values[order];
			}
			set
			{
				int order = Fields.GetFieldOrder(fieldName);
				if (order < 0)
				{
					throw new ArgumentException(string.Format("The field with name '{0}' was not found.", (object)fieldName));
				}
				// DBNull and null skip conversion; other values are converted to the field type,
				// e.g. int 5 into a long field becomes 5L. An unconvertible value makes
				// Convert.ChangeType throw.
				if (value != null && value != DBNull.Value)
				{
					Type requiredType = Fields[order].Type;
					if (value.GetType() != requiredType)
					{
						value = ChangeType(value, requiredType);
					}
				}
				// Dirty is set only on a real change; byte arrays compare by reference, so an
				// equal but distinct array counts as a change.
				if (!ObjectsAreEqual(Values[order], value))
				{
					Values[order] = value;
					_dirty = true;
				}
			}
		}

		/// <summary>
		/// Sets the store to the non-dirty state, until the next value is modified.
		/// </summary>
		public void AcceptChanges()
		{
			_dirty = false;
		}

		/// <summary>
		/// Resets the store to its default values.
		/// </summary>
		public void Clear()
		{
			// Dropping the array makes the next access rebuild every value from the field
			// defaults.
			_values = null;
			_dirty = true;
		}

		/// <summary>
		/// Clones the current store instance.
		/// </summary>
		public CDbObjectDataStore Clone()
		{
			CDbObjectDataStore copy = new CDbObjectDataStore();
			copy._dirty = this._dirty;
			copy._tableName = this._tableName;
			copy._fields = this.Fields.Copy();
			// does not copy the values, use Copy for that
			return copy;
		}

		/// <summary>
		/// Clones the current store instance.
		/// </summary>
		public CDbObjectDataStore Copy()
		{
			CDbObjectDataStore copy = new CDbObjectDataStore();
			copy._dirty = this._dirty;
			copy._tableName = this._tableName;
			copy._fields = this.Fields.Copy();
			// With no values yet, the copy also starts without values and builds its defaults
			// lazily.
			if (this._values != null)
			{
				int count = this._values.Length;
				var values = new object[count];
				for (int i = 0; i < count; i++)
				{
					values[i] = CloneValue(this._values[i]);
				}
				copy._values = values;
			}
			return copy;
		}

		/// <summary>
		/// Fills the store from a specified reader.
		/// </summary>
		/// <param name="record">The record that is used to fill the current store.</param>
		public void Fill(System.Data.IDataRecord record)
		{
			// Clearing first means columns missing from the record read as defaults rather than
			// stale values.
			Clear();

			// make sure all fields of the resultset do exist in the store
			string fieldName;
			for (int i = 0; i < record.FieldCount; i++)
			{
				fieldName = record.GetName(i);
				if (Fields.GetFieldOrder(fieldName) < 0)
				{
					// New fields take the record's column type, so an unsupported column type
					// makes the field constructor throw.
					Fields.Add(fieldName, record.GetFieldType(i));
				}
			}

			// copy over the actual data
			for (int i = 0; i < record.FieldCount; i++)
			{
				fieldName = record.GetName(i);
				this[fieldName] = record[fieldName];
			}

			// A freshly loaded store is clean even though the setter marked it dirty.
			AcceptChanges();
		}

		#region Helper Methods

		private object ChangeType(object value, Type requiredType)
		{
			if (requiredType.IsEnum)
			{
				// Numeric values become enum members here.
				return Enum.ToObject(requiredType, value);
			}
			return Convert.ChangeType(value, requiredType);
		}

		private object CloneValue(object value)
		{
			if (value is byte[])
			{
				// Arrays are cloned so copies and snapshots never share a mutable buffer.
				return ((byte[])value).Clone();
			}
			return value;
		}

		private bool ObjectsAreEqual(object a, object b)
		{
			if (a == null)
			{
				return b == null;
			}
			return a.Equals(b);
		}

		#endregion
	}
}
