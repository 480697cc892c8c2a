namespace DbObjects
{
	/// <summary>
	/// One row of a view: its values by column name.
	/// </summary>
	public interface IRow
	{
		object this[string columnName] { get; set; }
	}
}
