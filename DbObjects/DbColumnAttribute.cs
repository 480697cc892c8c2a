using System;

namespace DbObjects
{
	/// <summary>
	/// Maps a property to a column: <c>false</c> for none, or the column's name (the property's
	/// name when none is given).
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class DbColumnAttribute : Attribute
	{
		public static readonly DbColumnAttribute Default = new DbColumnAttribute(true);

		public DbColumnAttribute(bool isDbColumn)
		{
			IsDbColumn = isDbColumn;
		}

		public DbColumnAttribute(string columnName)
		{
			IsDbColumn = true;
			ColumnName = columnName;
		}

		public bool IsDbColumn { get; private set; }

		public string ColumnName { get; private set; }

		/// <summary>
		/// The column's type where it differs from the property's.
		/// </summary>
		public Type ColumnType { get; set; }
	}
}
