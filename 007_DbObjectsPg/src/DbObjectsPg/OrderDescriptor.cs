/*
 * Immutable sort key of a column name and a direction, rendered as one ORDER BY fragment.
 */
using System;
using System.ComponentModel;
using System.Text.RegularExpressions;

namespace DbObjectsPg
{
	[Serializable]
	public class OrderDescriptor
	{
		private string column;
		private ListSortDirection direction;

		public OrderDescriptor(string column)
		{
			// Both null and "" are rejected with ArgumentNullException.
			if (string.IsNullOrEmpty(column))
			{
				throw new ArgumentNullException("column");
			}
			else
			{
				this.column = column;
			}
		}

		/// <summary>
		/// The single-argument constructor leaves direction at its default value, Ascending.
		/// </summary>
		public OrderDescriptor(string column, ListSortDirection direction)
			: this(column)
		{
			this.direction = direction;			
		}

		public string Column
		{
			get
			{
				return column;
			}
		}

		public ListSortDirection Direction
		{
			get
			{
				return direction;
			}
		}

		public string GetOrderByClause()
		{
			string colName = Column;

			if (string.IsNullOrEmpty(colName))
			{
				throw new InvalidOperationException("Column cannot be null or empty string.");
			}

			// A name of 1–3 digits is kept as a column position. Other names lose quotes, brackets
			// and parentheses, and each dot-separated part is bracketed, e.g. "t.Name" gives
			// "[t].[Name]".
			if (!Regex.IsMatch(colName, @"^\d{1,3}$"))
			{
				colName = colName.Replace("'", null);
				colName = colName.Replace(@"""", null);
				colName = colName.Replace("[", null);
				colName = colName.Replace("]", null);
				colName = colName.Replace("(", null);
				colName = colName.Replace(")", null);
				colName = colName.Replace(".", @"].[");
				colName = colName.Replace("[]", null);
				colName = "[" + colName + "]";
			}

			if (Direction == ListSortDirection.Descending)
			{
				// E.g. "3" with Descending gives "3 DESC".
				colName += " DESC";
			}

			return colName;
		}
	}
}
