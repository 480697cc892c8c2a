namespace ECommunication.VZP.AlternativePortal
{
	/// <summary>
	/// Spojeni s alternativnim portalem VZP: jako u portalu ZP (POST obalky Komunikace), odpoved se cte jako Response.
	/// </summary>
	internal class CommunicationSession : ECommunication.PortalZP.CommunicationSession
	{
		public new Response SendRequestAndGetResponse(string url, Request request)
		{
			return new Response(SendRequest(url, request), request.Encoding);
		}
	}
}
