/*
 * Builds printable HTML for book-of-submissions records and loads the mailbox messages tied to a
 * submission. GetHtmlForPrint wraps one body per record in an HTML envelope and puts a page-break
 * paragraph between bodies. Each body fills a fixed table template with HTML-encoded record fields
 * and a comma-separated list of message IDs loaded through the mailbox persistor. It also adds a
 * batch section, rendered by a certificate-registration control or a batch control depending on
 * the request type.
 */
using System;
using System.Text;
using ECommunication.BookOfSubmissions;
using ECommunication.Mailboxes;
using VALVIVEX.Tools;
using ECommunication.Helpers;

namespace ECommunication.UI.BookOfSubmissions
{
    static class BookOfSubmissionsHelper
    {
		/// <summary>
		/// Throws when no mailbox persistor is configured; otherwise returns the persistor result
		/// sorted by MessageID, or null unchanged.
		/// </summary>
		public static IMailboxMessageRecord[] LoadMailboxMessages(string submissionID)
		{
			if (ApplicationSettings.Instance.MailboxMessagePersistor == null)
			{
				throw new InvalidOperationException("MailboxMessagePersistor is not specified");
			}

			// nacte messages
			var messages = ApplicationSettings.Instance.MailboxMessagePersistor.LoadMessages(
				MailboxMessageFilterObj.GetFilterOnSubmissionID(submissionID), null);

            if (messages != null)
            {
				// seradit podle messageID
                Array.Sort(messages, (X, Y) =>
                {
                    // Culture-sensitive and case-sensitive, since ignoreCase is false.
                    return String.Compare(X.MessageID, Y.MessageID, false);
                });       
            }

			return messages;
		}

