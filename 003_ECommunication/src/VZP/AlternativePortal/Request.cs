using ECommunication.PortalZP;

namespace ECommunication.VZP.AlternativePortal
{
	/// <summary>
	/// Pozadavek na alternativni portal VZP: tataz obalka Komunikace jako u portalu ZP (PortalZpRequest),
	/// podepsana oddelenym podpisem CMS nad prvkem Data.
	/// </summary>
	internal class Request : PortalZpRequest
	{
		public Request(PortalZpRequestPurpose purpose, string hicCode, string hicName, string uniqueId, int? codePage)
			: base(purpose, hicCode, hicName, uniqueId, codePage ?? 28592)
		{
		}
	}
}
