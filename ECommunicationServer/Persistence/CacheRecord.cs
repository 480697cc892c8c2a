using System;

namespace ECommunicationServer.Persistence
{
	/// <summary>
	/// Záznam cache i s daty odpovědi (XML odpovědi, viz ResponseSerializer).
	/// </summary>
	[Serializable]
	public class CacheRecord : CacheInfoRecord
	{
		public byte[] Data { get; set; }
	}
}
