/*
 * Carries the current and the proposed certificate before a change. Handlers can read both but
 * change neither, so the inherited Cancel flag is the only thing they can set.
 */
using System.ComponentModel;
using valvivex.lib.Certificates;

namespace ECommunication.UI
{
	/// <summary>
	/// Argumenty udalosti pred zmenou certifikatu; Cancel ponecha puvodni.
	/// </summary>
	public class CertificateChangingEventArgs : CancelEventArgs
	{
		public CertificateChangingEventArgs(ICertificateInfo oldCertificate, ICertificateInfo newCertificate)
		{
			OldCertificate = oldCertificate;
			NewCertificate = newCertificate;
		}

		public ICertificateInfo OldCertificate { get; private set; }

		public ICertificateInfo NewCertificate { get; private set; }
	}
}
