/*
 * Talks to the SOLBEDEX portal over HTTP POST: each message is serialized to XML in code page
 * 1250, and the reply is parsed back into the same message type. Login must succeed first, because
 * it sets SessionId; Send refuses to run without it and embeds that id in the message. Each POST
 * checks the server certificate through this session's policy, which also receives the trusted
 * digest set on the session.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using VALVIVEX.Tools.Exceptions;
using VALVIVEX.Tools.Helpers;
using ECommunication.SOLBEDEX.XML;

namespace ECommunication.SOLBEDEX
{
    /// <summary>
    /// Spojeni s portalem SOLBEDEX: XML Ekomunikace (windows-1250) se posila POSTem na URL portalu.
    /// Prihlaseni (login) vrati id session a vzor faktury z portalu, podani v te session vrati
    /// statuscode (100 = prijato) a idpodani.
    /// </summary>
    internal class CommunicationSession
    {
        private static readonly Encoding _encoding = Encoding.GetEncoding(1250);
        /// <summary>
        /// One policy per session; its callback is attached to every request made by Post.
        /// </summary>
        private readonly HttpCertificatePolicy _certificatePolicy = new HttpCertificatePolicy();

        public CommunicationSession(string url)
        {
            if (string.IsNullOrEmpty(url))
                throw new ArgumentNullException("url");
            Url = url;
        }

        public string Url { get; private set; }

        public string TrustedHttpsCertificateDigest
        {
            get { return _certificatePolicy.TrustedCertificateDigest; }
            set { _certificatePolicy.TrustedCertificateDigest = value; }
        }

        /// <summary>
        /// Id session po uspesnem prihlaseni; null pred nim.
        /// </summary>
        public string SessionId { get; private set; }

        /// <summary>
        /// Prihlasi uzivatele; vraci vzor faktury z portalu (hlavicka podle smlouvy, org. jednotky).
        /// </summary>
        public Faktura Login(string pin, string pin2, string password)
        {
            Ekomunikace request = new Ekomunikace { Session = new Session { Login = new Login { Jmeno = pin, Pin = pin2, Heslo = password } } };
            Ekomunikace answer = Post(request);
            // Post has already ensured that Session is not null; any status other than "100"
            // throws with the portal's status line and leaves SessionId unchanged.
            if (answer.Session.StatusCode != "100")
                throw new UserException(answer.Session.StatusLine);
            SessionId = answer.Session.Id;
            // An empty Faktura is returned when the portal sends none, so callers never receive
            // null.
            return answer.Session.Faktura ?? new Faktura();
        }

        public PortalSolbedexResponse Send(PortalSolbedexRequest request)
        {
            if (request == null)
                throw new ArgumentNullException("request");
            if (SessionId == null)
                throw new InvalidOperationException("Not logged in.");
            return new PortalSolbedexResponse(Post(request.CreateEkomunikace(SessionId)));
        }

        private Ekomunikace Post(Ekomunikace ekomunikace)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Url);
            request.Method = "POST";
            request.ContentType = "text/xml; charset=windows-1250";
            request.ServerCertificateValidationCallback = _certificatePolicy.CertificateValidationMethod;
            try
            {
                byte[] content;
                using (MemoryStream ms = new MemoryStream())
                {
                    XmlPersistor<Ekomunikace> xper = new XmlPersistor<Ekomunikace>(ekomunikace);
                    // Keeps the XML declaration, so the body itself states its windows-1250
                    // encoding, matching the Content-Type header.
                    xper.OmitXmlDeclaration = false;
                    xper.SaveToStream(ms, _encoding);
                    content = ms.ToArray();
                }
                // The body is built in memory first, so ContentLength can be set before the
                // request stream is opened.
                request.ContentLength = content.Length;
                using (Stream s = request.GetRequestStream())
                    s.Write(content, 0, content.Length);
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (Stream s = response.GetResponseStream())
                using (MemoryStream ms = new MemoryStream())
                {
                    // The whole response is buffered, so it can be decoded either as HTML text or
                    // as XML.
                    s.CopyTo(ms);
                    // Uses the charset from the response headers and falls back to windows-1250
                    // when there is none.
                    Encoding encoding = string.IsNullOrEmpty(response.CharacterSet) ? _encoding : Encoding.GetEncoding(response.CharacterSet);
                    // An HTML reply cannot be parsed as the expected XML, so its decoded text and
                    // final URI are raised in HtmlResponseException.
                    if (response.ContentType != null && response.ContentType.StartsWith("text/html", StringComparison.OrdinalIgnoreCase))
                        throw new HtmlResponseException(encoding.GetString(ms.ToArray()), response.ResponseUri.ToString());
                    ms.Position = 0;
                    Ekomunikace answer = new Ekomunikace();
                    new XmlPersistor<Ekomunikace>(answer).LoadFromStream(ms, encoding);
                    if (answer.Session == null)
                        throw new UserException("Portal returned no session.");
                    return answer;
                }
            }
            catch (WebException ex)
            {
                // Only WebException is wrapped; parsing errors and other exceptions propagate
                // unchanged.
                throw new UserWebException(ex.Message, ex);
            }
        }
    }
}
