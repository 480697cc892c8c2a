using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using VALVIVEX.Tools.Helpers;
using ECommunication.PortalZP.XML;
using ECommunication.PortalZP.Mailboxes.XML;

namespace ECommunication.PortalZP
{
	/// <summary>
	/// Pozadavek na portal ZP: obalka Komunikace (Data Typ="POZADAVEK" s ucelem, jedinecnym id a soubory),
	/// podepsana oddelenym podpisem CMS nad prvkem Data, nebo s prihlasenim SMS kodem (Sms-auth).
	/// Posila se v kodove strance codePage.
	/// </summary>
	internal class PortalZpRequest
	{
		private readonly Komunikace _komunikace = new Komunikace(true);
		private readonly RequestAttachmentCollection _attachments = new RequestAttachmentCollection();
		private readonly Encoding _encoding;

		public PortalZpRequest(PortalZpRequestPurpose purpose, string hicCode, string hicName = null, string uniqueId = null, int codePage = 28592)
		{
			if (string.IsNullOrEmpty(hicCode))
				throw new ArgumentNullException("hicCode");
			HicCode = hicCode;
			HicName = hicName;
			_encoding = Encoding.GetEncoding(codePage);
			_komunikace.Data.Typ = TypDat.POZADAVEK;
			_komunikace.Data.Ucel = purpose;
			_komunikace.Data.Prihlaseni.Content = ECommunication.Properties.Resources.PORTALZP_PROCLAMATION;
			SendKDavka = true;
			SendFDavka = true;
			if (string.IsNullOrEmpty(uniqueId))
				GenerateUniqueId();
			else
				_komunikace.Data.Prihlaseni.UnikatniInfo = uniqueId;
		}

		/// <summary>
		/// Pozadavek na odeslani davek podani: FDAVKA jako text (rozebrana FDAVKA), KDAVKA v kodove strance 852 v Base64.
		/// </summary>
		public static PortalZpRequest FromSubmissionRequest(SubmissionRequest subReq)
		{
			if (subReq == null)
				throw new ArgumentNullException("subReq");
			PortalZpRequestPurpose purpose = subReq.SubmissionType == SubmissionTypeEnum.RegistrationCards ? PortalZpRequestPurpose.ORL : PortalZpRequestPurpose.VYU;
			PortalZpRequest request = new PortalZpRequest(purpose, subReq.HicCode, subReq.HicName);
			if (!string.IsNullOrEmpty(subReq.FDavkaContent))
			{
				ECommunication.HIFileObjects.FDavka fDavka = new ECommunication.HIFileObjects.FDavka();
				fDavka.HealthInsuranceCode = subReq.HicCode;
				fDavka.FullFileName = "FDAVKA." + subReq.HicCode;
				fDavka.Parse(subReq.FDavkaContent);
				request.Attachments.Add(fDavka, FileFormat.TEXT);
			}
			if (!string.IsNullOrEmpty(subReq.Kdavka))
				request.Attachments.Add(new SimpleFile("KDAVKA." + subReq.HicCode, Encoding.GetEncoding(852).GetBytes(subReq.Kdavka), FileType.KDAVKA), FileFormat.BASE64);
			return request;
		}

		public string HicCode { get; private set; }

		public string HicName { get; private set; }

		public PortalZpRequestPurpose Purpose
		{
			get { return _komunikace.Data.Ucel; }
		}

		/// <summary>
		/// Popis ucelu pro uzivatele; bez textu kod ucelu.
		/// </summary>
		public string PurposeDescription
		{
			get { return ECommunication.Properties.Resources.ResourceManager.GetString("PURPOSE_" + Purpose) ?? Purpose.ToString(); }
		}

		/// <summary>
		/// Prohlaseni odesilatele, ktere se podepisuje s daty (text prvku Prihlaseni).
		/// </summary>
		public string Proclamation
		{
			get { return _komunikace.Data.Prihlaseni.Content; }
		}

		public string UniqueId
		{
			get { return _komunikace.Data.Prihlaseni.UnikatniInfo; }
		}

		public RequestAttachmentCollection Attachments
		{
			get { return _attachments; }
		}

