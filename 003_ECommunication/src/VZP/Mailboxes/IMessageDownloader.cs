/*
 * Internal contract for downloading mailbox messages with progress reporting. The caller
 * configures certificates, the TLS protocol, the user, portal URL, insurer code, trusted HTTPS
 * digest and a persistor, and DownloadMessages runs the download. DownloadedMessagesCount and
 * Errors report the outcome. The SigningRequest and HttpsCertificateTrustFailure events hand
 * signing and HTTPS trust decisions back to the caller during the download.
 */
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Net;
using ECommunication.Mailboxes;
using VALVIVEX.Tools.UI.Common;

namespace ECommunication.VZP.Mailboxes
{
	internal interface IMessageDownloader : IProgressProvider
	{
		IMailboxMessagePersistor Persistor { get; set; }

		X509Certificate2 SigningCertificate { get; set; }
		X509Certificate2 AuthenticationCertificate { get; set; }

		SecurityProtocolType SecurityProtocol { get; set; }

		string UserID { get; set; }
		string PortalURL { get; set; }
		string HicCode { get; set; }
		string TrustedHttpsCertificateDigest { get; set; }
		string UserCreator { get; set; }
		int DownloadedMessagesCount { get; }
		ICollection<ErrorDescriptor> Errors { get; }
		void DownloadMessages();
		event SigningRequestEventHandler SigningRequest;
		event HttpsCertificateTrustFailureEventHandler HttpsCertificateTrustFailure;
	}
}
