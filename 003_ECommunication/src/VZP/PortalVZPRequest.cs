/*
 * Holds the data for one submission to the VZP portal and turns it into outgoing SOAP messages.
 * Callers fill the properties, then call one CreateSoapMessage_* method per part: the KDAVKA text,
 * each attachment, and the FDavka invoice in either its per-period or per-batch form. Each part
 * builder creates a typed XSD payload, or null when there is nothing to send, and the caller then
 * gets null instead of a message. Payloads go through the shared CreateSoapMessage, which
 * serializes them to XML and wraps them in the request type for service version 1 or 2. Two static
 * methods build B2B account-setup messages without using instance state.
 */
using System;
using System.Text;
using System.Xml.Serialization;
using ECommunication.BookOfSubmissions;
using ECommunication.HIFileObjects;
using ECommunication.Properties;
using ECommunication.VZP.B2BWSS2.Soap;
using ECommunication.VZP.Soap;
using ECommunication.VZP.XSD.B2BUpdate2;
using ECommunication.VZP.XSD.B2BUpdateRequest;

namespace ECommunication.VZP
{	/// <summary>
	/// Represents VZP Reqest Data
	/// </summary>
	internal class PortalVZPRequest
	{

		/// <summary>
		/// Both KDAVKA and FDavka are enabled by default; callers switch them off to skip that
		/// part.
		/// </summary>
		public PortalVZPRequest()
		{
			this.SendFDavka = true;
			this.SendKDavka = true;
		}

		public string MessageID { get; set; }
		public string HcpCode { get; set; }
		public string HcpOrgNum { get; set; }
		public string HcpWorkplace { get; set; }
		public string HicCode { get; set; }
		public DateTime? SubmissionDate { get; set; }
		public string KDavkaContent { get; set; }
		public bool SendKDavka { get; set; }
		public bool KDavkaHasAlreadyBeenSent { get; set; }
		public FDavka FDavka { get; set; }
		public bool SendFDavka { get; set; }
		public IBookOfSubmissionAttachments Attachments { get; private set; }
		/// <summary>
		/// Set only through SetAttachments, together with Attachments.
		/// </summary>
		public bool AttachmentsHasAlreadyBeenSent { get; private set; }

		public void SetAttachments(IBookOfSubmissionAttachments attachments)
		{
			// Only the unsent attachments are kept; a null result or an empty set marks the
			// attachments as already sent.
			BookOfSubmissionAttachments b = BookOfSubmissionAttachments.GetUnsent(attachments);
			this.Attachments = b;
			this.AttachmentsHasAlreadyBeenSent = b == null || b.Count == 0;
		}

		private XSD.PrevzetiSouboruDavekZdravPeceB2B.prevzetiSouboruDavekZdravPeceB2BPozadavek Create_prevzetiSouboruDavekZdravPeceB2BPozadavek_KDAVKA()
		{
			// The KDAVKA part gets its own message ID derived from MessageID, and its file name is
			// fixed.
			string id = PortalVZPRequestCreator.DecorateMessageIdForKdavka(this.MessageID);
			string name = "KDAVKA.111";
			XSD.PrevzetiSouboruDavekZdravPeceB2B.typDatovehoObsahuSouboruTyp contentType = XSD.PrevzetiSouboruDavekZdravPeceB2B.typDatovehoObsahuSouboruTyp.textplain;
			// The KDAVKA text is encoded with code page 852. Disabled KDAVKA or empty or null content
			// gives null bytes, and the payload builder then returns null.
			byte[] content = !this.SendKDavka || string.IsNullOrEmpty(this.KDavkaContent) ? null : Encoding.GetEncoding(852).GetBytes(this.KDavkaContent);
			return Create_prevzetiSouboruDavekZdravPeceB2BPozadavek(id, name, contentType, content);
		}