		public bool SendKDavka { get; set; }

		public bool SendFDavka { get; set; }

		public bool ContainsKDavka()
		{
			return Contains(FileType.KDAVKA);
		}

		public bool ContainsFDavka()
		{
			return Contains(FileType.FDAVKA);
		}

		/// <summary>
		/// Obsahuje KDAVKA davku pojistencu EU (druh pojistneho vztahu DDPP 2)?
		/// </summary>
		public bool GetKDavkaEuExists()
		{
			foreach (RequestAttachment attachment in _attachments)
				if (attachment.FileSource.Type == FileType.KDAVKA && attachment.FileSource.Content != null)
					foreach (ECommunication.HIFileObjects.HIRecord d in ECommunication.HIFileObjects.KDavka.ParseDRowOnly(Encoding.GetEncoding(852).GetString(attachment.FileSource.Content)))
						if (d["DDPP"].Value.Trim() == "2")
							return true;
			return false;
		}

		private bool Contains(FileType type)
		{
			foreach (RequestAttachment attachment in _attachments)
				if (attachment.FileSource.Type == type)
					return true;
			return false;
		}

		/// <summary>
		/// Nove jedinecne id podani; drive vytvoreny podpis tim pozbyva platnosti.
		/// </summary>
		public void GenerateUniqueId()
		{
			RemoveSignature();
			_komunikace.Data.Prihlaseni.UnikatniInfo = Guid.NewGuid().ToString("N");
		}

		/// <summary>
		/// Prvek Data, jak bude podepsan a odeslan.
		/// </summary>
		public string DataString
		{
			get { return _komunikace.IsSigned ? _komunikace.SignedData : BuildData(); }
		}

		public bool IsSigned
		{
			get { return _komunikace.IsSigned; }
		}

		public void RemoveSignature()
		{
			_komunikace.Signature = null;
		}

		/// <summary>
		/// Zadost o zaslani SMS kodu (prihlasovaci jmeno a heslo k portalu).
		/// </summary>
		public void SetSmsRequestParams(string login, string password)
		{
			BuildData();
			_komunikace.SetSmsRequestParams(login, password);
		}

		public void SetSmsAuthenticationTicket(string login, string smsCode)
		{
			BuildData();
			_komunikace.SetSmsAuthenticationTicket(login, smsCode);
		}

		/// <summary>
		/// Podepise prvek Data oddelenym podpisem CMS; digest je algoritmus, kterym se skutecne podepsalo.
		/// </summary>
		public void Sign(X509Certificate2 certificate, ref DigestAlgorithm digest, bool silent, IntPtr parentWindow)
		{
			if (certificate == null)
				throw new ArgumentNullException("certificate");
			string data = BuildData();
			Oid oid = digest == DigestAlgorithm.SHA1 ? new Oid("1.3.14.3.2.26") : new Oid("2.16.840.1.101.3.4.2.1");
			byte[] signature = CryptoHelper.SignDetached(_encoding.GetBytes(data), certificate, oid);
			_komunikace.Signature = Convert.ToBase64String(signature);
		}

		/// <summary>
		/// Soubory podani do prvku Data (jen ty, ktere se maji poslat); vraci text prvku Data.
		/// </summary>
		private string BuildData()
		{
			_komunikace.Data.Soubory.Clear();
			foreach (RequestAttachment attachment in _attachments)
			{
				FileType type = attachment.FileSource.Type;
				if ((type == FileType.KDAVKA && !SendKDavka) || (type == FileType.FDAVKA && !SendFDavka))
					continue;
				_komunikace.Data.Soubory.Add(new Soubor
				{
					Typ = type,
					Jmeno = attachment.FileName,
					Format = attachment.FileFormat,
					RawContent = Helper.GetXmlRawContentFromContent(attachment.FileSource.Content, attachment.FileFormat, _encoding),
				});
			}
			return _komunikace.GetDataToSign();
		}

