/*
 * Wraps one HTTP endpoint, given at construction, together with an optional client certificate,
 * and offers four calls on it: read a certificate list (GET, parsed into SuklCertListResponse),
 * move a validity date (PUT with JSON), ask for a new certificate (POST with JSON) and save one
 * certificate by ID to a file (GET on url/ID). All four read the same two fields, which are set
 * once in the constructor and never changed, so one instance can serve any order of calls.
 * GetCertList reports every failure by throwing UserException. The other three show a message box
 * and return false instead, so their callers only see a bool. On an HTTP error status each call
 * tries to read a JSON error body and adds its "popisChyby" value to the shown text.
 */
using VALVIVEX.Tools;
using VALVIVEX.Tools.Exceptions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;

namespace valvivex.eRecept
{
    /// <summary>
    /// ComVisible(false) keeps this class and the response classes below out of the COM type
    /// export, even when the assembly itself is COM-visible.
    /// </summary>
    [ComVisible(false)]
    class SuklCertCom
    {
        /// <summary>
        /// Client certificate for the TLS handshake; it may be null and is only required when the
        /// URL scheme is https.
        /// </summary>
        private X509Certificate2 sslCertifikat { get; set; }
        /// <summary>
        /// Base address; three calls use it unchanged, while NewCertDownload appends "/" and an ID
        /// to it.
        /// </summary>
        private string url { get; set; } = "";

        /// <summary>
        /// Neither argument is checked here; a null certificate only fails later, when a call
        /// targets an https URL.
        /// </summary>
        public SuklCertCom(string url, X509Certificate2 sslClientCertificate)
        {
            this.url = url;
            this.sslCertifikat = sslClientCertificate;
        }

        /// <summary>
        /// Returns the parsed list on success and never returns null, because every failure path
        /// ends in a thrown UserException.
        /// </summary>
        public SuklCertListResponse GetCertList()
        {
            TraceHelper.WriteLine(this, "+", "GetCertList");
            SuklCertListResponse retVal = null;

            try
            {
                var request = (HttpWebRequest)WebRequest.Create(this.url);

                request.Method = "GET";

                // No body is written for GET; ContentLength is 0 and no request stream is opened,
                // so GetResponse alone sends the request.
                byte[] data = new byte[0];
                request.ContentType = "text/xml; charset=utf-8";
                request.ContentLength = data.Length;

                // The certificate is attached only for https, so an http URL works with a null
                // certificate.
                if (request.RequestUri.Scheme == Uri.UriSchemeHttps)
                {
                    if (this.sslCertifikat == null)
                    {
                        // This UserException is raised inside the try, so the outer catch
                        // (Exception) catches it and throws a new one whose text is the generic
                        // prefix followed by this message.
                        throw new UserException("Není vybrán certifikát pro navázání SSL spojení se 'SUKL' serverem.");
                    }
                    request.ClientCertificates.Add(this.sslCertifikat);
                }
                using (var responseSteam = request.GetResponse())
                {
                    using (var reader = new StreamReader(responseSteam.GetResponseStream(), Encoding.UTF8))
                    {
                        string responseStr = reader.ReadToEnd();
                        TraceHelper.WriteLine(this, "", "GetCertList response", responseStr);

                        try
                        {
                            // A parse failure becomes a UserException here, and like the one above
                            // it is wrapped once more by the outer catch (Exception).
                            retVal = SuklCertListResponse.FromJson(responseStr);
                        }
                        catch (Exception ex)
                        {
                            TraceHelper.WriteLine(this, "x", "GetCertList", ex.Message);
                            throw new UserException("Server 'SUKL' nevrátil odpověď v požadovaném tvaru.", ex);
                        }
                    }
                }

            }
            catch (WebException wex)
            {
                TraceHelper.WriteLine(this, "x", "GetCertList", wex);
                // Name resolution failures get their own message; an HTTP error status gets the
                // server's error text appended; any other WebException status gets only its own
                // message.
                if (wex.Status == WebExceptionStatus.NameResolutionFailure)
                {
                    throw new UserException("Zkontrolujte, prosím, své připojení na internet. Nepodařilo se najít adresu 'SUKL' serveru.", wex);
                }
                else if (wex.Status == WebExceptionStatus.ProtocolError)
                {
                    // ProtocolError means the server answered with an error status, so a body can
                    // be read from wex.Response.
                    using (var reader = new StreamReader(wex.Response.GetResponseStream()))
                    {
                        string wexMsg = wex.Message;
                        try
                        {
                            string responseStr = reader.ReadToEnd();
                            TraceHelper.WriteLine(this, "", "GetCertList response", responseStr);

                            JObject jObj = JObject.Parse(responseStr);
                            // The server text is added only when the key exists and is not JSON
                            // null; if the body is not a JSON object, the parse throws, the error
                            // is only traced and the plain WebException message is kept.
                            if (jObj.TryGetValue("popisChyby", out JToken jtP) && jtP.Type != JTokenType.Null)
                            {
                                wexMsg += System.Environment.NewLine + jtP;
                            }
                        }
                        catch (Exception ex)
                        {
                            TraceHelper.WriteLine(this, "x", "GetCertList", ex.Message);
                        }

                        // Thrown from inside a catch clause, so the sibling catch (Exception)
                        // below does not see it and it goes straight to the caller.
                        throw new UserException("Problém při komunikaci se 'SUKL' serverem. " + wexMsg, wex);
                    }
                }
                else
                {
                    throw new UserException("Problém při komunikaci se 'SUKL' serverem. " + wex.Message, wex);
                }
            }
            catch (Exception ex)
            {
                // Catches everything except WebException, including the UserExceptions thrown in
                // the try above, which come out wrapped under the generic prefix.
                TraceHelper.WriteLine(this, "x", "GetCertList", ex);
                throw new UserException("Problém při komunikaci se 'SUKL' serverem. " + ex.Message, ex);
            }
            // Reached only on success, since every catch clause ends by throwing.
            TraceHelper.WriteLine(this, "-", "GetCertList");
            return retVal;
        }

