namespace ECommunication.eDavky
{
	/// <summary>
	/// Směr stránkování seznamu od referenčního záznamu.
	/// </summary>
	public enum RecordsetDirection
	{
		Forward,
		Backward
	}
}
