using System;
using System.Runtime.InteropServices;

namespace ECommunication.Mailboxes
{
	/// <summary>
	/// Defines modes to be used to obtain only messages with or only messages without attachments.
	/// </summary>
	[Serializable, ComVisible(true), Guid("B98C8F22-5166-4FF9-B5A9-48BF5AA6B570")]
	public enum AttachmentFilteringEnum
	{
		/// <summary>
		/// No filtering.
		/// </summary>
		All,
		/// <summary>
		/// Only messages with attachment.
		/// </summary>
		WithAttachment,
		/// <summary>
		/// Only messages without attachment.
		/// </summary>
		WithoutAttachment
	}
}