		private XSD.PrevzetiSouboruDavekZdravPeceB2B.prevzetiSouboruDavekZdravPeceB2BPozadavek Create_prevzetiSouboruDavekZdravPeceB2BPozadavek_Attachment(IBookOfSubmissionAttachment attachment)
		{
			// Attachments are sent as zip content; the attachment's Order is fed into the
			// decorated message ID, and a null Content gives a null payload and so no message.
			return Create_prevzetiSouboruDavekZdravPeceB2BPozadavek(PortalVZPRequestCreator.DecorateMessageIdForAttachment(this.MessageID, attachment.Order), attachment.Name, XSD.PrevzetiSouboruDavekZdravPeceB2B.typDatovehoObsahuSouboruTyp.applicationzip, attachment.Content);
		}

		private XSD.PrevzetiSouboruDavekZdravPeceB2B.prevzetiSouboruDavekZdravPeceB2BPozadavek Create_prevzetiSouboruDavekZdravPeceB2BPozadavek(string idZpravy, string nazevSouboru, XSD.PrevzetiSouboruDavekZdravPeceB2B.typDatovehoObsahuSouboruTyp typDatovehoObsahuSouboru, byte[] datovyObsahSouboru)
		{
			XSD.PrevzetiSouboruDavekZdravPeceB2B.prevzetiSouboruDavekZdravPeceB2BPozadavek h = null;
			// No payload is built when there is no content to send; the caller then creates no
			// message.
			if (datovyObsahSouboru != null)
			{
				h = new XSD.PrevzetiSouboruDavekZdravPeceB2B.prevzetiSouboruDavekZdravPeceB2BPozadavek();
				h.idZpravy = idZpravy;
				h.idSubjektu = this.HcpCode;
				// Every payload built here uses the subject type zp and identifies the sender by
				// HcpCode.
				h.typSubjektu = XSD.PrevzetiSouboruDavekZdravPeceB2B.TypSubjektuTyp.zp;
				h.soubor = new XSD.PrevzetiSouboruDavekZdravPeceB2B.prevzetiSouboruDavekZdravPeceB2BPozadavekSoubor();
				h.soubor.nazevSouboru = nazevSouboru;
				h.soubor.typDatovehoObsahuSouboru = typDatovehoObsahuSouboru;
				h.soubor.datovyObsahSouboru = datovyObsahSouboru;
			}
			return h;
		}

		private XSD.FakturaZaObdobiB2B.FakturaZaObdobiB2BPozadavekTyp Create_FakturaZaObdobiB2BPozadavekTyp()
		{
			XSD.FakturaZaObdobiB2B.FakturaZaObdobiB2BPozadavekTyp p = null;
			// Both the enable flag and a non-null FDavka are needed; otherwise null is returned
			// and no invoice message is created.
			if (this.SendFDavka && this.FDavka != null)
			{
				p = new XSD.FakturaZaObdobiB2B.FakturaZaObdobiB2BPozadavekTyp();
				p.idZpravy = PortalVZPRequestCreator.DecorateMessageIdForFdavka(this.MessageID);
				p.idSubjektu = this.HcpCode;
				p.typSubjektu = XSD.FakturaZaObdobiB2B.TypSubjektuTyp.zp;
				// The FDavka name and content are wrapped as a text/plain document, and the
				// invoice carries HcpOrgNum as IC.
				XSD.FakturaZaObdobiB2B.fakturaZaObdobiDRTyp dr = new XSD.FakturaZaObdobiB2B.fakturaZaObdobiDRTyp()
				{
					dokument = new XSD.FakturaZaObdobiB2B.dokumentTyp()
					{
						nazev = this.FDavka.Name,
						mime = "text/plain",
						obsah = this.FDavka.Content
					}
				};
				p.faktura = new XSD.FakturaZaObdobiB2B.fakturaTyp()
				{
					IC = this.HcpOrgNum,
					Item = dr
				};
			}
			return p;
		}

