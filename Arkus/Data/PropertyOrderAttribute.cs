namespace Arkus.Data
{
	/// <summary>
	/// The older name of <see cref="Zalnerix.Data.PropertyOrderAttribute"/>: the grid reads it as that one.
	/// </summary>
	public class PropertyOrderAttribute : Zalnerix.Data.PropertyOrderAttribute
	{
		public PropertyOrderAttribute(int order) : base(order)
		{
		}
	}
}
