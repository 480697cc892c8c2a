using System;
using System.Runtime.InteropServices;

namespace ECommunication.Mailboxes
{
	/// <summary>
	/// Defines modes to be used to obtain only new or only old satisfying messages infos.
	/// </summary>
	[Serializable, ComVisible(true), Guid("EDDC709D-A1B9-42FA-961A-E42EEE85CD07")]
	public enum NewFilteringEnum
	{
		/// <summary>
		/// No filtering.
		/// </summary>
		All,
		/// <summary>
		/// Only new messages.
		/// </summary>
		NewOnly,
		/// <summary>
		/// Only old messages.
		/// </summary>
		OldOnly
	}
}