		/// <summary>
		/// Builds the same structure as the per-period builder but with the per-batch XSD types;
		/// both use the same FDavka-decorated message ID.
		/// </summary>
		private XSD.FakturaZaDavkyB2B.FakturaZaDavkyB2BPozadavekTyp Create_FakturaZaDavkyB2BPozadavekTyp()
		{
			XSD.FakturaZaDavkyB2B.FakturaZaDavkyB2BPozadavekTyp l = null;
			if (this.SendFDavka && this.FDavka != null)
			{
				l = new XSD.FakturaZaDavkyB2B.FakturaZaDavkyB2BPozadavekTyp();
				l.idZpravy = PortalVZPRequestCreator.DecorateMessageIdForFdavka(this.MessageID);
				l.idSubjektu = this.HcpCode;
				l.typSubjektu = XSD.FakturaZaDavkyB2B.TypSubjektuTyp.zp;
				XSD.FakturaZaDavkyB2B.fakturaZaDavkyDRTyp dr = new XSD.FakturaZaDavkyB2B.fakturaZaDavkyDRTyp()
				{
					dokument = new XSD.FakturaZaDavkyB2B.dokumentTyp()
					{
						nazev = this.FDavka.Name,
						mime = "text/plain",
						obsah = this.FDavka.Content
					}
				};
				l.faktura = new XSD.FakturaZaDavkyB2B.fakturaTyp()
				{
					IC = this.HcpOrgNum,
					Item = dr
				};
			}
			return l;
		}

		public SoapOutgoingMessage CreateSoapMessage_prevzetiSouboruDavekZdravPeceB2BPozadavek_KDAVKA(string userID, string portalURLAdress, int serviceVersion)
		{
			// The already-sent check comes first, so a resend throws even when the content is
			// empty; if the flag is false and SendKDavka is false, null is returned instead.
			if (this.KDavkaHasAlreadyBeenSent)
				throw new NotSupportedException(Resources.KDAVKA_HAS_ALREADY_BEEN_SENT);
			XSD.PrevzetiSouboruDavekZdravPeceB2B.prevzetiSouboruDavekZdravPeceB2BPozadavek payload = this.Create_prevzetiSouboruDavekZdravPeceB2BPozadavek_KDAVKA();
			return payload == null ? null : CreateSoapMessage(payload, userID, portalURLAdress, serviceVersion);
		}

		public SoapOutgoingMessage CreateSoapMessage_prevzetiSouboruDavekZdravPeceB2BPozadavek_Attachment(IBookOfSubmissionAttachment attachment, string userID, string portalURLAdress, int serviceVersion)
		{
			// A null or empty attachment set throws ArgumentNullException, while a set whose
			// attachments are all sent throws NotSupportedException.
			if (this.Attachments == null || this.Attachments.Count == 0)
				throw new ArgumentNullException("Attachments");
			if (!BookOfSubmissionAttachments.ExistsNotSentAttachment(this.Attachments))
				throw new NotSupportedException("No attachment to send.");
			XSD.PrevzetiSouboruDavekZdravPeceB2B.prevzetiSouboruDavekZdravPeceB2BPozadavek payload = this.Create_prevzetiSouboruDavekZdravPeceB2BPozadavek_Attachment(attachment);
			return payload != null ? CreateSoapMessage(payload, userID, portalURLAdress, serviceVersion) : null;
		}

		public SoapOutgoingMessage CreateSoapMessage_FakturaZaObdobiB2BPozadavekTyp(string userID, string portalURLAdress, int serviceVersion)
		{
			XSD.FakturaZaObdobiB2B.FakturaZaObdobiB2BPozadavekTyp payload = this.Create_FakturaZaObdobiB2BPozadavekTyp();
			return payload != null ? CreateSoapMessage(payload, userID, portalURLAdress, serviceVersion) : null;
		}

