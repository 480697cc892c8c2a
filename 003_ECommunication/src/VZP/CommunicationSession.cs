using System;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;

namespace ECommunication.VZP
{
	/// <summary>
	/// Spojeni s B2B sluzbami VZP: zprava SOAP (SoapOutgoingMessage) se posila POSTem na jeji URL
	/// s akci v hlavicce SOAPAction a s pristupovym (klientskym) certifikatem; vraci surova data
	/// odpovedi, i kdyz server odpovi chybovym stavem HTTP (napr. 500 s chybou SOAP).
	/// </summary>
	internal class CommunicationSession
	{
		private readonly HttpCertificatePolicy _certificatePolicy = new HttpCertificatePolicy();

		public X509Certificate2 ClientCertificate { get; set; }

		public X509Certificate2 LastServerCertificate { get { return _certificatePolicy.LastServerCertificate; } }

		public string TrustedHttpsCertificateDigest
		{
			get { return _certificatePolicy.TrustedCertificateDigest; }
			set { _certificatePolicy.TrustedCertificateDigest = value; }
		}

		public int Timeout { get; set; }

		public CommunicationSession()
		{
			Timeout = 300000;
		}

		public byte[] Send(SoapOutgoingMessage message)
		{
			if (message == null)
				throw new ArgumentNullException("message");
			if (string.IsNullOrEmpty(message.Url))
				throw new ArgumentNullException("message.Url");
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(message.Url);
			request.Method = "POST";
			request.ContentType = "text/xml; charset=utf-8";
			request.Headers.Add("SOAPAction", "\"" + message.Action + "\"");
			request.Timeout = Timeout;
			request.ServerCertificateValidationCallback = _certificatePolicy.CertificateValidationMethod;
			if (ClientCertificate != null)
				request.ClientCertificates.Add(ClientCertificate);
			using (Stream s = request.GetRequestStream())
				message.WriteToStream(s);
			try
			{
				using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
					return ReadAll(response);
			}
			catch (WebException ex)
			{
				HttpWebResponse response = ex.Response as HttpWebResponse;
				if (response == null)
					throw;
				using (response)
					return ReadAll(response);
			}
		}

		/// <summary>
		/// Posle zpravu s pristupovym certifikatem a vrati odpoved typu T; chyba spojeni je
		/// UserWebException (s jejim stavem, napr. TrustFailure).
		/// </summary>
		public T SendRequestAndGetResponse<T>(SoapOutgoingMessage request, X509Certificate2 clientCertificate, SecurityProtocolType securityProtocol)
			where T : SoapIncomingMessage, new()
		{
			ClientCertificate = clientCertificate;
			if (securityProtocol != 0)
				ServicePointManager.SecurityProtocol = securityProtocol;
			byte[] data;
			try
			{
				data = Send(request);
			}
			catch (WebException ex)
			{
				throw new VALVIVEX.Tools.Exceptions.UserWebException(ex.Message, ex);
			}
			T response = new T();
			response.Initialize(data);
			return response;
		}

		private static byte[] ReadAll(HttpWebResponse response)
		{
			using (Stream s = response.GetResponseStream())
			using (MemoryStream ms = new MemoryStream())
			{
				s.CopyTo(ms);
				return ms.ToArray();
			}
		}
	}
}
