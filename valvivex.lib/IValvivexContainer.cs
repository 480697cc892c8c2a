namespace valvivex.lib
{
	/// <summary>
	///     Kontejner sluzeb: vyda implementaci rozhrani
	/// </summary>
	public interface IValvivexContainer
	{
		T Resolve<T>();
	}
}
