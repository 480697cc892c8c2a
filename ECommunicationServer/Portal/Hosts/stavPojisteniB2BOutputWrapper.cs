/*
 * Carries a stavPojisteniB2BOdpoved across WCF as a data contract; its single member, Inner, holds
 * the reference passed to the constructor as it is, and a null is accepted.
 */
using System.Runtime.Serialization;

namespace ECommunicationServer.Portal.Hosts
{
	/// <summary>
	/// Odpověď VZP B2B (stavPojisteniB2BOdpoved) pro přenos přes WCF.
	/// </summary>
	[DataContract(Namespace = "http://cz.valvivex.com/")]
	public class stavPojisteniB2BOutputWrapper
	{
		public stavPojisteniB2BOutputWrapper()
		{
		}

		public stavPojisteniB2BOutputWrapper(ECommunicationServer.Services.StavPojisteniWebReference.stavPojisteniB2BOdpoved inner)
		{
			Inner = inner;
		}

		[DataMember]
		public ECommunicationServer.Services.StavPojisteniWebReference.stavPojisteniB2BOdpoved Inner { get; set; }
	}
}
