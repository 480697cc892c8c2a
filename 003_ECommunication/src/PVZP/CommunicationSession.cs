/*
 * Sends data to a portal in one HTTP POST and wraps the reply as a portal response. The URL
 * carries the code as an icz query parameter, plus a file parameter when a file is sent. The
 * request uses the configured credentials, with an explicit Basic header added when they are a
 * NetworkCredential. Server certificates go through a per-session certificate policy, whose
 * trusted digest and last seen certificate are exposed as properties. WebException failures
 * surface as UserWebException.
 */
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using VALVIVEX.Tools.Exceptions;

namespace ECommunication.PVZP
{
  /// <summary>
  /// Spojeni s portalem PVZP: zip s davkami (nebo prazdne telo pro overeni spojeni) se posila
  /// POSTem na URL portalu s ICZ v dotazu a prihlasovacimi udaji; odpoved je XML RawResponse.
  /// </summary>
  internal class CommunicationSession
  {
    /// <summary>
    /// Created once and reused by every request, so a trusted digest set on the session applies to
    /// all of them.
    /// </summary>
    private readonly HttpCertificatePolicy _certificatePolicy = new HttpCertificatePolicy();

    public CommunicationSession(string url)
    {
      // An empty URL is rejected as well, also as ArgumentNullException.
      if (string.IsNullOrEmpty(url))
        throw new ArgumentNullException("url");
      Url = url;
    }

    public string Url { get; private set; }

    public ICredentials Credentials { get; set; }

    public X509Certificate2 LastServerCertificate { get { return _certificatePolicy.LastServerCertificate; } }

    public string TrustedHttpsCertificateDigest
    {
      get { return _certificatePolicy.TrustedCertificateDigest; }
      set { _certificatePolicy.TrustedCertificateDigest = value; }
    }

    /// <summary>
    /// Overi prihlasovaci udaje bez odeslani davek.
    /// </summary>
    public PortalPvzpResponse VerifyCommunication(string hcpId)
    {
      // A null file name and null content post an empty body with no file parameter.
      return Post(hcpId, null, null);
    }

    /// <summary>
    /// Odesle zip s fakturou (INI .fak) a davkami.
    /// </summary>
    public PortalPvzpResponse Send(string hcpId, FileDescriptor zipFile)
    {
      if (zipFile == null)
        throw new ArgumentNullException("zipFile");
      return Post(hcpId, zipFile.Name, zipFile.Content);
    }

    private PortalPvzpResponse Post(string hcpId, string fileName, byte[] content)
    {
      // Uses & when the URL already has a query. E.g. a URL ending in ?x=1, hcpId 123 and file "a
      // b.zip" gives ?x=1&icz=123&file=a%20b.zip; a null hcpId gives an empty icz value.
      string url = Url + (Url.Contains("?") ? "&" : "?") + "icz=" + Uri.EscapeDataString(hcpId ?? string.Empty)
        + (fileName == null ? string.Empty : "&file=" + Uri.EscapeDataString(fileName));
      HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
      request.Method = "POST";
      request.ContentType = "application/zip";
      request.Credentials = Credentials;
      // PreAuthenticate lets credentials go with later requests to the same URI without first
      // waiting for a 401 challenge.
      request.PreAuthenticate = true;
      NetworkCredential nc = Credentials as NetworkCredential;
      // The header makes even the first request carry Basic credentials, e.g. user a and password
      // b give "Basic YTpi".
      if (nc != null)
        request.Headers[HttpRequestHeader.Authorization] = "Basic " + Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(nc.UserName + ":" + nc.Password));
      // Set on this request only, so the check does not change the process-wide
      // ServicePointManager callback.
      request.ServerCertificateValidationCallback = _certificatePolicy.CertificateValidationMethod;
      try
      {
        // ContentLength must be set before the request stream is opened; null content becomes an
        // empty body of length 0.
        content = content ?? new byte[0];
        request.ContentLength = content.Length;
        using (Stream s = request.GetRequestStream())
          s.Write(content, 0, content.Length);
        using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
        using (Stream s = response.GetResponseStream())
        using (MemoryStream ms = new MemoryStream())
        {
          // The whole reply is buffered in memory before it is decoded as UTF-8.
          s.CopyTo(ms);
          return new PortalPvzpResponse(ms.ToArray(), System.Text.Encoding.UTF8);
        }
      }
      catch (WebException ex)
      {
        // Only WebException is wrapped, keeping its message and the original as the inner
        // exception; HTTP error statuses from GetResponse arrive this way too.
        throw new UserWebException(ex.Message, ex);
      }
    }
  }
}
