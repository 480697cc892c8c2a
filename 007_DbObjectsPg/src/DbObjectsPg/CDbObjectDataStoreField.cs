using System;
using System.Diagnostics;

namespace DbObjectsPg
{
	/// <summary>
	/// Represents a named, typed element of a <see cref="CDbObjectDataStore"/> instance.
	/// </summary>
	[Serializable]
	[DebuggerDisplay("{Name}, {Type.Name}")]
	public sealed class CDbObjectDataStoreField
	{
		private object		_defaultValue;
		private string		_name;
		private Type		_type;

		/// <summary>
		/// Initializes a new instance of the <see cref="CDbObjectDataStoreField"/> class.
		/// </summary>
		/// <param name="name">The name of the field.</param>
		/// <param name="type">The data type of the field.</param>
		/// <exception cref="T:System.ArgumentNullException">
		/// Thrown if the value of the specified <paramref name="name"/> is null or is an empty string, or if the specified <paramref name="type"/> is null.
		/// </exception>
		/// <exception cref="T:System.ArgumentException">
		/// Thrown if the value of the specified <paramref name="type"/> is not supported.
		/// </exception>
		public CDbObjectDataStoreField(string name, Type type)
		{
			if (string.IsNullOrEmpty(name))
			{
				throw new ArgumentNullException("name");
			}
			if (type == null)
			{
				throw new ArgumentNullException("type");
			}
			// Only these types, plus any enum, are accepted; a missing value is represented by
			// DBNull rather than a nullable type.
			if (type != typeof(bool) && type != typeof(byte) && type != typeof(char) && type != typeof(DateTime)
				&& type != typeof(decimal) && type != typeof(double) && type != typeof(short) && type != typeof(int)
				&& type != typeof(long) && type != typeof(sbyte) && type != typeof(float) && type != typeof(string)
				&& type != typeof(TimeSpan) && type != typeof(ushort) && type != typeof(uint) && type != typeof(ulong)
				&& type != typeof(byte[]) && type != typeof(Guid) && !typeof(Enum).IsAssignableFrom(type))
			{
				throw new ArgumentException(string.Format("Specified type '{0}' not allowed", type.Name));
			}
			_name = name;
			_type = type;
		}

		/// <summary>
		/// Gets or sets the default value of the current field.
		/// </summary>
		public object DefaultValue
		{
			get
			{
				// An unset default reads as DBNull, never null.
				return _defaultValue ?? DBNull.Value;
			}
			set
			{
				// A default of another type is converted to the field type when assigned, e.g. 1
				// for a decimal field becomes 1m.
				if (value != null && value != DBNull.Value && value.GetType() != Type)
				{
					value = Type.IsEnum ? Enum.ToObject(Type, value) : Convert.ChangeType(value, Type);
				}
				_defaultValue = value ?? DBNull.Value;
			}
		}

		/// <summary>
		/// Gets the unique name of the field within its containing <see cref="CDbObjectDataStore"/> instance.
		/// </summary>
		public string Name
		{
			get
			{
				return _name;
			}
		}

		/// <summary>
		/// Gets the data type of the field.
		/// </summary>
		public Type Type
		{
			get
			{
				return _type;
			}
		}

		internal CDbObjectDataStoreField Copy()
		{
			// Name and type are shared; only a byte-array default is cloned so copied stores
			// cannot change each other's defaults.
			CDbObjectDataStoreField clone = (CDbObjectDataStoreField)MemberwiseClone();
			// also clone byte-array default values
			if (_defaultValue is byte[])
			{
				clone._defaultValue = ((byte[])_defaultValue).Clone();
			}
			return clone;
		}
	}
}
