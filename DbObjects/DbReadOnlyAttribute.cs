using System;

namespace DbObjects
{
	/// <summary>
	/// A column that is read but never inserted or updated.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class DbReadOnlyAttribute : Attribute
	{
		public DbReadOnlyAttribute() : this(true)
		{
		}

		public DbReadOnlyAttribute(bool isReadOnly)
		{
			IsReadOnly = isReadOnly;
		}

		public bool IsReadOnly { get; private set; }
	}
}
