/*
 * Sends one SOAP request synchronously and returns either a success wrapper holding the reply
 * bytes or a failure result built from a WebException. The wait ends on a reply, a timeout or the
 * caller's token. Cancellation aborts the request, sets Globals.CsszUserCancel and throws
 * OperationCanceledException to the caller.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using valvivex.eneschopenka.logger;

namespace valvivex.eNeschopenka.xmlSender
{
    /// <summary>
    /// Odešle SOAP zprávu metodou POST: přímo na ČSSZ s klientským certifikátem uživatele, přes VALVIVEX server
    /// na jeho adresu akce. Certifikát serveru posuzuje ServerCertificatePolicy.Validate.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class Sender
    {
        public static IResult Send(CancellationToken token, ref SenderParams senderParams, ServerCertificatePolicy serverCertPolicy, out CsszException ex)
        {
            ex = null;
            try
            {
                // Adds TLS 1.2 to the process-wide protocol set without removing the protocols
                // already enabled.
                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(senderParams.RequestUrl);
                request.Method = "POST";
                request.ContentType = "text/xml; charset=utf-8";
                request.Headers.Add("SOAPAction", senderParams.SoapAction);
                request.KeepAlive = false;
                request.Timeout = Globals.ValvivexSrvTimeout;
                if (serverCertPolicy != null)
                    request.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(serverCertPolicy.Validate);
                // A client certificate is attached only on the direct path, and only when the
                // certificate info has a hash or an issuer; if the store lookup returns null, the
                // request goes out without one.
                if (senderParams.IsDirect && senderParams.SslClientCertificate != null
                    && (!string.IsNullOrEmpty(senderParams.SslClientCertificate.HashString) || !string.IsNullOrEmpty(senderParams.SslClientCertificate.Issuer)))
                {
                    X509Certificate2 clientCertificate = new CertStoreHelper().GetCertificateFromStore(senderParams.SslClientCertificate);
                    if (clientCertificate != null)
                        request.ClientCertificates.Add(clientCertificate);
                }
                using (Stream requestStream = request.GetRequestStream())
                    senderParams.Message.ToStream(requestStream);

                IAsyncResult asyncResult = request.BeginGetResponse(null, null);
                // Waits for whichever comes first, cancellation or reply, up to request.Timeout.
                // On timeout the request is aborted, so EndGetResponse below throws a WebException
                // that the catch block handles.
                if (WaitHandle.WaitAny(new WaitHandle[] { token.WaitHandle, asyncResult.AsyncWaitHandle }, request.Timeout) == WaitHandle.WaitTimeout)
                    request.Abort();
                if (token.IsCancellationRequested)
                {
                    request.Abort();
                    Globals.CsszUserCancel = true;
                    token.ThrowIfCancellationRequested();
                }
                // The whole reply is read into memory, so the response can be disposed before
                // ResultSender takes the bytes.
                using (WebResponse response = request.EndGetResponse(asyncResult))
                using (MemoryStream ms = new MemoryStream())
                {
                    using (Stream src = response.GetResponseStream())
                        src.CopyTo(ms);
                    return new ResultSender(senderParams, response.ContentType, ms.ToArray());
                }
            }
            catch (WebException e)
            {
                Logger.Exception(e, MethodBase.GetCurrentMethod(), false);
                // No Response means no HTTP reply arrived, as with a timeout or connection
                // failure; a Response means the server answered with an error status. Other
                // exception types are not caught here.
                if (e.Response == null)
                    return new GeneralFailureSender(State.WebException, senderParams, e);
                return new WebFailureSender(State.WebException, senderParams, e);
            }
        }
    }
}
