namespace DbObjects
{
	/// <summary>
	/// Owner of an application lock.
	/// </summary>
	public enum LockMode
	{
		Transaction,
		Session
	}
}
