namespace Arkus.Data
{
	/// <summary>
	/// The older name of <see cref="Zalnerix.Data.GridBrowsable"/>, value for value.
	/// </summary>
	public enum GridBrowsable
	{
		Yes = Zalnerix.Data.GridBrowsable.Yes,
		No = Zalnerix.Data.GridBrowsable.No,
		Always = Zalnerix.Data.GridBrowsable.Always,
		Never = Zalnerix.Data.GridBrowsable.Never,
		Hidden = Zalnerix.Data.GridBrowsable.Hidden,
		ReadOnly = Zalnerix.Data.GridBrowsable.ReadOnly,
		OnDemand = Zalnerix.Data.GridBrowsable.OnDemand
	}
}
