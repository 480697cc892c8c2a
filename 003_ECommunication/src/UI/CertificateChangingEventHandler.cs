/*
 * Public event signature for certificate-changing notifications, taking a sender and
 * CertificateChangingEventArgs.
 */
namespace ECommunication.UI
{
	public delegate void CertificateChangingEventHandler(object sender, CertificateChangingEventArgs e);
}