		public SoapOutgoingMessage CreateSoapMessage_FakturaZaDavkyB2BPozadavekTyp(string userID, string portalURLAdress, int serviceVersion)
		{
			XSD.FakturaZaDavkyB2B.FakturaZaDavkyB2BPozadavekTyp payload = this.Create_FakturaZaDavkyB2BPozadavekTyp();
			return payload != null ? CreateSoapMessage(payload, userID, portalURLAdress, serviceVersion) : null;
		}

		/// <summary>
		/// The certificate-update section is added only when at least one new certificate is given;
		/// with both null, only the initial SOAP protocol configuration is sent.
		/// </summary>
		public static SoapOutgoingMessage CreateSoapMessage_nastaveniB2BUctuPozadavek(string userID, string portalURLAdress, byte[] newAuthCertificate, byte[] newSigningCertificate, int serviceVersion)
		{
			nastaveniB2BUctuPozadavek payload = new nastaveniB2BUctuPozadavek();
			payload.nastavB2BKomunikaci = new nastaveniB2BUctuPozadavekNastavB2BKomunikaci();
			payload.nastavB2BKomunikaci.uvodniKonfigurace = new nastaveniB2BUctuPozadavekNastavB2BKomunikaciUvodniKonfigurace();
			payload.nastavB2BKomunikaci.uvodniKonfigurace.protokol = nastaveniB2BUctuPozadavekNastavB2BKomunikaciUvodniKonfiguraceProtokol.SOAP;

			if (newAuthCertificate != null || newSigningCertificate != null)
			{
				payload.nastavB2BKomunikaci.aktualizujB2BCertifikat = new nastaveniB2BUctuPozadavekNastavB2BKomunikaciAktualizujB2BCertifikat()
				{
					zmenaLDAP = new nastaveniB2BUctuPozadavekNastavB2BKomunikaciAktualizujB2BCertifikatZmenaLDAP()
					{
						uid = userID,
						novyPristupovyCertifikat = newAuthCertificate,
						novyPodpisovyCertifikat = newSigningCertificate
					}
				};
			}

			// The subject names the account-setup operation, and the user ID is also used as the
			// LDAP uid.
			return CreateSoapMessage("nastaveniB2BUctu", payload, userID, portalURLAdress, serviceVersion);
		}

		/// <summary>
		/// Same layout as nastaveniB2BUctu, built with the version 2 account-setup types and sent
		/// under its own subject.
		/// </summary>
		public static SoapOutgoingMessage CreateSoapMessage_nastaveniB2BUctu2Pozadavek(string userID, string portalURLAdress, byte[] newAuthCertificate, byte[] newSigningCertificate, int serviceVersion)
		{
			nastaveniB2BUctu2Pozadavek payload = new nastaveniB2BUctu2Pozadavek();
			payload.nastavB2BKomunikaci = new nastaveniB2BUctu2PozadavekNastavB2BKomunikaci();
			payload.nastavB2BKomunikaci.uvodniKonfigurace = new nastaveniB2BUctu2PozadavekNastavB2BKomunikaciUvodniKonfigurace();
			payload.nastavB2BKomunikaci.uvodniKonfigurace.protokol = protokolType.SOAP;

			if (newAuthCertificate != null || newSigningCertificate != null)
			{
				payload.nastavB2BKomunikaci.aktualizujB2BCertifikat = new nastaveniB2BUctu2PozadavekNastavB2BKomunikaciAktualizujB2BCertifikat()
				{
					zmenaLDAP = new nastaveniB2BUctu2PozadavekNastavB2BKomunikaciAktualizujB2BCertifikatZmenaLDAP()
					{
						uid = userID,
						novyPristupovyCertifikat = newAuthCertificate,
						novyPodpisovyCertifikat = newSigningCertificate
					}
				};
			}

			return CreateSoapMessage("nastaveniB2BUctu2", payload, userID, portalURLAdress, serviceVersion);
		}

