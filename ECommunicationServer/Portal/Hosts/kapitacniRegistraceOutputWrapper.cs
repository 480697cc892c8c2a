/*
 * Carries a kapitacniRegistraceResponse across WCF as a data contract; its single member, Inner,
 * holds the reference passed to the constructor as it is, and a null is accepted.
 */
using System.Runtime.Serialization;

namespace ECommunicationServer.Portal.Hosts
{
	/// <summary>
	/// Odpověď VZP B2B (kapitacniRegistraceResponse) pro přenos přes WCF.
	/// </summary>
	[DataContract(Namespace = "http://cz.valvivex.com/")]
	public class kapitacniRegistraceOutputWrapper
	{
		public kapitacniRegistraceOutputWrapper()
		{
		}

		public kapitacniRegistraceOutputWrapper(ECommunicationServer.Services.InfoRegPojKeKapitaciWebReference.kapitacniRegistraceResponse inner)
		{
			Inner = inner;
		}

		[DataMember]
		public ECommunicationServer.Services.InfoRegPojKeKapitaciWebReference.kapitacniRegistraceResponse Inner { get; set; }
	}
}
