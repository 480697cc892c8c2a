using System;
using System.Runtime.InteropServices;

namespace ECommunication.Mailboxes
{
	/// <summary>
	/// Defines modes to be used to obtain only read or only unread satisfying messages infos.
	/// </summary>
	[Serializable, ComVisible(true), Guid("FFEBEE68-CEE9-47CD-A824-CA672A82BCA4")]
	public enum ReadFilteringEnum
	{
		/// <summary>
		/// No filtering.
		/// </summary>
		All,
		/// <summary>
		/// Only read messages.
		/// </summary>
		Read,
		/// <summary>
		/// Only unread messages.
		/// </summary>
		Unread
	}
}
