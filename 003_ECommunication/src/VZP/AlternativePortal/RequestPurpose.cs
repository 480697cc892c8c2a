/*
 * Two request purposes for the alternative portal; both names also appear in
 * PortalZpRequestPurpose.
 */
namespace ECommunication.VZP.AlternativePortal
{
	public enum RequestPurpose
	{
		VYU,
		ORL
	}
}
