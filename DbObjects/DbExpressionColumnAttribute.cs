using System;

namespace DbObjects
{
	/// <summary>
	/// A read-only property computed by an SQL expression.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class DbExpressionColumnAttribute : Attribute
	{
		public DbExpressionColumnAttribute(string expression)
		{
			Expression = expression;
		}

		public string Expression { get; private set; }

		public string ColumnName { get; set; }
	}
}
