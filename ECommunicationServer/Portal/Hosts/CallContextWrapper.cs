using System.Runtime.Serialization;

namespace ECommunicationServer.Portal.Hosts
{
	/// <summary>
	/// Kdo se ptá: databáze AIS (DBID, 32 hex číslic) a pracovník, uživatel a počítač, pod nimiž se odpověď uloží do cache.
	/// </summary>
	[DataContract(Namespace = "http://cz.valvivex.com/")]
	public class CallContextWrapper
	{
		[DataMember]
		public string AisDbId { get; set; }
		[DataMember]
		public string Employee { get; set; }
		[DataMember]
		public string User { get; set; }
		[DataMember]
		public string Computer { get; set; }
	}
}
