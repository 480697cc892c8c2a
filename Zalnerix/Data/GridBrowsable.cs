namespace Zalnerix.Data
{
	/// <summary>
	/// How a property shows in a grid.
	/// </summary>
	public enum GridBrowsable
	{
		Yes,
		No,
		Always,
		Never,
		Hidden,
		ReadOnly,
		OnDemand
	}
}
