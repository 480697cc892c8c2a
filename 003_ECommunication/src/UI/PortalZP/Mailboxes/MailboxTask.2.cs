using System.Linq;
using VALVIVEX.Tools;
using VALVIVEX.Tools.Helpers;
using ECommunication.Mailboxes;
using ECommunication.PortalZP;
using ECommunication.PortalZP.Mailboxes;
using ECommunication.PortalZP.Mailboxes.XML;
using ECommunication.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace ECommunication.UI.PortalZP.Mailboxes
{
	/// <summary>
	/// Event data for a single task. Null is rejected, so handlers can rely on Task being set.
	/// </summary>
	internal class MailboxTaskEventArgs : EventArgs
	{
		public MailboxTaskEventArgs(MailboxTask task)
		{
			if (task == null)
			{
				throw new ArgumentNullException("task");
			}
			Task = task;
		}

		public MailboxTask Task { get; private set; }
	}

	/// <summary>
	/// Represents a single Mailboxes task.
	/// </summary>
	internal class MailboxTask : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		private string _hicCode;
		private string _portalUrl;
		private string _responseSignatureCertificateUrl;
		private X509Certificate2 _signingCertificate;

		private PortalZpRequest _portalRequest;

		private bool _rememberCertificate = true;
		private MailboxTaskActionEnum _currentAction;
		private Exception _exception;
		private PortalZpResponse _portalResponse;

		// For each message download request attachment, remember the ID of the mailbox from which the message is intended to be downloaded.
		private Dictionary<int, string> _messageRequestAttachmentIndexToMailboxId = new Dictionary<int, string>();

		/// <summary>
		/// The HIC code, portal URL and response certificate URL must be non-empty; an empty string
		/// throws the same as null. The signing certificate may be null here and set later, but
		/// SignPortalRequest requires it.
		/// </summary>
		public MailboxTask(string hicCode, string portalUrl, string responseSignatureCertificateUrl, X509Certificate2 signingCertificate)
		{
			if (String.IsNullOrEmpty(hicCode))
			{
				throw new ArgumentNullException("hicCode");
			}
			if (String.IsNullOrEmpty(portalUrl))
			{
				throw new ArgumentNullException("portalUrl");
			}
			if (String.IsNullOrEmpty(responseSignatureCertificateUrl))
			{
				throw new ArgumentNullException("responseSignatureCertificateUrl");
			}

			_hicCode = hicCode;
			_portalUrl = portalUrl;
			_responseSignatureCertificateUrl = responseSignatureCertificateUrl;
			_signingCertificate = signingCertificate;

			// One request object is created per task and kept for its lifetime. Clear empties it
			// rather than replacing it, so the PortalRequest reference stays the same.
			_portalRequest = new PortalZpRequest(PortalZpRequestPurpose.SCHRANKA, hicCode);
		}

		/// <summary>
		/// Portal authentication type.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public PortalZPAuthenticationType AuthenticationType { get; set; }

		/// <summary>
		/// Current action.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public MailboxTaskActionEnum CurrentAction
		{
			get { return _currentAction; }
			set
			{
				// Notifies only on a real change, so bound views are not refreshed needlessly.
				if (value != CurrentAction)
				{
					_currentAction = value;
					FirePropertyChanged("CurrentAction");
				}
			}
		}

		/// <summary>
		/// HIC CODE.
		/// </summary>
		public string HicCode { get { return _hicCode; } }

		/// <summary>
		/// HIC (kód &amp; název).
		/// </summary>
		public string HicText
		{
			get
			{
				// Falls back to the bare code when no default name is known. For example, code
				// "111" with name "X" gives "111 - X", and without a name gives "111".
				string defaultHicName = ApplicationSettings.GetDefaultNameForHic(HicCode);
				if (String.IsNullOrEmpty(defaultHicName))
				{
					return HicCode;
				}
				return HicCode + " - " + defaultHicName;
			}
		}

		/// <summary>
		/// Task.
		/// </summary>
		public string TaskString
		{
			get
			{
				// Actions are listed in this fixed order, whatever order the attachments were
				// added in. Each kind appears once even if there are several attachments of that
				// type. With no attachments the result is an empty string.
				StringBuilder taskString = new StringBuilder();
				MailboxRequestAttachmentTypeEnum requestAttachmentTypes = PortalRequest.MailboxRequestAttachmentTypes;
				if ((requestAttachmentTypes & MailboxRequestAttachmentTypeEnum.MessageListRequest) == MailboxRequestAttachmentTypeEnum.MessageListRequest)
				{
					if (taskString.Length > 0)
					{
						taskString.Append(", ");
					}
					taskString.Append(Resources.MAILBOX_ACTION_DOWNLOAD_HEADERS);
				}
				if ((requestAttachmentTypes & MailboxRequestAttachmentTypeEnum.MessageDownloadRequest) == MailboxRequestAttachmentTypeEnum.MessageDownloadRequest)
				{
					if (taskString.Length > 0)
					{
						taskString.Append(", ");
					}
					taskString.Append(Resources.MAILBOX_ACTION_DOWNLOAD_MESSAGES);
				}
				if ((requestAttachmentTypes & MailboxRequestAttachmentTypeEnum.MessageMarkAsReadRequest) == MailboxRequestAttachmentTypeEnum.MessageMarkAsReadRequest)
				{
					if (taskString.Length > 0)
					{
						taskString.Append(", ");
					}
					taskString.Append(Resources.MAILBOX_ACTION_MARK_AS_READ);
				}
				if ((requestAttachmentTypes & MailboxRequestAttachmentTypeEnum.MessageDeleteRequest) == MailboxRequestAttachmentTypeEnum.MessageDeleteRequest)
				{
					if (taskString.Length > 0)
					{
						taskString.Append(", ");
					}
					taskString.Append(Resources.MAILBOX_ACTION_DELETE_MESSAGES);
				}
				if ((requestAttachmentTypes & MailboxRequestAttachmentTypeEnum.MailboxListRequest) == MailboxRequestAttachmentTypeEnum.MailboxListRequest)
				{
					if (taskString.Length > 0)
					{
						taskString.Append(", ");
					}
					taskString.Append(Resources.MAILBOX_ACTION_DOWNLOAD_MAILBOX_LIST);
				}
				return taskString.ToString();
			}
		}

		/// <summary>
		/// Portal URL.
		/// </summary>
		public string PortalUrl { get { return _portalUrl; } }

		/// <summary>
		/// URL of the certificate to check the signature of the returned message.
		/// </summary>
		[Browsable(false)]
		public string ResponseSignatureCertificateUrl
		{
			get { return _responseSignatureCertificateUrl; }
		}

		/// <summary>
		/// Signing certificate as a string.
		/// </summary>
		public string SigningCertificateString
		{
			get
			{
				// Null when there is no certificate, so a bound view shows nothing.
				if (SigningCertificate == null)
					return null;
				return String.Format(Resources.CERTIFICATE_INFO_FORMAT, SigningCertificate.Issuer, SigningCertificate.SerialNumber);
			}
		}

		/// <summary>
		/// Signing certificate.
		/// </summary>
		public X509Certificate2 SigningCertificate
		{
			get { return _signingCertificate; }
			set
			{
				// Compares references, so assigning a different object for the same certificate
				// still raises the events. SigningCertificateString is raised too, because it is
				// derived from this value.
				if (!Object.ReferenceEquals(value, SigningCertificate))
				{
					_signingCertificate = value;
					FirePropertyChanged("SigningCertificate");
					FirePropertyChanged("SigningCertificateString");
				}
			}
		}

		/// <summary>
		/// Remember the certificate.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool RememberCertificate
		{
			get { return _rememberCertificate; }
			set
			{
				if (_rememberCertificate != value)
				{
					_rememberCertificate = value;
					FirePropertyChanged("RememberCertificate");
				}
			}
		}

		/// <summary>
		/// Indicates whether there was an exception
		/// or whether an error was returned by the portal.
		/// </summary>
		public bool IsInError
		{
			get
			{
				// A client-side exception takes precedence over a portal error, in the same order
				// ErrorString uses.
				if (Exception != null)  // error produced by this client
					return true;
				if (PortalResponse != null && !PortalResponse.Success)  // error produced by the portal
					return true;
				return false;
			}
		}

		/// <summary>
		/// Exception.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Exception Exception
		{
			get { return _exception; }
			set
			{
				// ErrorString and IsInError are derived from Exception, so they are announced as
				// well.
				if (!Object.ReferenceEquals(value, Exception))
				{
					_exception = value;
					FirePropertyChanged("Exception");
					FirePropertyChanged("ErrorString");
					FirePropertyChanged("IsInError");
				}
			}
		}

		/// <summary>
		/// Error presented as a text.
		/// </summary>
		public string ErrorString
		{
			get
			{
				if (Exception != null)
				{
					return TextHelper.FormatExceptionMessage(Exception);
				}
				if (PortalResponse != null && !PortalResponse.Success)
				{
					// Example: error code "E1" with plain text "msg" becomes "E1 - msg", which is
					// then placed into the resource format. The code alone is used when the text
					// is empty.
					string errorString = PortalResponse.ErrorCode;
					if (!String.IsNullOrEmpty(PortalResponse.PlainText))
					{
						errorString += " - " + PortalResponse.PlainText;
					}
					return String.Format(Resources.PORTAL_RETURNED_ERROR_CODE_0_, errorString);
				}
				return null;
			}
		}

		/// <summary>
		/// PortalRequest.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public PortalZpRequest PortalRequest
		{
			get { return _portalRequest; }
		}

		/// <summary>
		/// Portal request attachments.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public RequestAttachmentCollection PortalRequestAttachments
		{
			get { return PortalRequest.Attachments; }
		}

		/// <summary>
		/// Portal request data string.
		/// </summary>
		public string PortalRequestDataString
		{
			get { return PortalRequest.DataString; }
		}

		/// <summary>
		/// Indicates whether the request is signed.
		/// </summary>
		public bool PortalRequestIsSigned
		{
			get { return PortalRequest.IsSigned; }
		}

		/// <summary>
		/// Signs the portal request using the current signing certificate and the specified hash algorithm.
		/// If <paramref name="changeHashAlgToSha1OnError"/> is <c>true</c> and an error is occurred during
		/// the signing process, tries to sign the request again using the SHA-1 hash algorithm.
		/// Upon return, wherein the SHA-1 hash algorithm was used, the variable <paramref name="digestAlgorithm"/>
		/// contains <see cref="DigestAlgorithm.SHA1"/>.. Throws an <see cref="Exception"/> on failure.
		/// </summary>
		/// <param name="digestAlgorithm">
		/// Determines which signature method shall be used for signing the portal request.
		/// Upon return, wherein the SHA-1 hash algorithm was used, the this variable contains
		/// the <see cref="DigestAlgorithm.SHA1"/> value.
		/// </param>
		/// <param name="changeHashAlgToSha1OnError">
		/// If <c>true</c> and an error is occurred during the signing process,
		/// tries to sign the request again using the SHA-1 hash algorithm.
		/// </param>
		/// <param name="dlgOwnerHandle">A handle to the window that acts as the owner of any UI displayed by this method.</param>
		public void SignPortalRequest(ref DigestAlgorithm digestAlgorithm, bool changeHashAlgToSha1OnError, IntPtr dlgOwnerHandle)
		{
			// Fails here with a clear message when no certificate is set. After the call,
			// digestAlgorithm may hold SHA1 if the fallback was used.
			if (SigningCertificate == null)
				throw new InvalidOperationException("No signing certificate");
			PortalRequest.Sign(SigningCertificate, ref digestAlgorithm, changeHashAlgToSha1OnError, dlgOwnerHandle);
		}

		/// <summary>
		/// Removes signature from the portal request.
		/// </summary>
		public void RemoveRequestSignature()
		{
			PortalRequest.RemoveSignature();
		}

		/// <summary>
		/// Set SMS authentication ticket.
		/// </summary>
		public void SetSmsAuthenticationTicket(string login, string smsCode)
		{
			PortalRequest.SetSmsAuthenticationTicket(login, smsCode);
		}

		/// <summary>
		/// Portal response.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public PortalZpResponse PortalResponse
		{
			get { return _portalResponse; }
			set
			{
				// ErrorString and IsInError depend on the response, so they are announced along
				// with it.
				if (!Object.ReferenceEquals(PortalResponse, value))
				{
					_portalResponse = value;
					FirePropertyChanged("PortalResponse");
					FirePropertyChanged("ErrorString");
					FirePropertyChanged("IsInError");
				}
			}
		}

		private MailboxRequestAttachmentTypeEnum GetMailboxRequestAttachmentType(int attachmentIndex)
		{
			return PortalRequest.GetMailboxRequestAttachmentType(attachmentIndex);
		}

		/// <summary>
		/// Resets both request and response.
		/// </summary>
		public void Clear()
		{
			// The signature is removed only when one exists, and the attachments are then emptied,
			// so the request returns to an unsigned, empty state.
			if (PortalRequest.IsSigned)
			{
				PortalRequest.RemoveSignature();
			}
			PortalRequest.Attachments.Clear();

			Exception = null;
			PortalResponse = null;
			CurrentAction = MailboxTaskActionEnum.NoAction;

			// A null property name tells bindings that every property changed. This covers
			// TaskString and the request-derived properties, which have no notification of their
			// own here.
			FirePropertyChanged(null);
		}

		/// <summary>
		/// Adds the MailboxListRequest attachment to the request.
		/// </summary>
		public void AddMailboxListRequest()
		{
			PortalRequest.AddMailboxListRequestAttachment();
			FirePropertyChanged("TaskString");
		}

		/// <summary>
		/// Adds the MessageListRequest attachment to the request.
		/// </summary>
		public void AddMessageListRequest(string mailboxId, bool newOnly)
		{
			PortalRequest.AddMessageListRequestAttachment(mailboxId, newOnly);
			FirePropertyChanged("TaskString");
		}

		/// <summary>
		/// Adds the MessageDownloadRequest attachment to the request and marks it to be downloaded from the given mailbox.
		/// </summary>
		public void AddMessageDownloadRequest(int messageId, string mailboxId)
		{
			// The mailbox ID is required because GetReturnedMessages looks it up by attachment
			// index.
			if (String.IsNullOrEmpty(mailboxId))
			{
				throw new ArgumentNullException("mailboxId");
			}
			int attachmentIndex = PortalRequest.AddMessageDownloadRequestAttachment(messageId);
			// Keyed by the index returned from the request. The response attachment at the same
			// index carries the downloaded message.
			_messageRequestAttachmentIndexToMailboxId[attachmentIndex] = mailboxId;
			FirePropertyChanged("TaskString");
		}

		/// <summary>
		/// Adds the MessageMarkAsReadRequest attachment to the request.
		/// </summary>
		public void AddMessageMarkAsReadRequest(int messageId)
		{
			PortalRequest.AddMessageMarkAsReadRequestAttachment(messageId);
			FirePropertyChanged("TaskString");
		}

		/// <summary>
		/// Adds the MessageDeleteRequest attachment to the request.
		/// </summary>
		public void AddMessageDeleteRequest(int messageId)
		{
			PortalRequest.AddMessageDeleteRequestAttachment(messageId);
			FirePropertyChanged("TaskString");
		}

		/// <summary>
		/// Returns portal mailboxes returned in the response. Returns <c>null</c> if the response is null or the portal returned an error.
		/// Throws an exception if some attachment of the request or the response is <c>null</c>,
		/// or when equivalently indexed attachments of the request and response differ by type.
		/// </summary>
		public PortalMailbox[] GetReturnedMailboxes()
		{
			// Returns null, not an empty array, when there is no response or it failed. Callers
			// must tell this apart from "no mailboxes".
			if (PortalResponse == null)
			{
				return null;
			}
			if (!PortalResponse.Success)
			{
				return null;
			}

			// Request and response attachments are paired by position, so their counts must match.
			// For example, 3 request attachments against 2 response attachments throws.
			if (PortalRequest.Attachments.Count != PortalResponse.Attachments.Count)
			{
				throw new InvalidOperationException(String.Format("Inconsistent count of attachments. Count of request attachments: {0}, count of response attachments: {1}.",
						PortalRequest.Attachments.Count, PortalResponse.Attachments.Count));
			}
			IList<PortalMailbox> portalMailboxes = new List<PortalMailbox>();
			for (int attachmentIndex = 0; attachmentIndex < PortalRequest.Attachments.Count; attachmentIndex++)
			{
				// Attachments of other types are skipped, so a request that mixes several actions
				// still works.
				if (GetMailboxRequestAttachmentType(attachmentIndex) != MailboxRequestAttachmentTypeEnum.MailboxListRequest)
					continue;
				XmlRespMailboxes returnedMailboxList = PortalResponse.GetMailboxListResponseAttachment(attachmentIndex);
				foreach (XmlRespMailbox returnedMailbox in returnedMailboxList.Items)
				{
					portalMailboxes.Add(new PortalMailbox(HicCode, returnedMailbox));
				}
			}
			return portalMailboxes.ToArray();
		}

		/// <summary>
		/// Returns portal message headers returned in the response. Returns <c>null</c> if the response is null or the portal returned an error.
		/// Throws an exception if some attachment of the request or the response is <c>null</c>,
		/// or when equivalently indexed attachments of the request and response differ by type.
		/// </summary>
		public PortalMessageHeader[] GetReturnedMessageHeaders()
		{
			if (PortalResponse == null)
			{
				return null;
			}
			if (!PortalResponse.Success)
			{
				return null;
			}

			if (PortalRequest.Attachments.Count != PortalResponse.Attachments.Count)
			{
				throw new InvalidOperationException(String.Format("Inconsistent count of attachments. Count of request attachments: {0}, count of response attachments: {1}.",
						PortalRequest.Attachments.Count, PortalResponse.Attachments.Count));
			}
			IList<PortalMessageHeader> portalMessageHeaders = new List<PortalMessageHeader>();
			for (int attachmentIndex = 0; attachmentIndex < PortalRequest.Attachments.Count; attachmentIndex++)
			{
				if (GetMailboxRequestAttachmentType(attachmentIndex) != MailboxRequestAttachmentTypeEnum.MessageListRequest)
					continue;
				XmlRespMessageHeaders returnedMessageHeaders = PortalResponse.GetMessageListResponseAttachment(attachmentIndex);
				foreach (XmlRespMessageHeader returnedMessageHeader in returnedMessageHeaders.Messages)
				{
					// The mailbox ID comes from the response attachment, not from the request.
					portalMessageHeaders.Add(new PortalMessageHeader(HicCode, returnedMessageHeaders.MailboxId, returnedMessageHeader));
				}
			}
			return portalMessageHeaders.ToArray();
		}

		/// <summary>
		/// Returns portal messages returned in the response. Returns <c>null</c> if the response is null or the portal returned an error.
		/// Throws an exception if some attachment of the request or the response is <c>null</c>,
		/// or when equivalently indexed attachments of the request and response differ by type.
		/// </summary>
		public PortalMessage[] GetReturnedMessages()
		{
			if (PortalResponse == null)
			{
				return null;
			}
			if (!PortalResponse.Success)
			{
				return null;
			}

			if (PortalRequest.Attachments.Count != PortalResponse.Attachments.Count)
			{
				throw new InvalidOperationException(String.Format("Inconsistent count of attachments. Count of request attachments: {0}, count of response attachments: {1}.",
						PortalRequest.Attachments.Count, PortalResponse.Attachments.Count));
			}
			IList<PortalMessage> portalMessages = new List<PortalMessage>();
			for (int attachmentIndex = 0; attachmentIndex < PortalRequest.Attachments.Count; attachmentIndex++)
			{
				if (GetMailboxRequestAttachmentType(attachmentIndex) != MailboxRequestAttachmentTypeEnum.MessageDownloadRequest)
					continue;
				byte[] messageContent = PortalResponse.Attachments[attachmentIndex].GetContent();
				// The dictionary indexer throws KeyNotFoundException if this index was not
				// recorded by AddMessageDownloadRequest.
				string mailboxId = _messageRequestAttachmentIndexToMailboxId[attachmentIndex];
				portalMessages.Add(new PortalMessage(HicCode, mailboxId, messageContent));
			}
			return portalMessages.ToArray();
		}

		/// <summary>
		/// Returns a Boolean value indicating whether the task has finished with a success,
		/// i. e. the portal returned the response and it does not contain an error.
		/// Returns <c>false</c> if the task has been finished with an exception or the portal
		/// returned an error.
		/// </summary>
		public bool GetResponseSuccess()
		{
			// Only the response is consulted. An Exception set on the task does not affect the
			// result, but with no response yet this returns false.
			return (PortalResponse != null && PortalResponse.Success);
		}

		protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, e);
			}
		}

		private void FirePropertyChanged(string propertyName)
		{
			OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
		}
	}
}
