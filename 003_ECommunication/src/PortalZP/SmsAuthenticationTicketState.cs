/*
 * COM-visible validity state of an SMS ticket, with Unknown as the default zero value.
 */
using System.Runtime.InteropServices;

namespace ECommunication.PortalZP
{
	[Guid("700F0B82-CE7E-4D2A-9B9A-EC76BDD64933")]
	[ComVisible(true)]
	public enum SmsAuthenticationTicketState
	{
		Unknown,
		Valid,
		Expired,
	}
}
