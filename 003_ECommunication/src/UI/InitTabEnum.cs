/*
 * COM-visible choice of the tab shown first, the book of submissions or mailbox messages;
 * BookOfSubmissionTab is zero.
 */
using System.Runtime.InteropServices;

namespace ECommunication.UI
{
	[Guid("C653BC52-3E11-419D-9FD0-6E81AA0B6ECA")]
	[ComVisible(true)]
	public enum InitTabEnum
	{
		BookOfSubmissionTab,
		MailboxMessagesTab
	}
}