		static SoapOutgoingMessage CreateSoapMessage(XSD.PrevzetiSouboruDavekZdravPeceB2B.prevzetiSouboruDavekZdravPeceB2BPozadavek davky, string userId, string url, int serviceVersion)
		{
			// The public builders return null before reaching here, so these typed overloads only
			// guard against direct null calls and fix the operation subject.
			if (davky == null) throw new ArgumentNullException("davky");
			return CreateSoapMessage("PrevzetiSouboruDavekZPB2B", davky, userId, url, serviceVersion);
		}

		static SoapOutgoingMessage CreateSoapMessage(XSD.FakturaZaDavkyB2B.FakturaZaDavkyB2BPozadavekTyp fzd, string userId, string url, int serviceVersion)
		{
			if (fzd == null) throw new ArgumentNullException("fzd");
			return CreateSoapMessage("FakturaZaDavkyB2B", fzd, userId, url, serviceVersion);
		}

		static SoapOutgoingMessage CreateSoapMessage(XSD.FakturaZaObdobiB2B.FakturaZaObdobiB2BPozadavekTyp fzo, string userId, string url, int serviceVersion)
		{
			if (fzo == null) throw new ArgumentNullException("fzo");
			return CreateSoapMessage("FakturaZaObdobiB2B", fzo, userId, url, serviceVersion);
		}

		/// <summary>
		/// Serializes the payload once, then chooses the request wrapper by service version.
		/// </summary>
		static SoapOutgoingMessage CreateSoapMessage(string subject, object payload, string from, string url, int serviceVersion)
		{
			SoapOutgoingMessage result;

			byte[] payloadBytes = SerializeObject(payload);
			if (serviceVersion == 2)
			{
				// The endpoint name is appended by plain string concatenation, so the base URL
				// must already end where the endpoint name starts.
				url += "WSSOdeslaniZprav";
				result = new odeslaniZpravSoapRequest(url, subject, payloadBytes);
			}
			else if (serviceVersion == 1)
			{
				url += "WSSOdesliZpravu";
				// Only version 1 passes the sender ID into the request; version 2 sends the
				// subject and bytes alone.
				result = new odesliZpravuSoapRequest(url, subject, from, payloadBytes);
			}
			else
			{ throw new ArgumentOutOfRangeException("serviceVersion", serviceVersion, "Invalid service version"); }

			return result;
		}

		/// <summary>
		/// Writes the object as XML with a declaration, in UTF-8 without a byte order mark, and
		/// copies the whole memory stream into a buffer sized exactly to its length.
		/// </summary>
		internal static byte[] SerializeObject(object obj)
		{
			XmlSerializer s = new XmlSerializer(obj.GetType());
			byte[] buffer;

			using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
			{
				using (System.IO.StreamWriter sw = new System.IO.StreamWriter(ms, new UTF8Encoding(false)))
				{
					using (System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(sw))
					{
						xmlWriter.WriteStartDocument();
						s.Serialize(xmlWriter, obj);
						xmlWriter.WriteEndDocument();
						// Without this flush, text still buffered in the writers would be missing
						// from ms.Length and from the copied bytes.
						xmlWriter.Flush();
						buffer = new byte[ms.Length];
						// Writing left the position at the end, so the stream is rewound before
						// reading.
						ms.Position = 0;
						int bytesRead = 0;
						while (bytesRead < buffer.Length)
						{
							int bytesReadCurrent = ms.Read(buffer, bytesRead, buffer.Length - bytesRead);
							// A read that returns no bytes before the buffer is full would
							// otherwise loop forever, so it throws with both counts.
							if (bytesReadCurrent <= 0)
							{
								string message = string.Format("Unexpected end of stream. Buffer length: {0}, total bytes read: {1}.", buffer.Length, bytesRead);
								throw new System.IO.IOException(message);
							}
							bytesRead = bytesRead + bytesReadCurrent;
						}
					}
				}
			}

			return buffer;
		}

	}
}