		/// <summary>
		/// Encodes each message ID and joins them with ", ", e.g. IDs A1 and B2 give "A1, B2"; null
		/// or an empty array gives an empty string.
		/// </summary>
		private static string GetMailboxMessagesHTML(IMailboxMessageRecord[] messages)
		{
            StringBuilder sb = new StringBuilder();
            if (messages != null)
            {
                foreach (IMailboxMessageRecord item in messages)
                {
                    if (sb.Length > 0)
                        sb.Append(", ");
                    sb.Append(HttpUtility.HtmlEncode(item.MessageID));
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Placeholder {0} receives the already-joined record bodies.
        /// </summary>
        private static string HTML_ENVELOPE =
@"
<!DOCTYPE HTML PUBLIC 
<html>
	<head>
		<title></title>
	</head>
	<body>
		{0}
	</body>
</html>";

        /// <summary>
        /// Placeholders follow the argument order in GetHtmlBodyForPrint, not the row order of the
        /// table; {12} and {13} receive ready-made markup.
        /// </summary>
        private static string HTML_BODY_CONTENT = @"
<h2>Podrobný popis podání:</h2>
	<table style=""width:100%;"">
		<tr>
			<td>Datum vytvoření:</td>
			<td>{0}</td>
            <td>Typ podání:</td>
            <td>{10}</td>
		</tr>
		<tr>
			<td>Zdr. pojišťona:</td>
			<td>{1}</td>
            <td>Číslo podání:</td>
            <td>{6}</td>
		</tr>
		<tr>
			<td>Autor:</td>
			<td>{2}</td>
            <td>Datum podání:</td>
			<td>{4}</td>
		</tr>
		<tr>
			<td>IČZ:</td>
			<td>{3}</td>
			<td>Číslo faktury:</td>
            <td>{7}</td>
		</tr>
		<tr>
			<td>IČO:</td>
            <td>{14}</td>
			<td>Datum splatnosti:</td>
            <td>{8}</td>
		</tr>
		<tr>
			<td>Stav podání:</td>
			<td>{5}</td>
			<td>Celková částka:</td>
            <td>{9}</td>
		</tr>
		<tr>
			<td>Zprávy:</td>
			<td>{12}</td>
		</tr>
        <tr>
            <td>Poznámka:</td>
            <td>{11}</td>
        </tr>
	</table>
		
{13}
";

        /// <summary>
        /// When the record has no Request, dateOfMaturity, davka and hcpOrgNum stay null, and
        /// String.Format renders a null argument as an empty string.
        /// </summary>
        private static string GetHtmlBodyForPrint(IBookOfSubmissionsRecord record)
		{
			string state = LocalizationHelper.FormatSubmissionState(record.State);
			string type = LocalizationHelper.FormatSubmissionType(record.RequestType);
			string created = UIHelper.FormatDate(record.Created);
			string sentDate1 = UIHelper.FormatDate(record.SentDate);
			string sum = UIHelper.FormatSum(record.TotalSum);
			string dateOfMaturity = null;
			string davka = null;
			string hcpOrgNum = null;

			if (!String.IsNullOrEmpty(record.Request))
			{
				var submissionRequest = SubmissionRequest.CreateSubmissionRequestFromXML(record.Request, record.KDavkaContent);
				hcpOrgNum = submissionRequest.HcpOrgNum;

				if (submissionRequest.DateOfMaturity.HasValue)
				{
					dateOfMaturity = UIHelper.FormatDate(submissionRequest.DateOfMaturity.Value);
				}

                // Both certificate-registration types are rendered by the certificate control;
                // every other type goes to the batch control.
                if (record.RequestType == SubmissionTypeEnum.B2BCertificateRegistration ||
                    record.RequestType == SubmissionTypeEnum.PZPCertificateRegistration)
                {
                    // The control exists only to render HTML and is disposed as soon as the markup
                    // is taken.
                    using (var ctr = new CertRegistrationRequestCtr())
                    {
                        ctr.AuthCertificate = (submissionRequest == null)
                            ? null
                            : submissionRequest.NewAuthenticationCertificate;

                        ctr.SignCertificate = (submissionRequest == null)
                            ? null
                            : submissionRequest.NewSigningCertificate;

                        davka = ctr.GetHtmlBodyForPrint();
                    }
                }
                else
                {
					// attachment suprressed
					decimal? finKapitace = submissionRequest?.FinKapitace;
			        string attachmentSendingSuppressedMessage =
				        BookOfSubmissionsRecordObj.GetAttachmentSendingSuppressedMessage(submissionRequest);


					using (var ctr = new DavkaCtr())
                    {
                        // Batch names are the prefix plus the HIC code, e.g. code 111 gives
                        // "KDAVKA.111" and "FDAVKA.111".
                        ctr.SetKDavkaAndFDavkaAndAttachments(record.KDavkaContent, "KDAVKA." + record.HICCode, record.FDavkaContent, "FDAVKA." + record.HICCode, finKapitace, attachmentSendingSuppressedMessage, record.Attachments);
                        davka = ctr.GetHtmlBodyForPrint();
                    }
                }
            }

			// One persistor query per record, so printing N records runs N message loads.
			string msg = GetMailboxMessagesHTML(LoadMailboxMessages(record.SubmissionID));

			// Argument positions must match the template indexes; msg and davka are inserted
			// unencoded because they already contain markup.
			return String.Format(HTML_BODY_CONTENT, new object[]{
				HttpUtility.HtmlEncode(created),
				HttpUtility.HtmlEncode(record.HICCode),
				HttpUtility.HtmlEncode(record.HCPPersonName),
				HttpUtility.HtmlEncode(record.HCPCode),
				HttpUtility.HtmlEncode(sentDate1),
				HttpUtility.HtmlEncode(state),
				HttpUtility.HtmlEncode(record.SubmissionID),
				HttpUtility.HtmlEncode(record.InvoiceNumber),
                HttpUtility.HtmlEncode(dateOfMaturity),
				HttpUtility.HtmlEncode(sum),
				HttpUtility.HtmlEncode(type),
				HttpUtility.HtmlEncode(record.UserDescription),
                msg,
                davka,
				HttpUtility.HtmlEncode(hcpOrgNum)
            });
		}

		/// <summary>
		/// Zero records give an empty body, one gives its body alone, and more are joined; the
		/// envelope is applied in all three cases.
		/// </summary>
		public static string GetHtmlForPrint(IBookOfSubmissionsRecord[] records)
		{
			string text = null;
			if (records.Length == 0)
			{
				text = String.Empty;
			}
			else if (records.Length == 1)
			{
				text = GetHtmlBodyForPrint(records[0]);
			}
			else
			{
				var sb = new StringBuilder();
                

				foreach (IBookOfSubmissionsRecord record in records)
				{
					// The break goes before every record except the first, so three records
					// produce two page breaks.
					if (sb.Length > 0)
					{
						sb.AppendLine("<p style=\"page-break-after:always;\"></p>");
					}
					sb.AppendLine(GetHtmlBodyForPrint(record));
				}

				text = sb.ToString();
			}

			text = String.Format(HTML_ENVELOPE, text);

			return text;
		}
    }
}
