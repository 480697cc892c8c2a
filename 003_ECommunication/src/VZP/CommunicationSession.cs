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
		public X509Certificate2 ClientCertificate { get; set; }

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
