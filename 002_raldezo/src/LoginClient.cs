/*
 * Client for an authentication SOAP service at "/servercore/Auth". Each public method builds a
 * request string with a static generator on its message class and sends it through the injected
 * IHttpProxy under its own SOAP action. It throws ApplicationException when the reply is missing
 * or the parsed response reports failure, and otherwise returns the parsed response. Autenticate
 * wraps the password with a random prefix and encrypts it for a certificate the caller passes as
 * Base64. Tracing is gated by one BooleanSwitch, and each method logs an entry line marked "+" and
 * an exit line marked "-".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Diagnostics;

using valvivex.eMessageLib;
using raldezo.Messages;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;

namespace raldezo
{
    public class LoginClient : Invoker, ILoginClient
    {
        /// <summary>
        /// The switch is named after the lowercased class name, "loginclient", and its default
        /// value "1" makes it enabled unless configuration sets it otherwise. When enabled, traces
        /// include the user name, certificate argument and full response XML.
        /// </summary>
        private static BooleanSwitch ssIntf = new BooleanSwitch(
                                                      typeof(LoginClient).Name.ToLowerInvariant(),
                                                      "Protokoluje rozhranni " + typeof(LoginClient),
                                                      "1");


        /// <summary>
        /// Every SOAP call below goes through this field, even though the same proxy is also handed
        /// to the base Invoker.
        /// </summary>
        private IHttpProxy proxy;

        public LoginClient(IHttpProxy proxy)
            : base(proxy)
        {
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+LoginClient.LoginClient|{1}", ssIntf.DisplayName, DateTime.Now.ToString("s")));

            this.proxy = proxy;

            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-LoginClient.LoginClient|{1}", ssIntf.DisplayName, DateTime.Now.ToString("s")));

        }

        #region ILoginClient Members

        public IAisGetInfoByUrlResponse AisGetInfoByUrl(string AisType, string AisUrl)
        {
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+LoginClient.AisGetInfoByUrl|{1}|{2}|{3}", ssIntf.DisplayName, DateTime.Now.ToString("s"), AisType, AisUrl));
            string requestStream = AisGetInfoByUrlResponse.GenerateRequestString(AisType, AisUrl);

            string resultStream;
            // All five methods share the endpoint path and DEFAULT_TIMEOUT. Only the request body
            // and the SOAP action URI select the server operation.
            proxy.WebInvokeSoap("/servercore/Auth", DEFAULT_TIMEOUT, out resultStream, requestStream, "http://cz.valvivex.com/IAuth/AisGetInfoByUrl", null, null);

            // Whitespace-only replies are rejected here, and Autenticate rejects empty ones.
            // GetServerInfo, List and Lookup check only for null, so an empty string reaches their
            // response parsers.
            if (string.IsNullOrWhiteSpace(resultStream))
                throw new System.ApplicationException("Server neodpověděl na žádost o zaslání detailů uživatelského účtu. Není možné zabezpečené spojení.");

            AisGetInfoByUrlResponse resp = new AisGetInfoByUrlResponse(resultStream);
            if (resp.IsFailure)
                throw new System.ApplicationException("Načtení údajů o databázi selhalo fatální chybou: " + resp.ErrorMessage);

            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-LoginClient.AisGetInfoByUrl|{1}|{2}|{3}|{4}|{5}|{6}|{7}", ssIntf.DisplayName, DateTime.Now.ToString("s"), resp.AisDbId, resp.ErrorMessage, resp.IsFailure, resp.IsSuccesful, resp.ServerName, resp.ServerPort));
            if (ssIntf.Enabled && resp.Doc != null) Trace.WriteLine(resp.Doc.OuterXml);

            return resp;
        }

        public ILoginResponse Autenticate(string userName, string password, string cert)
        {
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+LoginClient.Autenticate|{1}|{2}|{3}", ssIntf.DisplayName, DateTime.Now.ToString("s"), userName, cert));
            // UTF8Encoding(false) produces no byte-order mark, so the bytes are exactly the
            // encoded password.
            byte[] passwordBytes = new UTF8Encoding(false).GetBytes(password);
            // The buffer holds 16 bytes for the GUID plus the password. For the password "abc" it
            // is 19 bytes, with the password at offsets 16 to 18.
            byte[] output = new byte[16 + passwordBytes.Length];
            // A fresh random GUID prefixes the password, so encrypting the same password twice
            // yields different plaintext blocks. The server must strip the first 16 bytes to
            // recover the password.
            var token = Guid.NewGuid().ToByteArray();
            token.CopyTo(output, 0);
            passwordBytes.CopyTo(output, 16);

            // The cert argument must be a Base64-encoded certificate. An invalid string makes
            // Encrypt throw before any request is sent.
            string encPassword = Encryptor.Encrypt(output, cert);

            string requestStream = LoginResponse.GenerateRequestStream(userName, encPassword);

            // Only the length of the encrypted password is logged, never its content.
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|passwordEnc|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("s"), encPassword.Length));

            string resultStream;
            proxy.WebInvokeSoap("/servercore/Auth", DEFAULT_TIMEOUT, out resultStream, requestStream, "http://cz.valvivex.com/IAuth/LdapLogin", null, null);

            if (string.IsNullOrEmpty(resultStream))
                throw new System.ApplicationException(string.Format("Server nevrátil odpověď na žádost o ověření uživatele."));

            LoginResponse resp = new LoginResponse(resultStream);
            if (resp.IsFailure)
                throw new System.ApplicationException("Ověření uživatele na serveru selhalo fatální chybou: " + resp.ErrorMessage);

            // The session id is logged as "***" when present and as an empty string when absent,
            // so it never reaches the trace.
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-LoginClient.Autenticate|{1}|{2}|{3}|{4}|{5}|{6}|{7}|{8}|{9}|{10}", ssIntf.DisplayName, DateTime.Now.ToString("s"), resp.Email, resp.ErrorMessage, resp.FirstName, resp.FullName, resp.Guid, resp.IsFailure, resp.IsValid, resp.LastName, string.IsNullOrEmpty(resp.SessionId) ? string.Empty : "***"));

            return resp;
        }

        public IGetCertResponse GetServerInfo()
        {
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+LoginClient.GetServerInfo|{1}", ssIntf.DisplayName, DateTime.Now.ToString("s")));
            string requestStream = GetCertResponse.GenerateRequestString();

            string resultStream;
            proxy.WebInvokeSoap("/servercore/Auth", DEFAULT_TIMEOUT, out resultStream, requestStream, "http://cz.valvivex.com/IAuth/GetCert", null, null);

            if (resultStream == null)
                throw new System.ApplicationException("Server neodpověděl na žádost o šifrovací certifikát. Není možné zabezpečené spojení.");

            GetCertResponse resp = new GetCertResponse(resultStream);
            if (resp.IsFailure)
                throw new System.ApplicationException("Načtení informací o serveru selhalo fatální chybou: " + resp.ErrorMessage);

            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-LoginClient.GetServerInfo|{1}|{2}|{3}|{4}", ssIntf.DisplayName, DateTime.Now.ToString("s"), resp.ErrorMessage, resp.IsFailure, resp.ServerPort));
            // Only the certificate's length is written, not its bytes.
            if (ssIntf.Enabled && resp.Certificate != null) Trace.WriteLine(resp.Certificate.Length);
            if (ssIntf.Enabled && resp.Doc != null) Trace.WriteLine(resp.Doc.OuterXml);

            return resp;
        }

        /// <summary>
        /// The filter, count and maxDocumentAge values are passed to the request generator without
        /// any checks here.
        /// </summary>
        public IListResponse List(string filter, int count, int maxDocumentAge)
        {
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+LoginClient.List|{1}|{2}|{3}|{4}", ssIntf.DisplayName, DateTime.Now.ToString("s"), filter, count, maxDocumentAge));
            string requestStream = ListResponse.GenerateRequestString(filter, count, maxDocumentAge);

            string resultStream;
            proxy.WebInvokeSoap("/servercore/Auth", DEFAULT_TIMEOUT, out resultStream, requestStream, "http://cz.valvivex.com/IAuth/LdapList", null, null);

            if (resultStream == null)
                throw new System.ApplicationException("Server neodpověděl na žádost o zaslání detailů uživatelského účtu. Není možné zabezpečené spojení.");

            ListResponse resp = new ListResponse(resultStream);
            if (resp.IsFailure)
                throw new System.ApplicationException("Načtení detailů o uživateli selhalo fatální chybou: " + resp.ErrorMessage);

            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-LoginClient.List|{1}|{2}|{3}|{4}", ssIntf.DisplayName, DateTime.Now.ToString("s"), resp.Auths, resp.ErrorMessage, resp.IsFailure));
            // Only the number of returned entries is traced, besides the full XML on the next
            // line.
            if (ssIntf.Enabled && resp.Auths != null) Trace.WriteLine(resp.Auths.Length);
            if (ssIntf.Enabled && resp.Doc != null) Trace.WriteLine(resp.Doc.OuterXml);

            return resp;
        }

        /// <summary>
        /// Fetches account details for a single object GUID through the LdapLookup action.
        /// </summary>
        public ILookupResponse Lookup(Guid objectGuid)
        {
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+LoginClient.Lookup|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("s"), objectGuid));
            string resultStream;
            string requestStream = LookupResponse.GenerateRequestString(objectGuid);

            proxy.WebInvokeSoap("/servercore/Auth", DEFAULT_TIMEOUT, out resultStream, requestStream, "http://cz.valvivex.com/IAuth/LdapLookup", null, null);

            if (resultStream == null)
                throw new System.ApplicationException("Server neodpověděl na žádost o zaslání detailů uživatelského účtu. Není možné zabezpečené spojení.");

            LookupResponse resp = new LookupResponse(resultStream);
            if (resp.IsFailure)
                throw new System.ApplicationException("Načtení detailů o uživateli selhalo fatální chybou: " + resp.ErrorMessage);

            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-LoginClient.Lookup|{1}|{2}|{3}|{4}|{5}|{6}|{7}|{8}|{9}", ssIntf.DisplayName, DateTime.Now.ToString("s"), resp.Email, resp.ErrorMessage, resp.FirstName, resp.FullName, resp.Guid, resp.IsFailure, resp.IsSuccesful, resp.LastName));
            Trace.WriteLineIf(ssIntf.Enabled && resp.Doc != null, resp.Doc.OuterXml);
            return resp;
        }

        #endregion

        /// <summary>
        /// Helper that seals a byte array for one certificate holder as a PKCS#7/CMS enveloped
        /// message.
        /// </summary>
        class Encryptor
        {
            public static string Encrypt(byte[] contentBytes, string certificateBase64)
            {
                // The certificate arrives as Base64 text. A malformed string throws
                // FormatException, and bytes that are not a certificate make the X509Certificate2
                // constructor throw.
                byte[] certificate = System.Convert.FromBase64String(certificateBase64);
                X509Certificate2 cert = new X509Certificate2(certificate);

                // This OID is the standard PKCS#7 "data" content type, marking the payload as raw
                // bytes.
                Oid contentType = new Oid("1.2.840.113549.1.7.1", "PKCS 7 Data");
                // This OID identifies AES-256 in CBC mode, which is used as the content-encryption
                // algorithm.
                AlgorithmIdentifier algorithm = new AlgorithmIdentifier(new Oid("2.16.840.1.101.3.4.1.42", "aes256"));
                ContentInfo contentInfo = new ContentInfo(contentType, contentBytes);

                EnvelopedCms envelopedCms = new EnvelopedCms(SubjectIdentifierType.NoSignature, contentInfo, algorithm);
                // A random AES key encrypts the content, and that key is then encrypted with the
                // recipient certificate's public key. Only the holder of the matching private key
                // can open the envelope.
                envelopedCms.Encrypt(new CmsRecipient(cert));

                // Encode returns the DER-encoded EnvelopedData, which is turned into Base64 so it
                // can travel as text in the SOAP request.
                return Convert.ToBase64String(envelopedCms.Encode());
            }
        }
    }

}
