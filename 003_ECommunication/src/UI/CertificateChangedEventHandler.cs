/*
 * Event signature for certificate-changed notifications, internal to the assembly, taking a sender
 * and CertificateChangedEventArgs.
 */
namespace ECommunication.UI
{
	internal delegate void CertificateChangedEventHandler(object sender, CertificateChangedEventArgs e);
}
