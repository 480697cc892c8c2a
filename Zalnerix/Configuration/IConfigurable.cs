namespace Zalnerix.Configuration
{
	/// <summary>
	/// An object that keeps its settings under a key.
	/// </summary>
	public interface IConfigurable
	{
		string ConfigurationKey { get; }
	}
}
