/*
 * Internal event signature used by the downloader's SigningRequest event.
 */
namespace ECommunication.VZP.Mailboxes
{
	internal delegate void SigningRequestEventHandler(object sender, SigningRequestEventArgs e);
}
