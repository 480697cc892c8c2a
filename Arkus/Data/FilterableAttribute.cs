namespace Arkus.Data
{
	/// <summary>
	/// The older name of <see cref="Zalnerix.Data.FilterableAttribute"/>.
	/// </summary>
	public class FilterableAttribute : Zalnerix.Data.FilterableAttribute
	{
		public FilterableAttribute(bool filterable) : base(filterable)
		{
		}
	}
}
