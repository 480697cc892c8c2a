using System;
using System.Security.Cryptography.X509Certificates;

namespace ECommunication.VZP.AlternativePortal
{
	/// <summary>
	/// Spojeni s alternativnim portalem VZP: POST obalky Komunikace na adresu portalu (jako PortalZP)
	/// a odpoved portalu; stazeni certifikatu, kterym portal podepisuje odpovedi.
	/// </summary>
	internal class CommunicationSession
	{
		private readonly ECommunication.PortalZP.CommunicationSession _session = new ECommunication.PortalZP.CommunicationSession();

		public int? RequestTimeout
		{
			get { return _session.RequestTimeout; }
			set { _session.RequestTimeout = value; }
		}

		public event VALVIVEX.Tools.UI.Common.ProgressMessageEventHandler ProgressMessage
		{
			add { _session.ProgressMessage += value; }
			remove { _session.ProgressMessage -= value; }
		}

		public X509Certificate2 LastServerCertificate { get { return _session.LastServerCertificate; } }

		public string TrustedHttpsCertificateDigest
		{
			get { return _session.TrustedHttpsCertificateDigest; }
			set { _session.TrustedHttpsCertificateDigest = value; }
		}

		public Response SendRequestAndGetResponse(string url, Request request)
		{
			if (request == null)
				throw new ArgumentNullException("request");
			return new Response(_session.PostAndRead(url, request.GetRawData(), request.Encoding), request.Encoding);
		}

		public byte[] DownloadFile(string url)
		{
			return _session.DownloadFile(url);
		}
	}
}
