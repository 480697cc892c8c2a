/*
 * Carries the certificates from before and after a change; both are set once in the constructor
 * and are read-only afterwards, so handlers cannot alter them.
 */
using System;
using valvivex.lib.Certificates;

namespace ECommunication.UI
{
	/// <summary>
	/// Argumenty udalosti po zmene certifikatu.
	/// </summary>
	public class CertificateChangedEventArgs : EventArgs
	{
		public CertificateChangedEventArgs(ICertificateInfo oldCertificate, ICertificateInfo newCertificate)
		{
			OldCertificate = oldCertificate;
			NewCertificate = newCertificate;
		}

		public ICertificateInfo OldCertificate { get; private set; }

		public ICertificateInfo NewCertificate { get; private set; }
	}
}