        /// <summary>
        /// Returns true once any success response has been read; every failure is shown as a
        /// warning box and gives false, so nothing is thrown to the caller from inside the try.
        /// </summary>
        public bool ShiftCertValidity(DateTime validityTo)
        {
            TraceHelper.WriteLine(this, "+", "ShiftCertValidity", $"{validityTo}");
            bool retVal = false;

            try
            {
                var request = (HttpWebRequest)WebRequest.Create(this.url);

                request.Method = "PUT";

                byte[] data = new byte[0];
                // Sends an object with a single property, validityTo, formatted as four-digit
                // year, month and day joined by hyphens; the time of day in validityTo is dropped.
                var reqStr = JsonConvert.SerializeObject(new { validityTo = validityTo.ToString("yyyy-MM-dd") });
                // ContentLength is taken from the encoded byte count, not the string length, and
                // it must match the bytes written to the request stream below.
                data = new UTF8Encoding().GetBytes(reqStr);
                request.ContentType = "application/json";
                request.ContentLength = data.Length;

                if (request.RequestUri.Scheme == Uri.UriSchemeHttps)
                {
                    if (this.sslCertifikat == null)
                    {
                        MessageBox.Show("Není vybrán certifikát pro navázání SSL spojení se 'SUKL' serverem.", "Upozornění", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        // Returning here skips the closing trace line at the end of the method.
                        return retVal;
                    }
                    request.ClientCertificates.Add(this.sslCertifikat);
                }
                // The body has to be written and its stream closed before GetResponse sends the
                // request.
                using (var postStream = request.GetRequestStream())
                {
                    postStream.Write(data, 0, data.Length);
                }
                using (var responseSteam = request.GetResponse())
                {
                    using (var reader = new StreamReader(responseSteam.GetResponseStream(), Encoding.UTF8))
                    {
                        string responseStr = reader.ReadToEnd();
                        TraceHelper.WriteLine(this, "", "ShiftCertValidity response", responseStr);

                        // The response body is only traced; any non-error status counts as
                        // success.
                        retVal = true;
                    }
                }
            }
            catch (WebException wex)
            {
                TraceHelper.WriteLine(this, "x", "ShiftCertValidity", wex);
                if (wex.Status == WebExceptionStatus.NameResolutionFailure)
                {
                    MessageBox.Show("Zkontrolujte, prosím, své připojení na internet. Nepodařilo se najít adresu 'SUKL' serveru.", "Upozornění", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                else if (wex.Status == WebExceptionStatus.ProtocolError)
                {
                    using (var reader = new StreamReader(wex.Response.GetResponseStream()))
                    {
                        string wexMsg = wex.Message;
                        try
                        {
                            string responseStr = reader.ReadToEnd();
                            TraceHelper.WriteLine(this, "", "ShiftCertValidity response", responseStr);

                            JObject jObj = JObject.Parse(responseStr);
                            if (jObj.TryGetValue("popisChyby", out JToken jtP) && jtP.Type != JTokenType.Null)
                            {
                                wexMsg += System.Environment.NewLine + jtP;
                            }
                        }
                        catch (Exception ex)
                        {
                            TraceHelper.WriteLine(this, "x", "ShiftCertValidity", ex.Message);
                        }
                        finally
                        {
                            // The finally clause shows the box whether or not the error body could
                            // be parsed, so the user always gets one message for this branch.
                            MessageBox.Show("Problém při komunikaci se 'SUKL' serverem. " + wexMsg, "Upozornění", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                    }
                }
                else
                {
                    MessageBox.Show("Problém při komunikaci se 'SUKL' serverem. " + wex.Message, "Upozornění", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            catch (Exception ex)
            {
                TraceHelper.WriteLine(this, "x", "ShiftCertValidity", ex);
                MessageBox.Show("Problém při komunikaci se 'SUKL' serverem. " + ex.Message, "Upozornění", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            TraceHelper.WriteLine(this, "-", "ShiftCertValidity");
            return retVal;
        }

        /// <summary>
        /// Sends a request for a new certificate, protected by the given password; returns true on
        /// any success status and false after showing a warning box otherwise.
        /// </summary>
        public bool RequestForNewCert(string newCertPassword)
        {
            // The password is never traced; only a row of asterisks of the same length is logged,
            // so an eight-character password appears as eight stars.
            TraceHelper.WriteLine(this, "+", "RequestForNewCert", $"{new string('*', newCertPassword.Length)}");
            bool retVal = false;

            try
            {
                // Always sent as true; the value is not taken from any parameter.
                bool neprevydatAktu = true;
                var request = (HttpWebRequest)WebRequest.Create(this.url);

                request.Method = "POST";

                byte[] data = new byte[0];
                // The anonymous type takes its property names from the variable and the member
                // name, so the body looks like {"neprevydatAktu":true,"heslo":"<password>"}.
                var reqStr = JsonConvert.SerializeObject(new { neprevydatAktu, heslo = newCertPassword });
                data = new UTF8Encoding().GetBytes(reqStr);
                request.ContentType = "application/json";
                request.ContentLength = data.Length;

                if (request.RequestUri.Scheme == Uri.UriSchemeHttps)
                {
                    if (this.sslCertifikat == null)
                    {
                        MessageBox.Show("Není vybrán certifikát pro navázání SSL spojení se 'SUKL' serverem.", "Upozornění", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        // Returning here skips the closing trace line, as in ShiftCertValidity.
                        return retVal;
                    }
                    request.ClientCertificates.Add(this.sslCertifikat);
                }
                using (var postStream = request.GetRequestStream())
                {
                    postStream.Write(data, 0, data.Length);
                }
                using (var responseSteam = request.GetResponse())
                {
                    using (var reader = new StreamReader(responseSteam.GetResponseStream(), Encoding.UTF8))
                    {
                        string responseStr = reader.ReadToEnd();
                        TraceHelper.WriteLine(this, "", "RequestForNewCert response", responseStr);

                        retVal = true;
                    }
                }
            }
            catch (WebException wex)
            {
                TraceHelper.WriteLine(this, "x", "RequestForNewCert", wex);
                if (wex.Status == WebExceptionStatus.NameResolutionFailure)
                {
                    MessageBox.Show("Zkontrolujte, prosím, své připojení na internet. Nepodařilo se najít adresu 'SUKL' serveru.", "Upozornění", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                else if (wex.Status == WebExceptionStatus.ProtocolError)
                {
                    using (var reader = new StreamReader(wex.Response.GetResponseStream()))
                    {
                        string wexMsg = wex.Message;
                        try
                        {
                            string responseStr = reader.ReadToEnd();
                            TraceHelper.WriteLine(this, "", "RequestForNewCert response", responseStr);

                            JObject jObj = JObject.Parse(responseStr);
                            if (jObj.TryGetValue("popisChyby", out JToken jtP) && jtP.Type != JTokenType.Null)
                            {
                                wexMsg += System.Environment.NewLine + jtP;
                            }
                        }
                        catch (Exception ex)
                        {
                            TraceHelper.WriteLine(this, "x", "RequestForNewCert", ex.Message);
                        }
                        finally
                        {
                            // Shown whether or not the server's error text could be added to the
                            // message.
                            MessageBox.Show("Problém při komunikaci se 'SUKL' serverem. " + wexMsg, "Upozornění", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                    }
                }
                else
                {
                    MessageBox.Show("Problém při komunikaci se 'SUKL' serverem. " + wex.Message + " ", "Upozornění", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            catch (Exception ex)
            {
                TraceHelper.WriteLine(this, "x", "RequestForNewCert", ex);
                MessageBox.Show("Problém při komunikaci se 'SUKL' serverem. " + ex.Message, "Upozornění", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            TraceHelper.WriteLine(this, "-", "RequestForNewCert");
            return retVal;
        }

        /// <summary>
        /// Downloads the certificate with the given ID and writes the raw response bytes to
        /// toCertFile; returns true only after the whole body has been copied.
        /// </summary>
        public bool NewCertDownload(string newCertID, string toCertFile)
        {
            TraceHelper.WriteLine(this, "+", "NewCertDownload", $"{newCertID}");
            bool retVal = false;

            try
            {
                // The ID is joined to the base address with a slash, so a base of X and an ID of
                // 42 request X/42; the ID is inserted as given, without escaping.
                var request = (HttpWebRequest)WebRequest.Create(this.url + "/" + newCertID);

                request.Method = "GET";

                byte[] data = new byte[0];
                request.ContentType = "text/xml; charset=utf-8";
                request.ContentLength = data.Length;

                // Same certificate rule as the other calls: without a certificate, an https
                // request is not sent and false is returned after a warning box.
                if (request.RequestUri.Scheme == Uri.UriSchemeHttps)
                {
                    if (this.sslCertifikat == null)
                    {
                        MessageBox.Show("Není vybrán certifikát pro navázání SSL spojení se 'SUKL' serverem.", "Upozornění", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return retVal;
                    }
                    request.ClientCertificates.Add(this.sslCertifikat);
                }
                using (var responseSteam = request.GetResponse())
                {
                    // The body is copied as bytes rather than read as text, so binary certificate
                    // content passes through unchanged.
                    using (Stream stream = responseSteam.GetResponseStream())
                    {
                        int bufferSize = 1024;
                        byte[] buffer = new byte[bufferSize];
                        int bytesRead = 0;
                        // File.Create replaces any existing file at this path, and it runs only
                        // after a response has arrived, so a failed connection leaves the target
                        // untouched.
                        FileStream fileOut = File.Create(toCertFile);
                        // Read may return fewer than 1024 bytes, so only bytesRead bytes are
                        // written each time; a 2500-byte body takes three writes of 1024, 1024 and
                        // 452 bytes, and the loop stops when Read returns 0.
                        while ((bytesRead = stream.Read(buffer, 0, bufferSize)) != 0)
                        {
                            fileOut.Write(buffer, 0, bytesRead);
                        }
                        fileOut.Close();
                        // Set only after the loop has finished and the file has been closed.
                        retVal = true;
                    }
                }
            }
            catch (WebException wex)
            {
                TraceHelper.WriteLine(this, "x", "NewCertDownload", wex);
                if (wex.Status == WebExceptionStatus.NameResolutionFailure)
                {
                    MessageBox.Show("Zkontrolujte, prosím, své připojení na internet. Nepodařilo se najít adresu 'SUKL' serveru.", "Upozornění", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                else if (wex.Status == WebExceptionStatus.ProtocolError)
                {
                    using (var reader = new StreamReader(wex.Response.GetResponseStream()))
                    {
                        string wexMsg = wex.Message;
                        try
                        {
                            string responseStr = reader.ReadToEnd();
                            TraceHelper.WriteLine(this, "", "NewCertDownload response", responseStr);

                            JObject jObj = JObject.Parse(responseStr);
                            if (jObj.TryGetValue("popisChyby", out JToken jtP) && jtP.Type != JTokenType.Null)
                            {
                                wexMsg += System.Environment.NewLine + jtP;
                            }
                        }
                        catch (Exception ex)
                        {
                            TraceHelper.WriteLine(this, "x", "NewCertDownload", ex.Message);
                        }
                        finally
                        {
                            // Shown whether or not the server's error text could be added to the
                            // message.
                            MessageBox.Show("Problém při komunikaci se 'SUKL' serverem. " + wexMsg, "Upozornění", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                    }
                }
                else
                {
                    MessageBox.Show("Problém při komunikaci se 'SUKL' serverem. " + wex.Message, "Upozornění", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            catch (Exception ex)
            {
                TraceHelper.WriteLine(this, "x", "NewCertDownload", ex);
                MessageBox.Show("Problém při komunikaci se 'SUKL' serverem. " + ex.Message, "Upozornění", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            TraceHelper.WriteLine(this, "-", "NewCertDownload");
            return retVal;
        }
    }
    [ComVisible(false)]
    partial class SuklCertListResponse
    {

        /// <summary>
        /// The members of this class are what GetCertList returns to its caller.
        /// </summary>
        internal int agendaID { get; set; }

        internal bool lzePrevydat { get; set; }

        /// <summary>
        /// Each of the three lists holds its own element type, even though the element classes
        /// below have the same members.
        /// </summary>
        internal System.Collections.Generic.List<PlatneCertifikaty> platneCertifikaty { get; set; }

        internal System.Collections.Generic.List<KonciciCertifikaty> konciciCertifikaty { get; set; }

        internal System.Collections.Generic.List<VydavaneCertifikaty> vydavaneCertifikaty { get; set; }

    }

    [ComVisible(false)]
    class PlatneCertifikaty
    {

        internal string certifikatID { get; set; }

        internal int typCertifikatu { get; set; }

        /// <summary>
        /// Holds a date and time value; ShiftCertValidity sends only the date part when it moves a
        /// validity.
        /// </summary>
        internal System.DateTime platnostDo { get; set; }

    }

    [ComVisible(false)]
    class KonciciCertifikaty
    {

        internal string certifikatID { get; set; }

        internal int typCertifikatu { get; set; }

        internal System.DateTime platnostDo { get; set; }

    }

    [ComVisible(false)]
    class VydavaneCertifikaty
    {

        internal string certifikatID { get; set; }

        internal int typCertifikatu { get; set; }

        internal System.DateTime platnostDo { get; set; }

    }
}
