using System;

namespace DbObjects
{
	/// <summary>
	/// The table that a data object class is stored in.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class DbTableAttribute : Attribute
	{
		public DbTableAttribute(string tableName)
		{
			TableName = tableName;
		}

		public string TableName { get; private set; }
	}
}
