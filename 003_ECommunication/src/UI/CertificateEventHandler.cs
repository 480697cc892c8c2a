/*
 * Public event signature for general certificate events, taking a sender and CertificateEventArgs.
 */
namespace ECommunication.UI
{
	public delegate void CertificateEventHandler(object sender, CertificateEventArgs e);
}
