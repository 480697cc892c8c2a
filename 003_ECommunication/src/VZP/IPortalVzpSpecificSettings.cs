/*
 * COM-visible settings for one insurer, identified by a read-only HicCode. They hold separate
 * signing and authentication certificates, the portal URL and the trusted HTTPS certificate
 * digest. An optional alternative portal has its own URL and response-signature certificate URL.
 * The rest covers mailbox use, sending restrictions, B2B protocol versions and the KDavka21
 * response code page.
 */
using valvivex.lib.Certificates;
using VALVIVEX.Tools;
using IStream = System.Runtime.InteropServices.ComTypes.IStream;
using VALVIVEX.Tools.XML;
using System;
using System.Runtime.InteropServices;

namespace ECommunication.VZP
{
	[Guid("845C21B7-7252-4B99-A97C-ACC1482BC05A")]
	[ComVisible(true)]
	public interface IPortalVzpSpecificSettings
	{
		IXmlPersist GetPersistor();

		string HicCode { get; }

		ICertificateInfo SigningCertificateInfo { get; set; }

		ICertificateInfo AuthenticationCertificateInfo { get; set; }

		string PortalURL { get; set; }

		string TrustedHttpsCertificateDigest { get; set; }

		bool UseAlternativePortal { get; set; }

		bool Kdavka21SendingAlwaisByB2B { get; set; }

		string AlternativePortalURL { get; set; }

		string AlternativePortalResponseSignatureCertificateURL { get; set; }

		string UserId { get; set; }

		bool UseMailboxes { get; set; }

		bool OnlyKDAVKASending { get; set; }

		bool OnlyKDAVKASending04 { get; set; }

		int B2BMessageDownloadVersion { get; set; }

		int B2BSubmissionSendingVersion { get; set; }

		int KDavka21ResponseCodePage { get; set; }
	}
}
