using System;
using System.Runtime.Serialization;

namespace ECommunicationServer.Portal.Hosts
{
	/// <summary>
	/// Datum dotazu B2B (bez času) pro přenos přes WCF.
	/// </summary>
	[DataContract(Namespace = "http://cz.valvivex.com/")]
	public class WcfDate
	{
		public WcfDate()
		{
		}

		public WcfDate(DateTime value)
		{
			Value = value.Date;
		}

		[DataMember]
		public DateTime Value { get; set; }
	}
}
