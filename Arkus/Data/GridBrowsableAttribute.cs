namespace Arkus.Data
{
	/// <summary>
	/// The older name of <see cref="Zalnerix.Data.GridBrowsableAttribute"/>: the grid reads it as that one.
	/// </summary>
	public class GridBrowsableAttribute : Zalnerix.Data.GridBrowsableAttribute
	{
		public GridBrowsableAttribute(GridBrowsable browsable) : base((Zalnerix.Data.GridBrowsable)browsable)
		{
		}
	}
}
