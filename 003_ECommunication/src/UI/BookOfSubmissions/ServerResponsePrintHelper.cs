/*
 * Builds one printable HTML page out of raw server responses stored in submission-book records.
 * GetHtmlForPrint and GetHtml each create a fresh helper, feed responses through AddResponse and
 * wrap the accumulated markup in HTML_ENVELOPE. AddResponse picks a response parser by portal type
 * and turns the response into HTML. AppendToHtmlBody strips each fragment's own html/body wrapper
 * and puts page breaks between fragments, so every response prints on its own page.
 */
namespace ECommunication.UI.BookOfSubmissions
{
    using System;
    using System.ComponentModel;
    using System.Text;
    using ECommunication.BookOfSubmissions;
    using ECommunication.PortalZP;
    using ECommunication.VZP;
    using ECommunication.SOLBEDEX;
    using ECommunication.PVZP;
    using ECommunication.UI.VZP;
    using AlternativePortal = ECommunication.VZP.AlternativePortal;
    using VALVIVEX.Tools;
    using System.IO;
    using System.Text.RegularExpressions;

    internal class ServerResponsePrintHelper
    {
        #region Fields (2) 

        /// <summary>
        /// Holds the body fragments for one print job. It belongs to a single helper instance, so
        /// separate calls never share content.
        /// </summary>
        private StringBuilder _htmlStringBuilder;

        /// <summary>
        /// String.Format template whose {0} receives the joined body fragments. The fragments are
        /// passed as a format argument, so braces inside them are not parsed.
        /// </summary>
        private static string HTML_ENVELOPE = @"
<!DOCTYPE HTML PUBLIC 
<html>
	<head>
		<title></title>
	</head>
	<body>
		{0}
	</body>
</html>";

        #endregion Fields 

        #region Constructors (1) 

        /// <summary>
        /// Private, so instances exist only inside the static entry points, each starting with an
        /// empty builder.
        /// </summary>
        private ServerResponsePrintHelper()
        {
            this._htmlStringBuilder = new StringBuilder();
        }

        #endregion Constructors 

        #region Methods (10) 

        private void AddResponse(PortalType portalType, byte[] response)
        {
            // An empty array is rejected with the same exception as null.
            if (response == null || response.Length < 1)
            {
                throw new ArgumentNullException("response");
            }

            if (portalType == PortalType.PortalZP)
            {
                PortalZpResponse portalZpResponse = new PortalZpResponse(response, null);
                this.AppendToHtmlBody(portalZpResponse.HtmlText);
            }
            else if (portalType == PortalType.SOLBEDEX)
            {
                PortalSolbedexResponse portalSolbedexResponse = new PortalSolbedexResponse(response, null);
                this.AppendToHtmlBody(CreateSolbedexServerResponsHtmlText(portalSolbedexResponse));
            }
            else if (portalType == PortalType.PVZP)
            {
                PortalPvzpResponse portalPvzpResponse = new PortalPvzpResponse(response, null);
                this.AppendToHtmlBody(CreatePvzpServerResponsHtmlText(portalPvzpResponse));
            }
            else if (portalType == PortalType.VZP)
            {
                PortalVZPResponse portalVZPResponse = null;
                AlternativePortal.Response alternativePortalResponse = null;
                try 
                { 
                    // VZP responses come in two formats: the primary parser is tried first and
                    // signals a different format with InvalidDataException.
                    portalVZPResponse = new PortalVZPResponse(response); 
                }
                catch (InvalidDataException)
                {
                    try { alternativePortalResponse = new AlternativePortal.Response(response, null); }
                    catch { }
                    // If the alternative parser also fails, its own error is discarded and the
                    // original InvalidDataException is rethrown. Other exceptions from the primary
                    // parser are not caught at all.
                    if (alternativePortalResponse == null) { throw; }
                }

                if (portalVZPResponse != null)
                    this.AppendToHtmlBody(CreateVzpServerResponsHtmlText(portalVZPResponse));
                else if (alternativePortalResponse != null)
                    this.AppendToHtmlBody(alternativePortalResponse.HtmlText);
                else
                    throw new Exception("No response");
            }
            else
            {
                throw new InvalidEnumArgumentException("portalType", (int)portalType, typeof(PortalType));
            }

        }

        private void AppendToHtmlBody(string html)
        {
            // The break goes before every fragment except the first, so n responses get n-1 page
            // breaks and no trailing blank page.
            if (this._htmlStringBuilder.Length > 0)
            {
                this._htmlStringBuilder.AppendLine(@"<p style=""page-break-after:always;""></p>");    
            }
            
            this._htmlStringBuilder.AppendLine(RemoveHtmlEnvelope(html));
        }

        private string RemoveHtmlEnvelope(string html)
        {
            string result = html;
            // Greedy capture runs to the last "</" before "body>" and keeps the body tag's
            // attributes. Example: "<body class=x><p>a</p></body>" captures " class=x><p>a</p></"
            // and becomes "<div class=x><p>a</p></div>".
            Match match = Regex.Match(html, @"<body(?<theBody>(>|\s[^>]*>)[\s\S]*</)body>");
            if (match.Success)
            {
                result = string.Format("<div{0}div>", match.Result("${theBody}"));
            }
            // Without a body element the fragment is returned unchanged.
            return result;
        }

