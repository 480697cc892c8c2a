/*
 * COM-visible, read-only view of one SMS login ticket: the login, the code sent, when it was
 * requested and created, and its validity state.
 */
using System;
using System.Runtime.InteropServices;

namespace ECommunication.PortalZP
{
	[Guid("315BA93A-2C89-4B7C-8FA8-D4BDB451798D")]
	[ComVisible(true)]
	public interface ISmsAuthenticationTicket
	{
		string Login
		{
			get;
		}

		string SmsCode
		{
			get;
		}

		DateTime RequestedTime
		{
			get;
		}

		DateTime CreatedTime
		{
			get;
		}

		SmsAuthenticationTicketState State
		{
			get;
		}
	}
}