		/// <summary>
		/// Obalka Komunikace v kodove strance pozadavku, jak se posila portalu.
		/// </summary>
		public byte[] GetRawData()
		{
			if (!_komunikace.IsSigned)
				BuildData();
			using (MemoryStream ms = new MemoryStream())
			{
				new XmlPersistor<Komunikace>(_komunikace).SaveToStream(ms, _encoding);
				return ms.ToArray();
			}
		}

		#region Schranky

		// Pozadavky na schranky jsou soubory pozadavku SCHRANKA; druh pozadavku urcuje jmeno souboru
		// (odpoved portalu ma soubor se stejnym poradim).
		private const string MAILBOX_LIST_FILE = "SCHRANKY.XML";
		private const string MESSAGE_LIST_FILE = "ZPRAVY.XML";
		private const string MESSAGE_DOWNLOAD_FILE = "ZPRAVA.XML";
		private const string MESSAGE_MARK_AS_READ_FILE = "PRECTENO.XML";
		private const string MESSAGE_DELETE_FILE = "SMAZAT.XML";

		/// <summary>
		/// Druh pozadavku na schranky v souboru s danym poradim.
		/// </summary>
		public MailboxRequestAttachmentTypeEnum GetMailboxRequestAttachmentType(int attachmentIndex)
		{
			switch (_attachments[attachmentIndex].FileName)
			{
				case MAILBOX_LIST_FILE: return MailboxRequestAttachmentTypeEnum.MailboxListRequest;
				case MESSAGE_LIST_FILE: return MailboxRequestAttachmentTypeEnum.MessageListRequest;
				case MESSAGE_DOWNLOAD_FILE: return MailboxRequestAttachmentTypeEnum.MessageDownloadRequest;
				case MESSAGE_MARK_AS_READ_FILE: return MailboxRequestAttachmentTypeEnum.MessageMarkAsReadRequest;
				case MESSAGE_DELETE_FILE: return MailboxRequestAttachmentTypeEnum.MessageDeleteRequest;
				default: return MailboxRequestAttachmentTypeEnum.None;
			}
		}

		/// <summary>
		/// Vsechny druhy pozadavku na schranky v tomto pozadavku.
		/// </summary>
		public MailboxRequestAttachmentTypeEnum MailboxRequestAttachmentTypes
		{
			get
			{
				MailboxRequestAttachmentTypeEnum types = MailboxRequestAttachmentTypeEnum.None;
				for (int i = 0; i < _attachments.Count; i++)
					types |= GetMailboxRequestAttachmentType(i);
				return types;
			}
		}

		private int AddMailboxAttachment(string fileName, string xml)
		{
			RemoveSignature();
			_attachments.Add(new SimpleFile(fileName, _encoding.GetBytes(xml), FileType.CUSTOM), FileFormat.BASE64);
			return _attachments.Count - 1;
		}

		private static string ToXml<T>(T value) where T : class
		{
			return new XmlPersistor<T>(value).ToXml();
		}

		public void AddMailboxListRequestAttachment()
		{
			AddMailboxAttachment(MAILBOX_LIST_FILE, "<schranky />");
		}

		public void AddMessageListRequestAttachment(string mailboxId, bool newOnly)
		{
			AddMailboxAttachment(MESSAGE_LIST_FILE, ToXml(new XmlReqMessageHeaders(mailboxId, newOnly)));
		}

		/// <summary>
		/// Vraci poradi souboru pozadavku (odpoved ma zpravu na stejnem miste).
		/// </summary>
		public int AddMessageDownloadRequestAttachment(int messageId)
		{
			return AddMailboxAttachment(MESSAGE_DOWNLOAD_FILE, ToXml(new XmlReqMessage(messageId)));
		}

		public void AddMessageMarkAsReadRequestAttachment(int messageId)
		{
			AddMailboxAttachment(MESSAGE_MARK_AS_READ_FILE, ToXml(new XmlReqMessage(messageId)));
		}

		public void AddMessageDeleteRequestAttachment(int messageId)
		{
			AddMailboxAttachment(MESSAGE_DELETE_FILE, ToXml(new XmlReqMessage(messageId)));
		}

		#endregion

		public Encoding Encoding
		{
			get { return _encoding; }
		}
	}
}