        internal static string CreateVzpServerResponsHtmlText(PortalVZPResponse portalVZPResponse)
        {
            string kdavkaResponseBody = portalVZPResponse.KDavkaHasAnyRespons() ? GetKDavkaHTMLBody(portalVZPResponse) : null;
            string fdavkaResponseBody = portalVZPResponse.FDavkaHasAnyRespons() ? GetFDavkaHTMLBody(portalVZPResponse) : null;
            // The resource template takes the K-batch section as {0} and the F-batch section as
            // {1}. A batch with no response fills its slot with an empty string.
            return string.Format(ECommunication.Properties.Resources.VZPResponseReport, kdavkaResponseBody ?? string.Empty, fdavkaResponseBody ?? string.Empty);
        }

        private static string GetFDavkaHTMLBody(PortalVZPResponse portalVZPResponse)
        {
            // The viewer is used only to render HTML and is disposed once the body text has been
            // taken from it.
            using (OdesliZpravuResponseViewer viewer = new OdesliZpravuResponseViewer())
            {
                viewer.SetServerSendingResult(
                    portalVZPResponse.GetFDavkaSendingResponse(),
                    portalVZPResponse.GetFDavkaSendingError());
                return viewer.GetHTMLBody();
            }
        }

        private static string GetKDavkaHTMLBody(PortalVZPResponse portalVZPResponse)
        {
            using (OdesliZpravuResponseViewer viewer = new OdesliZpravuResponseViewer())
            {
                viewer.SetServerSendingResult(
                    portalVZPResponse.GetKDavkaSendingResponse(),
                    portalVZPResponse.GetKDavkaSendingError());
                return viewer.GetHTMLBody();
            }
        }

        internal static string CreateSolbedexServerResponsHtmlText(PortalSolbedexResponse portalSolbedexResponse)
        {
            // Values are HTML-encoded before they go into the template, in the order receipt id,
            // error code, error text.
            return string.Format(
                ECommunication.Properties.Resources.PrintSolbedex,
                HttpUtility.HtmlEncode(portalSolbedexResponse.ReceiptId),
                HttpUtility.HtmlEncode(portalSolbedexResponse.ErrorCode),
                HttpUtility.HtmlEncode(portalSolbedexResponse.ErrorText));
        }

        internal static string CreatePvzpServerResponsHtmlText(PortalPvzpResponse portalPvzpResponse)
        {
            return string.Format(
                ECommunication.Properties.Resources.PrintPvzp,                
                HttpUtility.HtmlEncode(portalPvzpResponse.ErrorCode),
                HttpUtility.HtmlEncode(portalPvzpResponse.ErrorText));
        }

        public static string GetHtmlForPrint(IBookOfSubmissionsRecord[] records)
        {
            string htmlBody = null;
            // An empty array still yields a complete envelope with an empty body. A null array
            // throws on Length.
            if (records.Length == 0)
            {
                htmlBody = string.Empty;
            }
            else
            {
                ServerResponsePrintHelper serverResponsePrintHelper = new ServerResponsePrintHelper();
                foreach (IBookOfSubmissionsRecord record in records)
                {
                    // Records without a stored response are skipped silently.
                    if (record.ServerResponse != null && record.ServerResponse.Length > 0)
                    {
                        PortalType? portalType = ServerResponsePrintHelper.GetPortalType(record.HICCode);
                        // A code with no configured portal type is skipped. A parse failure in
                        // AddResponse, however, stops the whole print.
                        if (portalType.HasValue)
                        {
                            serverResponsePrintHelper.AddResponse(portalType.Value, record.ServerResponse);
                        }
                    }
                }
                htmlBody = serverResponsePrintHelper._htmlStringBuilder.ToString();
            }

            htmlBody = string.Format(HTML_ENVELOPE, htmlBody);

            return htmlBody;
        }

        /// <summary>
        /// HTML jedne odpovedi serveru (ResponseViewerFrm), v obalce jako GetHtmlForPrint.
        /// </summary>
        internal static string GetHtml(PortalType portalType, byte[] response)
        {
            ServerResponsePrintHelper serverResponsePrintHelper = new ServerResponsePrintHelper();
            // Unlike GetHtmlForPrint, a null or empty response throws here instead of being
            // skipped.
            serverResponsePrintHelper.AddResponse(portalType, response);
            return string.Format(HTML_ENVELOPE, serverResponsePrintHelper._htmlStringBuilder.ToString());
        }

        private static PortalType? GetPortalType(string hicCode)
        {
            // A null result tells GetHtmlForPrint to leave the record out.
            return ApplicationSettings.GetDefaultPortalTypeForHic(hicCode);
        }

        #endregion Methods 
    }
}
