/*
 * Sends requests to the portal and downloads files over HTTP(S), returning each response body as
 * raw bytes. Every request comes from CreateRequest, so all share one timeout and one certificate
 * policy. SendRequest first writes the envelope produced by request.GetRawData, then reports
 * progress, then reads the reply. A WebException is rethrown as UserWebException.
 */
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using VALVIVEX.Tools.Exceptions;

namespace ECommunication.PortalZP
{
	/// <summary>
	/// Spojeni s portalem ZP: obalka Komunikace (podepsana nebo s SMS kodem) se posila POSTem na URL portalu
	/// pojistovny, odpovedi je Komunikace s Data Typ="ODPOVED"; certifikat podpisu odpovedi (portal_sign.pem)
	/// se stahuje zvlast.
	/// </summary>
	internal class CommunicationSession
	{
		/// <summary>
		/// One policy instance serves every request of this session, so a trusted digest set once
		/// applies to all later calls.
		/// </summary>
		private readonly HttpCertificatePolicy _certificatePolicy = new HttpCertificatePolicy();

		/// <summary>
		/// Casovy limit pozadavku v milisekundach; null = vychozi limit HttpWebRequest.
		/// </summary>
		public int? RequestTimeout { get; set; }

		public event VALVIVEX.Tools.UI.Common.ProgressMessageEventHandler ProgressMessage;

		public X509Certificate2 LastServerCertificate { get { return _certificatePolicy.LastServerCertificate; } }

		public string TrustedHttpsCertificateDigest
		{
			get { return _certificatePolicy.TrustedCertificateDigest; }
			set { _certificatePolicy.TrustedCertificateDigest = value; }
		}

		public PortalZpResponse SendRequestAndGetResponse(string url, PortalZpRequest request)
		{
			// The reply is decoded with the request's own encoding, the code page the envelope was
			// sent in.
			return new PortalZpResponse(SendRequest(url, request), request.Encoding);
		}

		/// <summary>
		/// Posle obalku pozadavku a vrati odpoved portalu tak, jak prisla.
		/// </summary>
		protected byte[] SendRequest(string url, PortalZpRequest request)
		{
			if (string.IsNullOrEmpty(url))
				throw new ArgumentNullException("url");
			if (request == null)
				throw new ArgumentNullException("request");
			byte[] content = request.GetRawData();
			HttpWebRequest webRequest = CreateRequest(url);
			webRequest.Method = "POST";
			// The charset names the same encoding GetRawData serialized with, so the declared and
			// actual encodings match.
			webRequest.ContentType = "text/xml; charset=" + request.Encoding.WebName;
			// The length is counted in encoded bytes, not characters.
			webRequest.ContentLength = content.Length;
			try
			{
				using (Stream s = webRequest.GetRequestStream())
					s.Write(content, 0, content.Length);
				if (ProgressMessage != null)
					ProgressMessage(this, new VALVIVEX.Tools.UI.Common.ProgressMessageEventArgs(Properties.Resources.COMMUNICATING_WITH_SERVER, 50));
				return Read(webRequest);
			}
			catch (WebException ex)
			{
				throw new UserWebException(ex.Message, ex);
			}
		}

		public byte[] DownloadFile(string url)
		{
			if (string.IsNullOrEmpty(url))
				throw new ArgumentNullException("url");
			try
			{
				return Read(CreateRequest(url));
			}
			catch (WebException ex)
			{
				throw new UserWebException(ex.Message, ex);
			}
		}

		private HttpWebRequest CreateRequest(string url)
		{
			HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(url);
			if (RequestTimeout.HasValue)
				webRequest.Timeout = RequestTimeout.Value;
			// The callback is set on each request, not process-wide, so the policy affects only
			// this session's connections.
			webRequest.ServerCertificateValidationCallback = _certificatePolicy.CertificateValidationMethod;
			return webRequest;
		}

		private static byte[] Read(HttpWebRequest webRequest)
		{
			using (HttpWebResponse response = (HttpWebResponse)webRequest.GetResponse())
			using (Stream s = response.GetResponseStream())
			using (MemoryStream ms = new MemoryStream())
			{
				// The whole body is buffered in memory before the response is disposed.
				s.CopyTo(ms);
				return ms.ToArray();
			}
		}
	}
}
