/*
 * Current VZP wizard step: downloading messages, signing or sending batches and attachments, or
 * viewing the response.
 */
namespace ECommunication.UI.VZP
{
	internal enum TaskEnum
	{
		None,
		DownloadMessages,
		SignKDAVKA,
		SignFDAVKA,
		SignAttachments,
		SendingKDAVKA,
		SendingFDAVKA,
		SendingAttachments,
		ResponseView
	}
}
