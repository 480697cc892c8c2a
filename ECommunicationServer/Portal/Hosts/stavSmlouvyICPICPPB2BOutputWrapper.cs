/*
 * Carries a stavSmlouvyICPICPPB2BOdpoved across WCF as a data contract; its single member, Inner,
 * holds the reference passed to the constructor as it is, and a null is accepted.
 */
using System.Runtime.Serialization;

namespace ECommunicationServer.Portal.Hosts
{
	/// <summary>
	/// Odpověď VZP B2B (stavSmlouvyICPICPPB2BOdpoved) pro přenos přes WCF.
	/// </summary>
	[DataContract(Namespace = "http://cz.valvivex.com/")]
	public class stavSmlouvyICPICPPB2BOutputWrapper
	{
		public stavSmlouvyICPICPPB2BOutputWrapper()
		{
		}

		public stavSmlouvyICPICPPB2BOutputWrapper(ECommunicationServer.Services.StavSmlouvyWebReference.stavSmlouvyICPICPPB2BOdpoved inner)
		{
			Inner = inner;
		}

		[DataMember]
		public ECommunicationServer.Services.StavSmlouvyWebReference.stavSmlouvyICPICPPB2BOdpoved Inner { get; set; }
	}
}
