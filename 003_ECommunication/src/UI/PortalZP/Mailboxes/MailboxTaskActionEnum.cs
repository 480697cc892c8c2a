/*
 * Stages of a mailbox task: no action, signing, sending, and a successful or failed send.
 */
namespace ECommunication.UI.PortalZP.Mailboxes
{
	internal enum MailboxTaskActionEnum
	{
		NoAction,
		Signing,
		Sending,
		SendFinishedSuccessfuly,
		SendFinishedWithError
	}
}
