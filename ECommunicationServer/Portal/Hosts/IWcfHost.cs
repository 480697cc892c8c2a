/*
 * WCF contract through which a client has the server run the five B2B queries and manage the
 * server's settings and cache. Every operation takes a CallContextWrapper first, which names the
 * calling database and the employee, user and computer. Each query operation maps to one service
 * and returns either a WCF wrapper around that service's reply type or the reply type itself. The
 * remaining operations load and save settings, read cache records with or without data, check a
 * role and report whether test addresses are in use.
 */
using System.ServiceModel;
using ECommunicationServer.Auth;
using ECommunicationServer.Configuration;
using ECommunicationServer.Persistence;
using ECommunicationServer.Services.OvereniPoskytnutePeceWebReference;
using ECommunicationServer.Services.RegistracePojistenceWebReference;

namespace ECommunicationServer.Portal.Hosts
{
	/// <summary>
	/// Dotazy VZP B2B přes server: kontext volajícího, údaje dotazu, datum; nastavení serveru (null: uložená),
	/// bypassCacheSearch: nehledat v cache. Dále nastavení serveru, jeho cache, oprávnění a testovací adresy
	/// pro databázi volajícího.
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

		/// <summary>
		/// Unlike the three queries above, these two take the service's whole request object and
		/// return its reply type unwrapped.
		/// </summary>
		[OperationContract]
		registracePojistenceResponse Process_RegistracePojistencePZSB2B(CallContextWrapper context, registracePojistenceTyp request, ServerSettings settings, bool bypassCacheSearch);

		[OperationContract]
		overeniPoskytnutePeceOdpovedTyp Process_OvereniPoskytnutePeceB2B(CallContextWrapper context, overeniPoskytnutePeceTyp request, ServerSettings settings, bool bypassCacheSearch);

		[OperationContract]
		ServerSettings Process_LoadServerSettings(CallContextWrapper context);

		[OperationContract]
		void Process_SaveServerSettings(CallContextWrapper context, ServerSettings settings);

		[OperationContract]
		CacheInfoRecord[] Process_LoadCacheHistory(CallContextWrapper context, CacheFilter filter);

		[OperationContract]
		CacheRecord[] Process_LoadCacheRecords(CallContextWrapper context, CacheFilter filter);

		[OperationContract]
		bool Process_HasAuthorization(CallContextWrapper context, Role role);

		[OperationContract]
		bool Process_GetServerUsesTestUrls(CallContextWrapper context);
	}
}
