/*
 * Downloads pending mailbox messages from the portal and stores them through Persistor. A signed
 * "ziskej avizo" request fetches the list of notices. For each notice, the code signs and sends a
 * request for the message, saves it, then signs and sends a receipt confirmation and saves the
 * record again as no longer new. Signing is delegated to SigningRequest handlers, and HTTPS trust
 * failures to HttpsCertificateTrustFailure handlers. Failures are collected in _errorList rather
 * than thrown, and the loop stops after a set number of them. Every request goes through one
 * CommunicationSession and waits at least 2.6 s after the previous request finished.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using VALVIVEX.Tools.Exceptions;
using VALVIVEX.Tools.UI.Common;
using Arkus.Collections;
using ECommunication.Helpers;
using ECommunication.Mailboxes;
using ECommunication.VZP.B2BWSS2.Soap;
using ECommunication.VZP.B2BWSS2.XSD;
using ECommunication.VZP.Soap;
using ECommunication.VZP.XSD.b2bwssadapter;

namespace ECommunication.VZP.Mailboxes
{
	internal class MessageDownloader : IMessageDownloader, IProgressProvider
	{
		/// <summary>
		/// 2 seconds and 600 ms, measured from the end of the previous request to the start of the
		/// next.
		/// </summary>
		static readonly TimeSpan REQUIRED_INTERVAL = new TimeSpan(0, 0, 0, 2, 600);
		/// <summary>
		/// Checked before each message: once 10 per-message errors have occurred, one summary error
		/// is added and the remaining notices are not fetched in this run.
		/// </summary>
		const int STOP_AFTER_ERRORS = 10;

		/// <summary>
		/// Shared by every request of this instance; it holds the trusted HTTPS digest and the
		/// server certificate seen last.
		/// </summary>
		protected readonly CommunicationSession _session = new CommunicationSession();
		protected readonly List<ErrorDescriptor> _errorList = new List<ErrorDescriptor>();
		/// <summary>
		/// Starts as DateTime.MinValue, so the first request never waits.
		/// </summary>
		private DateTime _lastRequestTime;
		private ICollection<ErrorDescriptor> _errorCollection;

		#region IMessageDownloader Members

		public IMailboxMessagePersistor Persistor { get; set; }
		public X509Certificate2 SigningCertificate { get; set; }
		public X509Certificate2 AuthenticationCertificate { get; set; }
		public SecurityProtocolType SecurityProtocol { get; set; }
		public string UserID { get; set; }
		public string PortalURL { get; set; }
		public string HicCode { get; set; }

		public string TrustedHttpsCertificateDigest
		{
			get { return _session.TrustedHttpsCertificateDigest; }
			set { _session.TrustedHttpsCertificateDigest = value; }
		}

		public string UserCreator { get; set; }
		/// <summary>
		/// Counts messages saved locally. It is incremented before confirmation, so it includes
		/// messages whose confirmation later failed.
		/// </summary>
		public int DownloadedMessagesCount { get; protected set; }

		public ICollection<ErrorDescriptor> Errors
		{
			get
			{
				if (_errorCollection == null)
				{
					// Wraps the live list, so callers see later Clear and Add calls but cannot
					// modify the list themselves.
					_errorCollection = new ReadOnlyCollection<ErrorDescriptor>(_errorList);
				}
				return _errorCollection;
			}
		}

		public void DownloadMessages()
		{
			DownloadMessagesCore();
		}

		protected virtual void DownloadMessagesCore()
		{
			// Missing configuration is thrown as InvalidOperationException rather than collected
			// in Errors.
			if (Persistor == null)
			{
				throw new InvalidOperationException("Persistor was not specified");
			}
			if (SigningCertificate == null)
			{
				throw new InvalidOperationException("SigningCertificate was not specified");
			}
			if (AuthenticationCertificate == null)
			{
				throw new InvalidOperationException("AuthenticationCertificate was not specified");
			}
			if (String.IsNullOrEmpty(UserID))
			{
				throw new InvalidOperationException("UserID was not specified");
			}
			if (String.IsNullOrEmpty(PortalURL))
			{
				throw new InvalidOperationException("PortalURL was not specified");
			}
			if (String.IsNullOrEmpty(HicCode))
			{
				throw new InvalidOperationException("HicCode was not specified");
			}
			if (!PortalURL.StartsWith("https://", StringComparison.OrdinalIgnoreCase)
				&& !PortalURL.StartsWith("http://", StringComparison.OrdinalIgnoreCase))
			{
				throw new InvalidOperationException("PortalURL must start either with https:// or http://");
			}
			// Errors and the count describe only the latest run.
			_errorList.Clear();
			DownloadedMessagesCount = 0;
			// URLs are built by plain concatenation, so PortalURL must already end with the
			// separator that the operation name should follow.
			String portalAvisoUrl = PortalURL + @"WSSZiskejAvizo";
			String portalZpravaUrl = PortalURL + @"WSSZiskejZpravu";
			String portalZpravaPotvrzeniUrl = PortalURL + @"WSSPotvrzeniPrijetiZpravy";
			// 1. Create and sign "ziskej avizo" request
			OnProgressMessage(new ProgressMessageEventArgs(Properties.Resources.SIGNING_MESSAGE_LIST_REQUEST_));
			ziskejAvizoSoapRequest zaRequest = new ziskejAvizoSoapRequest(portalAvisoUrl);
			UserException userError;
			SignRequestChecked(zaRequest, out userError);
			if (userError != null)
			{
				AddError(Properties.Resources.ERROR_SIGNING_MESSAGE_LIST_REQUEST, userError);
				// A failure on the list request ends the run early. The last download time is not
				// saved and no final 100% progress is reported.
				return;
			}
			userError = null;
			// 2. Create and send "ziskej avizo" request
			OnProgressMessage(new ProgressMessageEventArgs(Properties.Resources.DOWNLOADING_MESSAGE_LIST_));
			ziskejAvizoSoapResponse zaResponse = SendRequestAndGetResponseChecked<ziskejAvizoSoapResponse>(zaRequest, out userError);
			if (userError != null)
			{
				AddError(Properties.Resources.ERROR_DOWNLOADING_MESSAGE_LIST_REQUEST, userError);
				return;
			}
			if (!zaResponse.Success)
			{
				AddError(Properties.Resources.ERROR_PARSING_MESSAGE_LIST_RESPONSE, zaResponse.ErrorMessage);
				return;
			}
			else
			{
				OnProgressMessage(new ProgressMessageEventArgs(Properties.Resources.DOWNLOADING_MESSAGES_, 0));
			}
			int allCount = 0;
			// A null message array counts as zero notices. With no errors, the last download time
			// is still saved below.
			if (zaResponse.Result.message != null)
			{
				allCount = zaResponse.Result.message.Length;
			}
			// 2.1. Process all uploaded messages
			int errorCount = 0;
			for (int i = 0; i < allCount; i++)
			{
				if (errorCount >= STOP_AFTER_ERRORS)
				{
					AddError(String.Format(Properties.Resources.DOWNLOAD_STOPPED_AFTER_0_ERRORS, errorCount));
					break;
				}
				// 3. Reports
				String progressMessage = String.Format(Properties.Resources.DOWNLOADING_MESSAGE_0_OF_1_, i + 1, allCount);
				progressMessage += "\r\n" + String.Format(Properties.Resources.COUNT_OF_ERRORS_0, errorCount);
				// Integer percentage: notice index 2 of 3 gives 200 / 3 = 66. allCount is at least
				// 1 inside the loop, so there is no division by zero.
				OnProgressMessage(new ProgressMessageEventArgs(progressMessage, ((i * 100) / allCount)));
				avisoMessageType message = zaResponse.Result.message[i];
				userError = null;
				// 3. Create and sign "ziskej zpravu" request
				ziskejZpravuSoapRequest zsRequest = new ziskejZpravuSoapRequest(portalZpravaUrl, message.messageId);
				SignRequestChecked(zsRequest, out userError);
				if (userError != null)
				{
					AddError(String.Format(Properties.Resources.ERROR_SIGNING_REQUEST_FOR_MESSAGE_0, message.messageId), userError);
					errorCount++;
					continue;
				}
				userError = null;
				// 4. Create and send "ziskej zpravu" request
				ziskejZpravuSoapResponse zsResponse = SendRequestAndGetResponseChecked<ziskejZpravuSoapResponse>(zsRequest, out userError);
				if (userError != null)
				{
					AddError(String.Format(Properties.Resources.ERROR_DOWNLOADING_MESSAGE_0, message.messageId), userError);
					errorCount++;
					continue;
				}
				else if (zsResponse.Result == null)
				{
					AddError(
						String.Format(Properties.Resources.ERROR_PARSING_MESSAGE_0, message.messageId),
						zsResponse.ErrorMessage
						);
					errorCount++;
					continue;
				}
				else
				{
					// 5. Save message
					IMailboxMessageRecord msgRecord = SaveMessage(zsResponse);
					// 6. Create and sign "potvrzeni prijeti zpravy" request
					DownloadedMessagesCount++;
					userError = null;
					potvrzeniPrijetiZpravySoapRequest pzpRequest =
						new potvrzeniPrijetiZpravySoapRequest(portalZpravaPotvrzeniUrl, message.messageId);
					// If confirmation fails from here on, the record stays saved with IsNew = true
					// as SaveMessage left it.
					SignRequestChecked(pzpRequest, out userError);
					if (userError != null)
					{
						AddError(String.Format(Properties.Resources.ERROR_SIGNING_CONFIRMATION_OF_MESSAGE_0, message.messageId), userError);
						errorCount++;
						continue;
					}
					userError = null;
					// 7. Create and send "potvrzeni prijeti zpravy" request
					potvrzeniPrijetiZpravySoapResponse pzpResponse =
						SendRequestAndGetResponseChecked<potvrzeniPrijetiZpravySoapResponse>(pzpRequest, out userError);
					if (userError != null)
					{
						AddError(String.Format(Properties.Resources.ERROR_CONFIRMING_MESSAGE_0, message.messageId), userError);
						errorCount++;
						continue;
					}
					if (!pzpResponse.Success)
					{
						AddError(
							String.Format(Properties.Resources.ERROR_CONFIRMING_MESSAGE_0, message.messageId),
							pzpResponse.ErrorMessage
							);
						errorCount++;
						continue;
					}
					// Only after a successful confirmation is the record marked as not new and
					// saved a second time.
					msgRecord.IsNew = false;
					Persistor.SaveMessages(new IMailboxMessageRecord[] { msgRecord });
				}
			}
			// 7.1. Store LastMessagesDownloadTime
			if (DownloadedMessagesCount > 0 || errorCount == 0)
			{
				Persistor.SaveLastMessagesDownloadTime(DateTime.Now);
			}
			OnProgressMessage(new ProgressMessageEventArgs(100));
		}

		/// <summary>
		/// Joins the non-empty parts, trimmed, with " ---&gt; ". For example, ("A ", null, " B")
		/// gives "A ---&gt; B". If every part is empty, an error with empty text is still added.
		/// </summary>
		protected void AddError(params String[] errorMessages)
		{
			StringBuilder errorMessage = new StringBuilder();
			foreach (String message in errorMessages)
			{
				if (!String.IsNullOrEmpty(message))
				{
					if (errorMessage.Length > 0)
					{
						errorMessage.Append(" ---> ");
					}
					errorMessage.Append(message.Trim());
				}
			}
			_errorList.Add(new ErrorDescriptor(errorMessage.ToString()));
		}

		protected void AddError(String errorMessage, UserException exception)
		{
			_errorList.Add(new ErrorDescriptor(errorMessage, exception));
		}

		#endregion

		#region IProgressProvider Members

		public event ProgressMessageEventHandler ProgressMessage;

		/// <summary>
		/// Handlers run synchronously on the downloading thread.
		/// </summary>
		protected virtual void OnProgressMessage(ProgressMessageEventArgs e)
		{
			if (ProgressMessage != null)
			{
				ProgressMessage(this, e);
			}
		}

		#endregion

		#region Events

		public event SigningRequestEventHandler SigningRequest;

		/// <summary>
		/// With no subscriber nothing is invoked, and SignRequestChecked reports no error.
		/// </summary>
		protected virtual void OnSigningRequest(SigningRequestEventArgs e)
		{
			if (SigningRequest != null) SigningRequest(this, e);
		}

		public event HttpsCertificateTrustFailureEventHandler HttpsCertificateTrustFailure;

		protected virtual void OnHttpsCertificateTrustFailure(HttpsCertificateTrustFailureEventArgs e)
		{
			if (HttpsCertificateTrustFailure != null) HttpsCertificateTrustFailure(this, e);
		}

		#endregion

		#region Soap request testing

		// UserException is thrown when something wrong happens during signing, e.g. connection to
		// the portal could not be established; exceptions different from UserException indicate
		// program bug and must not be ignored!
		void SignRequestChecked(SoapOutgoingMessage msg, out UserException userError)
		{
			userError = null;
			SigningRequestEventArgs args = new SigningRequestEventArgs(msg, SigningCertificate);
			try
			{
				OnSigningRequest(args);
			}
			catch (UserException ex)
			{
				userError = ex;
				return;
			}
		}

		// UserException is thrown when something wrong happens during soap communication, e.g. 
		// connection to the portal could not be established; exceptions different from UserException
		// indicate program bug and must not be ignored!
		T SendRequestAndGetResponseChecked<T>(SoapOutgoingMessage request, out UserException userError)
			where T : SoapIncomingMessage, new()
		{
			userError = null;
			try
			{
				return SendRequestAndGetResponse<T>(request);
			}
			catch (UserException ex)
			{
				userError = ex;
				return null;
			}
		}

		/// <summary>
		/// On a TrustFailure, handlers may set IgnoreError. The session then trusts the hash of the
		/// certificate just seen and the request is resent once. A second failure, or any other
		/// UserWebException, is rethrown with its original stack.
		/// </summary>
		T SendRequestAndGetResponse<T>(SoapOutgoingMessage request)
			where T : SoapIncomingMessage, new()
		{
			try
			{
				return SendRequestAndGetResponseCore<T>(request);
			}
			catch (UserWebException ex)
			{
				if (ex.Status == WebExceptionStatus.TrustFailure)
				{
					// let's see whether somebody wants to ignore this error and thus get 
					// information about the server certificate
					HttpsCertificateTrustFailureEventArgs args = new HttpsCertificateTrustFailureEventArgs(ex,
						_session.LastServerCertificate, request.Url);
					OnHttpsCertificateTrustFailure(args);
					if (args.IgnoreError)
					{
						// continuing the communication means accepting the certificate of the untrusted
						// web page; this is currently the only working solution retrieving the certificate
						// and thus allowing us to presented it to the user for ignoring
						_session.TrustedHttpsCertificateDigest = _session.LastServerCertificate.GetCertHashString();
						return SendRequestAndGetResponseCore<T>(request);
					}
					else
					{
						throw;
					}
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Example: if the previous request finished 1.0 s ago, the code sleeps 2.6 − 1.0 = 1.6 s
		/// before sending.
		/// </summary>
		T SendRequestAndGetResponseCore<T>(SoapOutgoingMessage request)
			where T : SoapIncomingMessage, new()
		{
			TimeSpan intervalSincePreviousRequest = DateTime.Now - _lastRequestTime;
			// consider waiting before calling the web service
			if (intervalSincePreviousRequest < REQUIRED_INTERVAL)
			{
				Thread.Sleep(REQUIRED_INTERVAL - intervalSincePreviousRequest);
			}
			try
			{
				return _session.SendRequestAndGetResponse<T>(request, AuthenticationCertificate, SecurityProtocol);
			}
			finally
			{
				// Set in finally, so a failed request also delays the next one.
				_lastRequestTime = DateTime.Now;
			}
		}

		#endregion

		#region Save messages

		/// <summary>
		/// Looks up a record with the same HIC code, mailbox ID and message ID, including deleted
		/// ones. It reuses a single match, creates a record when there is none, and throws when
		/// there are several. A re-downloaded message must have an identical payload. The record is
		/// then undeleted, marked new and unread, filled from the response and saved. Because an
		/// existing record is reused, SubmissionID, HasAttachments and Delivered keep their earlier
		/// values unless set again below.
		/// </summary>
		IMailboxMessageRecord SaveMessage(ziskejZpravuSoapResponse zsResponse)
		{
			IMailboxRecord mailbox = GetOrCreateMailbox();
			b2bMessageType b2bMessage = zsResponse.Result;
			// check whether the message already exists
			IMailboxMessageFilter f = new MailboxMessageFilterObj()
			{
				IncludeDeleted = true,
				MailboxFilters = new IMailboxFilter[]
					{
						new MailboxFilterObj()
						{
							HICCode = this.HicCode,
							MailboxID = mailbox.MailboxID
						}
					},
				MessageID = b2bMessage.messageId
			};
			// The filter applies HicCode and the mailbox ID on top of the message ID, so the same
			// message ID under another mailbox is a separate record.
			IMailboxMessageRecord[] rs = Persistor.LoadMessages(f);
			IMailboxMessageRecord msgRecord;
			if (rs.Length == 1)
			{
				msgRecord = rs[0];
			}
			else if (rs.Length == 0)
			{
				msgRecord = Persistor.CreateMailboxMessageRecord();
			}
			else
			{
				throw new InvalidOperationException("There are multiple records with the same ID");
			}
			// repeated message must be really the same
			if (msgRecord.RawBytes != null && msgRecord.RawBytes.Length > 0)
			{
				IPortalVzpMessageSoapResponse response = SerializationHelper.DeserializeMessageSoapResponse(msgRecord.RawBytes);
				// Compares the new payload with the payload recovered from the stored raw SOAP
				// bytes.
				if (!ArrayComparer.ByteArraysAreEqual(b2bMessage.payload, response.RawPayload))
				{
					throw new InvalidOperationException(String.Format(
						"There already exists a message with ID={0} and different payload!", b2bMessage.messageId));
				}
			}
			// update other properties
			msgRecord.Creator = this.UserCreator;
			if (b2bMessage.created != null)
			{
				msgRecord.Delivered = b2bMessage.created.Value;
			}
			msgRecord.HICCode = this.HicCode;
			msgRecord.IsDeleted = false;
			msgRecord.IsNew = true;
			msgRecord.IsRead = false;
			msgRecord.MailboxID = mailbox.MailboxID;
			msgRecord.MessageID = b2bMessage.messageId;
			msgRecord.Notice = null;
			// DocStatus - not supported by B2B
			byte[] rawData = new byte[zsResponse.RawDataLength];
			zsResponse.CopyRawDataToBuffer(rawData, 0);
			msgRecord.RawBytes = rawData;
			// Sender - not supported by B2B
			// Subject - not supported by B2B
			msgRecord.Text = b2bMessage.subject;
			// SubmissionID
			// HasAttachments
			switch (zsResponse.ServiceName)
			{
				case AsyncServiceName.PrevzetiSouboruDavekZPB2B:
					ECommunication.VZP.XSD.PrevzetiSouboruDavekZdravPeceB2B.prevzetiSouboruDavekZdravPeceB2BOdpoved prevzeti =
						(ECommunication.VZP.XSD.PrevzetiSouboruDavekZdravPeceB2B.prevzetiSouboruDavekZdravPeceB2BOdpoved)zsResponse.DeserializedPayload;
					if (prevzeti != null)
					{
						msgRecord.SubmissionID = PortalVZPRequestCreator.UnDecorateMessageId(prevzeti.korelaceZpravy);
						msgRecord.HasAttachments = prevzeti.dokument != null;
					}
					break;
				case AsyncServiceName.FakturaZaDavkyB2B:
					ECommunication.VZP.XSD.FakturaZaDavkyB2B.FakturaZaDavkyB2BOdpovedTyp faktura =
						(ECommunication.VZP.XSD.FakturaZaDavkyB2B.FakturaZaDavkyB2BOdpovedTyp)zsResponse.DeserializedPayload;
					if (faktura != null)
					{
						msgRecord.SubmissionID = PortalVZPRequestCreator.UnDecorateMessageId(faktura.korelaceZpravy);
						msgRecord.HasAttachments = faktura.dokument != null;
					}
					break;
				case AsyncServiceName.FakturaZaObdobiB2B:
					ECommunication.VZP.XSD.FakturaZaObdobiB2B.FakturaZaObdobiB2BOdpovedTyp fakturaZaObdobi =
						(ECommunication.VZP.XSD.FakturaZaObdobiB2B.FakturaZaObdobiB2BOdpovedTyp)zsResponse.DeserializedPayload;
					if (fakturaZaObdobi != null)
					{
						msgRecord.SubmissionID = PortalVZPRequestCreator.UnDecorateMessageId(fakturaZaObdobi.korelaceZpravy);
						msgRecord.HasAttachments = fakturaZaObdobi.dokument != null;
					}
					break;
				case AsyncServiceName.PredaniZpravyTlacB2B:
					ECommunication.VZP.XSD.PredaniZpravyTlacB2B.PredaniZpravyTlacB2BOdpoved tlacOdpoved =
						(ECommunication.VZP.XSD.PredaniZpravyTlacB2B.PredaniZpravyTlacB2BOdpoved)zsResponse.DeserializedPayload;
					if (tlacOdpoved != null)
					{
						msgRecord.HasAttachments = tlacOdpoved.dokument != null;
					}
					break;
				case AsyncServiceName.PredaniZpravyINFB2B:
					ECommunication.VZP.XSD.PredaniZpravyINFB2B.PredaniZpravyINFB2BOdpoved predaniZpravyInf =
						(ECommunication.VZP.XSD.PredaniZpravyINFB2B.PredaniZpravyINFB2BOdpoved)zsResponse.DeserializedPayload;
					if (predaniZpravyInf != null)
					{
						msgRecord.HasAttachments = predaniZpravyInf.dokument != null;
					}
					break;
				case AsyncServiceName.ValidacniProtokolDavekZdravPeceB2B:
					ECommunication.VZP.XSD.ValidacniProtokolDavekZdravPeceB2B.ValidacniProtokolDavekZdravPeceB2BOdpovedTyp validacni =
						(ECommunication.VZP.XSD.ValidacniProtokolDavekZdravPeceB2B.ValidacniProtokolDavekZdravPeceB2BOdpovedTyp)zsResponse.DeserializedPayload;
					if (validacni != null)
					{
						msgRecord.SubmissionID = PortalVZPRequestCreator.UnDecorateMessageId(validacni.korelaceZpravy);
						// An attachment is assumed only when both the processing element and its
						// data content are present.
						msgRecord.HasAttachments = validacni.zpracovaniSouboru != null && validacni.zpracovaniSouboru.datovyObsahOdpoved != null;
					}
					break;
				case AsyncServiceName.ProtokolDavekUzaverekZdravPeceB2B:
					ECommunication.VZP.XSD.ProtokolDavekUzaverekZdravPeceB2B.ProtokolDavekUzaverekZdravPeceB2BOdpovedTyp protokolDavek =
						(ECommunication.VZP.XSD.ProtokolDavekUzaverekZdravPeceB2B.ProtokolDavekUzaverekZdravPeceB2BOdpovedTyp)zsResponse.DeserializedPayload;
					if (protokolDavek != null)
					{
						msgRecord.SubmissionID = PortalVZPRequestCreator.UnDecorateMessageId(protokolDavek.korelaceZpravy);
						msgRecord.HasAttachments = protokolDavek.zpracovaniSouboru != null;
					}
					break;
				case AsyncServiceName.PredaniZpravyCSCB2B:
					ECommunication.VZP.XSD.PredaniZpravyCSCB2B.PredaniZpravyCSCB2B predaniZpravyCsc =
						(ECommunication.VZP.XSD.PredaniZpravyCSCB2B.PredaniZpravyCSCB2B)zsResponse.DeserializedPayload;
					if (predaniZpravyCsc != null)
					{
						// An attachment is assumed only when the first code-list entry exists.
						msgRecord.HasAttachments = predaniZpravyCsc.ciselnik != null && predaniZpravyCsc.ciselnik.Length > 0 && predaniZpravyCsc.ciselnik[0] != null;
					}
					break;
			}

			if (String.IsNullOrWhiteSpace(msgRecord.SubmissionID))
			{
				// Falls back to the request ID when no correlation ID was set, including an empty
				// or whitespace one.
				msgRecord.SubmissionID = b2bMessage.requestId;
			}

			// This first save keeps IsNew = true. DownloadMessagesCore saves again after
			// confirmation.
			Persistor.SaveMessages(new IMailboxMessageRecord[] { msgRecord });
			return msgRecord;
		}

		/// <summary>
		/// Looks up the mailbox by HIC code and the mailbox ID from resources, including empty
		/// mailboxes. If several match, the first is used. If none match, a new one is created,
		/// saved immediately and returned. This runs once per downloaded message.
		/// </summary>
		protected IMailboxRecord GetOrCreateMailbox()
		{
			IMailboxFilter f = new MailboxFilterObj()
			{
				HICCode = this.HicCode,
				IncludeEmptyMailboxes = true,
				MailboxID = Properties.Resources.VZP_MAILBOX_ID
			};
			IMailboxRecord[] rs = Persistor.LoadMailboxes(f);
			if (rs.Length >= 1)
			{
				return rs[0];
			}
			else
			{
				IMailboxRecord mailbox = Persistor.CreateMailboxRecord();
				mailbox.HICCode = this.HicCode;
				mailbox.MailboxID = Properties.Resources.VZP_MAILBOX_ID;
				mailbox.Name = Properties.Resources.VZP_MAILBOX_NAME;
				Persistor.SaveMailboxes(new IMailboxRecord[] { mailbox });
				return mailbox;
			}
		}

		#endregion
	}
}
