/*
 * Builds an RFC 3161 request from the digest iTextSharp passes in, posts it to url, checks the
 * reply against the request and returns the encoded token. The constructor used decides the
 * authentication: the three-argument one gives plain mode with optional Basic login. The longer
 * ones set subjectSerialNumber and switch to header credentials.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using EDokument.Tools;
using iTextSharp.text.pdf;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Tsp;

namespace EDokument.SafePDF
{
    /// <summary>
    /// Časové razítko RFC 3161 přes HTTP. Vlastní TSA s přihlášením (Basic); VALVIVEX QTS navíc
    /// se sériovým číslem lékaře a licenčním klíčem + SapID nebo tokenem hostitele. Odmítnutí QTS
    /// hlásí výjimkou VALVIVEX_AUTH_ERROR (401, neplatné přihlášení nebo token) nebo
    /// VALVIVEX_QTS_ERROR (403, razítko odepřeno).
    /// </summary>
    internal class TSAClientBouncyCastle : ITSAClient
    {
        /// <summary>
        /// In the longer constructors, login and password carry licenseKeyQTS and sapID, which qts
        /// mode sends as headers.
        /// </summary>
        private readonly string url;
        private readonly string login;
        private readonly string password;
        private readonly string subjectSerialNumber;
        private readonly string token;

        internal TSAClientBouncyCastle(string url, string login, string password)
        {
            this.url = url;
            this.login = login;
            this.password = password;
        }

        /// <param name="licenseKeyQTS">licenční klíč VALVIVEX QTS</param>
        /// <param name="sapID">SapID zákazníka</param>
        internal TSAClientBouncyCastle(string url, string licenseKeyQTS, string sapID, string subjectSerialNumber)
            : this(url, licenseKeyQTS, sapID)
        {
            this.subjectSerialNumber = subjectSerialNumber;
        }

        internal TSAClientBouncyCastle(string url, string licenseKeyQTS, string sapID, string subjectSerialNumber, string token)
            : this(url, licenseKeyQTS, sapID, subjectSerialNumber)
        {
            this.token = token;
        }

        /// <summary>
        /// This is true whenever a serial number was given, which means a four- or five-argument
        /// constructor with a non-null subjectSerialNumber.
        /// </summary>
        private bool qts
        {
            get { return subjectSerialNumber != null; }
        }

        /// <summary>
        /// Byte size estimate for the token, reported to iTextSharp.
        /// </summary>
        public int GetTokenSizeEstimate()
        {
            return 4096;
        }

        public byte[] GetTimeStampToken(PdfPkcs7 caller, byte[] imprint)
        {
            TimeStampRequestGenerator generator = new TimeStampRequestGenerator();
            // Asks the authority to put its certificate in the token; SignatureInfo.All later
            // reads it from there as Tsa.
            generator.SetCertReq(true);
            // The algorithm is chosen by imprint length alone: 32 bytes selects SHA-256, and any
            // other length is labelled SHA-1.
            string digestOid = imprint.Length == 32 ? TspAlgorithms.Sha256 : TspAlgorithms.Sha1;
            // The current clock ticks serve as the nonce that Validate later checks in the reply.
            TimeStampRequest request = generator.Generate(digestOid, imprint, BigInteger.ValueOf(DateTime.Now.Ticks));
            byte[] requestBytes = request.GetEncoded();

            HttpWebRequest http = (HttpWebRequest)WebRequest.Create(url);
            http.Method = "POST";
            http.ContentType = "application/timestamp-query";
            // In qts mode a non-empty token is sent as Bearer and replaces the license key and
            // SapID headers. Plain mode adds Basic only when login is non-empty.
            if (qts)
            {
                http.Headers["X-Subject-SerialNumber"] = subjectSerialNumber;
                if (!string.IsNullOrEmpty(token))
                {
                    http.Headers[HttpRequestHeader.Authorization] = "Bearer " + token;
                }
                else
                {
                    http.Headers["X-License-Key"] = login;
                    http.Headers["X-SapID"] = password;
                }
            }
            else if (!string.IsNullOrEmpty(login))
            {
                // With login "a" and password "b", the base64 of UTF-8 "a:b" is "YTpi".
                http.Headers[HttpRequestHeader.Authorization] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(login + ":" + password));
            }
            http.ContentLength = requestBytes.Length;
            using (Stream body = http.GetRequestStream())
            {
                body.Write(requestBytes, 0, requestBytes.Length);
            }

            byte[] responseBytes;
            try
            {
                using (HttpWebResponse response = (HttpWebResponse)http.GetResponse())
                using (MemoryStream ms = new MemoryStream())
                {
                    response.GetResponseStream().CopyTo(ms);
                    responseBytes = ms.ToArray();
                }
            }
            catch (WebException ex)
            {
                // 401 and 403 get their own messages only in qts mode when a response is present.
                // Anything else, including failures with no response, becomes the generic message
                // with the exception text.
                HttpWebResponse response = ex.Response as HttpWebResponse;
                TraceHelper.WriteLine(this, "x", "GetTimeStampToken", ex);
                if (qts && response != null && response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new ApplicationException("VALVIVEX_AUTH_ERROR");
                }
                if (qts && response != null && response.StatusCode == HttpStatusCode.Forbidden)
                {
                    throw new ApplicationException("VALVIVEX_QTS_ERROR");
                }
                throw new ApplicationException("Časové razítko se nepodařilo získat.\r\n" + ex.Message);
            }

            TimeStampResponse timeStampResponse = new TimeStampResponse(responseBytes);
            // Validate throws when the reply does not match the request. A rejection that carries
            // no token is reported by the next check together with the status text.
            timeStampResponse.Validate(request);
            if (timeStampResponse.TimeStampToken == null)
            {
                throw new ApplicationException(string.Format("Autorita časového razítka odmítla požadavek: {0}", timeStampResponse.GetStatusString()));
            }
            return timeStampResponse.TimeStampToken.GetEncoded();
        }
    }
}
