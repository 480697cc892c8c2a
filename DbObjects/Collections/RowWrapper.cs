using System.ComponentModel;

namespace DbObjects.Collections
{
	/// <summary>
	/// A data object seen as a row: a column is the object's property of that name.
	/// </summary>
	public class RowWrapper : IRow
	{
		private readonly object item;

		public RowWrapper(object item)
		{
			this.item = item;
		}

		public object this[string columnName]
		{
			get { return TypeDescriptor.GetProperties(item)[columnName].GetValue(item); }
			set { TypeDescriptor.GetProperties(item)[columnName].SetValue(item, value); }
		}
	}
}
