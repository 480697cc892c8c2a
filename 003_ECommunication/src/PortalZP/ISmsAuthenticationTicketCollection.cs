/*
 * COM-visible collection of SMS tickets indexed by position. AddOrReplace takes the four ticket
 * values, and RemoveAllExpiredTickets purges expired tickets in one call.
 */
using System;
using System.Runtime.InteropServices;

namespace ECommunication.PortalZP
{
	[Guid("4147DBB8-7AE0-4A94-BA36-0A99790B5F84")]
	[ComVisible(true)]
	public interface ISmsAuthenticationTicketCollection
	{
		int Count { get; }
		ISmsAuthenticationTicket this[int index] { get; }

		void Clear();
		void RemoveAllExpiredTickets();

		void AddOrReplace(
			string login,
			string smsCode,
			DateTime requestedTime,
			DateTime createdTime);
	}
}
