/*
 * Sends one JSON request to the VALVIVEX server over HTTP and turns the reply, or the failure,
 * into a ValvivexServerResult or a CsszException. Send builds the web request from the
 * ValvivexServerRequest and the shared Globals.Core settings, writes the serialized body, then
 * waits on both the cancellation token and the response with the same timeout. A successful body
 * is parsed into a JObject, with two services wrapped first. HTTP error statuses are recorded in
 * the result and returned, while cancellation, name resolution failure and other transport errors
 * become CsszException. RemoveCestin strips combining marks from the computer name before it goes
 * into a header.
 */
using logger = valvivex.eneschopenka.logger;
namespace valvivex.eNeschopenka
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Net;
    using System.Net.Security;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Security.Cryptography.X509Certificates;
    using System.Text;
    using System.Threading;
    using valvivex.eneschopenka.logger;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    [ComVisible(false)]
    internal static class WsSender
    {
        /// <summary>
        /// Returns the result only on success or on an HTTP protocol error; every other outcome
        /// leaves by an exception, and the request's TokenSource and Timeout must be set because
        /// both are used unconditionally.
        /// </summary>
        public static ValvivexServerResult Send(ValvivexServerRequest request)
        {
            ValvivexServerResult response = new ValvivexServerResult();

            // Only ServerName is checked here, although the URL itself comes from
            // request.ServerUrl.
            if (string.IsNullOrEmpty(Globals.Core.ServerName))
            {
                response.Message = "Neni nastavena konfigurace VALVIVEX Serveru.";
                // Thrown before the try block, so none of the catch clauses below see this
                // exception.
                throw new CsszException(10303, response.Message);
            }

            try
            {
               
                // setting remote request
                var webrequest = WebRequest.Create(string.Format("{0}/{1}", request.ServerUrl, request.ServiceName));
                // The address is ServerUrl and ServiceName joined by a single slash, so ServerUrl
                // must not end with one or the path gets a double slash.
                webrequest.Method = request.Method;
                // SecurityProtocol is process-wide and the flags are OR-ed in, so protocols
                // enabled elsewhere stay enabled and repeated calls change nothing.
                System.Net.ServicePointManager.SecurityProtocol |= System.Net.SecurityProtocolType.Tls; // Support pro Win XP
                // Major version 5 covers XP and Server 2003; anything newer also gets TLS 1.1 and
                // 1.2.
                if (System.Environment.OSVersion.Version.Major > 5) // Windows Vista, 7, 8, 10+
                {
                    System.Net.ServicePointManager.SecurityProtocol |= System.Net.SecurityProtocolType.Tls11;
                    System.Net.ServicePointManager.SecurityProtocol |= System.Net.SecurityProtocolType.Tls12;
                }

                // Certificat validation
                if (request.CertificatePolicy != null)
                {
                    ((HttpWebRequest)webrequest).ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(request.CertificatePolicy.Validate);
                }
                else
                {
                    ((HttpWebRequest)webrequest).ServerCertificateValidationCallback = new RemoteCertificateValidationCallback((_, __, ___, sslPolicyErrors) => { return sslPolicyErrors == SslPolicyErrors.None; });
                }

                // Headers
                ((HttpWebRequest)webrequest).ServicePoint.Expect100Continue = false;
                ((HttpWebRequest)webrequest).ServicePoint.ConnectionLimit = int.MaxValue;
                ((HttpWebRequest)webrequest).ServicePoint.UseNagleAlgorithm = false;
                ((HttpWebRequest)webrequest).KeepAlive = false;

                
                string xx = Convert.ToBase64String(System.Text.Encoding.Default.GetBytes("SERVICE_USER:SERVICE_PASSWORD"));
                webrequest.Headers.Add("Authorization", xx);
                webrequest.Headers.Add("X-VALVIVEX-AISTYPE", Globals.Core.AisType);
                webrequest.Headers.Add("X-VALVIVEX-AISURL", Globals.Core.AisUrl);
                webrequest.Headers.Add("X-VALVIVEX-CLIENTID", Globals.Core.ClientId);
                webrequest.Headers.Add("X-VALVIVEX-COMPNAME", RemoveCestin(Globals.Core.CompName));
                webrequest.Headers.Add("X-VALVIVEX-G2EXTENDEDINFO", Globals.Core.G2ExtendedInfo);
                webrequest.Headers.Add("X-VALVIVEX-CLIENTVER", Globals.Core.ClientVer);
                webrequest.Headers.Add("X-VALVIVEX-AISUSERID", Globals.Core.AisUserId.ToString());

                webrequest.AuthenticationLevel = AuthenticationLevel.None;
                // The same millisecond value also bounds the WaitAny below, so a slow server is
                // cut off there rather than by this property alone.
                webrequest.Timeout = request.Timeout;
                webrequest.ContentType = "application/json";

                // serialize to JSON string and then UTF8 bytes
                byte[] post_data;
                if (request.RequestJsonData != null)
                {
                    // Newtonsoft serializes the object, and ContentLength takes the UTF-8 byte
                    // count, which can exceed the character count for accented text; it has to be
                    // set before GetRequestStream is opened.
                    var post_datastring = Newtonsoft.Json.JsonConvert.SerializeObject(request.RequestJsonData);
                    post_data = new UTF8Encoding().GetBytes(post_datastring);
                    webrequest.ContentLength = post_data.Length;
                    // write to instream
                    using (var stream = webrequest.GetRequestStream())
                    {
                        stream.Write(post_data, 0, post_data.Length);
                    }
                }
                else
                {
                    // With no data nothing is written to the request stream; the empty array
                    // exists only so the logging call gets a body.
                    post_data = new byte[0];
                }

                // Logged after the body is written but before the response is requested.
                logger.Logger.HttpRequest(MethodBase.GetCurrentMethod(), webrequest, post_data);

                // No callback is given; completion is observed only through AsyncWaitHandle in the
                // wait below.
                var asyncResult = webrequest.BeginGetResponse(null, null);

                //  Wait for the WaitHandle to become signaled.
                if (WaitHandle.WaitAny(new WaitHandle[] { request.TokenSource.Token.WaitHandle, asyncResult.AsyncWaitHandle }, request.Timeout) == WaitHandle.WaitTimeout)
                {
                    // No reply within the timeout: aborting makes EndGetResponse throw a WebException.
                    webrequest.Abort();
                }

                // node service was cancelled, throw an OperationCanceledException.
                request.TokenSource.Token.ThrowIfCancellationRequested();

                // Reached only without cancellation, so the asynchronous operation has completed
                // or was aborted, and EndGetResponse does not block on the wait.
                using (var x = webrequest.EndGetResponse(asyncResult))
                {
                    // Vracíme ok ve status codu
                    response.StatusCode = HttpStatusCode.OK;

                    try
                    {
                        // The string returned by the logger call is used as the response body.
                        string csszResp = logger.Logger.HttpResponse(MethodBase.GetCurrentMethod(), x);

                        try
                        {
                            // Wraps the body as an object under an unquoted key, which Json.NET
                            // accepts; a body of [1,2] becomes { protokol : [1,2]}, since
                            // JObject.Parse rejects a top-level array.
                            if (request.ServiceName == "DejSeznam")
                            {
                                csszResp = "{ protokol : " + csszResp + "}";
                            }
                            if (request.ServiceName == "DejNotifikaceBIS")
                            {
                                csszResp = "{ notifikace : " + csszResp + "}";
                            }

                            // Any other service must return a JSON object or parsing fails.
                            response.responseJson = JObject.Parse(csszResp);
                        }
                        catch (Exception ex)
                        {
                            // This exception is also caught by the outer catch just below and
                            // wrapped again, so callers see the GetResponseStream message with
                            // this one as its inner exception.
                            throw new CsszException(10305, "Server 'VALVIVEX Server' nevrátil odpověď v požadovaném tvaru.", ex);
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new CsszException(10305, "Server 'VALVIVEX Server' nevrátil odpověď v požadovaném tvaru (GetResponseStream).", ex);
                    }
                }

                //Garbage Collector
                GC.SuppressFinalize(webrequest);
                // Runs only on the success path; every catch clause below either returns early
                // with the response or throws.
                GC.Collect();
            }
            catch (OperationCanceledException ex)
            {
                // Cancellation comes from ThrowIfCancellationRequested once the token's handle won
                // the WaitAny.
                response.Message = ex.Message;
                response.responseJson.Add(new JProperty("internalError", "CanceledException"));
                response.responseJson.Add(new JProperty("Message", "Uživatel komunikaci ukončil."));

                // Exceptions thrown from this and the sibling catch clauses are not caught by the
                // CsszException clause below, so StatusCode is not changed to BadRequest for them.
                throw new CsszException(10028, "User cancel: " + ex.Message, ex);
            }
            catch (WebException exx)
            {
                response.Message = exx.Message;

                // A DNS failure is reported with the WebExceptionStatus value as the error code
                // instead of an HTTP status.
                if (exx.Status == WebExceptionStatus.NameResolutionFailure)
                {
                    throw new CsszException((int)exx.Status, "WEB_NOT_CONNECTED", exx);
                }

                // Default used when the exception carries no response; a timeout abort ends here
                // as NotFound and is then thrown below with code 404.
                response.StatusCode = HttpStatusCode.NotFound;

                if (exx.Response != null)
                {
                    response.StatusCode = ((HttpWebResponse)exx.Response).StatusCode;
                }

                // The protocol error branch does not throw, so the method returns the result with
                // the server's status code and the error details in responseJson.
                if (exx.Status == WebExceptionStatus.ProtocolError)
                {
                    // Logujeme chybu
                    logger.Logger.Exception(exx, MethodBase.GetCurrentMethod(), false);

                    // HTTP chyba
                    using (var respons = (System.Net.HttpWebResponse)exx.Response)
                    {
                        if (respons.StatusCode == HttpStatusCode.BadRequest)
                        {
                            response.responseJson.Add(new JProperty("internalError", 400));
                        }
                        else if (respons.StatusCode == HttpStatusCode.NotFound)
                        {
                            response.responseJson.Add(new JProperty("internalError", 404));
                        }
                        else if (respons.StatusCode == HttpStatusCode.MethodNotAllowed)
                        {
                            response.responseJson.Add(new JProperty("internalError", 405));
                        }
                        else if (respons.StatusCode == HttpStatusCode.InternalServerError)
                        {
                            response.responseJson.Add(new JProperty("internalError", 500));
                        }
                        else if (respons.StatusCode == HttpStatusCode.RequestTimeout)
                        {
                            response.responseJson.Add(new JProperty("internalError", 408));
                        }
                        else
                        {
                            // Statuses not listed above are stored as the HttpStatusCode value
                            // itself rather than a number.
                            response.responseJson.Add(new JProperty("internalError", respons.StatusCode));
                        }

                        // Message holds the status code, not the exception text.
                        response.responseJson.Add(new JProperty("Message", respons.StatusCode));
                    }
                }
                else
                {
                    response.responseJson.Add(new JProperty("internalError", "WebException"));
                    response.responseJson.Add(new JProperty("Message", exx.Message));

                    // Jina chyba
                    throw new CsszException((int)response.StatusCode, "WEB_UNKNOWN_ERROR: " + exx.Message, exx);
                }
            }
            catch (CsszException)
            {
                // Catches only CsszException raised inside the try block, such as the parse
                // failures, and rethrows it unchanged after marking the result.
                response.StatusCode = HttpStatusCode.BadRequest;
                throw;
            }
            catch (Exception ex)
            {
                response.StatusCode = HttpStatusCode.BadRequest;
                // Hands the exception to CsszException.FailException and then rethrows the
                // original exception with its stack trace.
                CsszException.FailException(ex, 14021, "BadRequest");
                throw;
            }

            return response;
        }

        /// <summary>
        /// Removes diacritics by decomposing to FormD and dropping the combining marks, so
        /// Žluťoučký becomes Zlutoucky; letters with no decomposition stay as they are, and a null
        /// argument fails at Normalize.
        /// </summary>
        private static string RemoveCestin(string s)
        {

            StringBuilder sb = new StringBuilder();
            s = s.Normalize(NormalizationForm.FormD);

            for (int i = 0; i < s.Length; i++)
            {
                // After decomposition each accent is a separate NonSpacingMark character following
                // its base letter, so skipping it keeps only the letter.
                if (CharUnicodeInfo.GetUnicodeCategory(s[i]) != UnicodeCategory.NonSpacingMark)
                {
                    sb.Append(s[i]);
                }
            }

            return sb.ToString();
        }
    }
}
