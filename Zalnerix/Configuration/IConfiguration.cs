namespace Zalnerix.Configuration
{
	/// <summary>
	/// Settings of one object, by name.
	/// </summary>
	public interface IConfiguration
	{
		object this[string configName] { get; set; }
	}
}
