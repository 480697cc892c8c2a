using System;

namespace DbObjects
{
	/// <summary>
	/// A table joined to the data object's table, in <see cref="JoinOrder"/>.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class DbJoinAttribute : Attribute
	{
		public DbJoinAttribute(string tableName, string joinCondition)
		{
			TableName = tableName;
			JoinCondition = joinCondition;
		}

		public string TableName { get; private set; }

		public string JoinCondition { get; private set; }

		public string TableAlias { get; set; }

		public DbJoinType JoinType { get; set; }

		public int JoinOrder { get; set; }
	}
}
