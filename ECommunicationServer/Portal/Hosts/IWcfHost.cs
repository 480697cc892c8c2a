using System.ServiceModel;
using ECommunicationServer.Configuration;

namespace ECommunicationServer.Portal.Hosts
{
	/// <summary>
	/// Dotazy VZP B2B přes server: kontext volajícího, údaje dotazu, datum; nastavení serveru (null: uložená),
	/// bypassCacheSearch: nehledat v cache.
	/// </summary>
	[ServiceContract(Namespace = "http://cz.valvivex.com/")]
	public interface IWcfHost
	{
		[OperationContract]
		stavPojisteniB2BOutputWrapper Process_stavPojisteniB2B(CallContextWrapper context, string cisloPojistence, string prijmeni, WcfDate kDatu, ServerSettings settings, bool bypassCacheSearch);

		[OperationContract]
		kapitacniRegistraceOutputWrapper Process_InfoRegPojKeKapitaciB2B(CallContextWrapper context, string cisloPojistence, WcfDate kDatu, ServerSettings settings, bool bypassCacheSearch);

		[OperationContract]
		stavSmlouvyICPICPPB2BOutputWrapper Process_stavSmlouvyICPICPPB2B(CallContextWrapper context, int icp, WcfDate kDatu, ServerSettings settings, bool bypassCacheSearch);
	}
}
