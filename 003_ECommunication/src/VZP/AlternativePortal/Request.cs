using System;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using VALVIVEX.Tools.Helpers;
using ECommunication.PortalZP;

namespace ECommunication.VZP.AlternativePortal
{
	/// <summary>
	/// Pozadavek alternativniho portalu VZP: tataz obalka Komunikace jako u PortalZP (Data s ucelem,
	/// soubory, oddeleny podpis CMS), jen s ucely a formaty souboru tohoto portalu.
	/// </summary>
	internal class Request
	{
		private readonly PortalZpRequest _request;

		/// <summary>
		/// Bez jedinecneho id se vytvori nove; bez kodove stranky ISO-8859-2.
		/// </summary>
		public Request(RequestPurpose purpose, string hicCode, string hicName, string uniqueId, int? codePage)
		{
			_request = new PortalZpRequest((PortalZpRequestPurpose)Enum.Parse(typeof(PortalZpRequestPurpose), purpose.ToString()), hicCode, hicName, uniqueId, codePage ?? 28592);
			Attachments = new AttachmentCollection(_request.Attachments);
		}

		/// <summary>
		/// Soubory pozadavku s formaty alternativniho portalu.
		/// </summary>
		public class AttachmentCollection : System.Collections.ObjectModel.ReadOnlyCollection<RequestAttachment>
		{
			private readonly RequestAttachmentCollection _attachments;

			internal AttachmentCollection(RequestAttachmentCollection attachments)
				: base(attachments)
			{
				_attachments = attachments;
			}

			public void Add(IFileSource fileSource, FileFormat fileFormat)
			{
				_attachments.Add(fileSource, (ECommunication.PortalZP.FileFormat)Enum.Parse(typeof(ECommunication.PortalZP.FileFormat), fileFormat.ToString()));
			}
		}

		public AttachmentCollection Attachments { get; private set; }

		public string HicCode { get { return _request.HicCode; } }

		public string HicName { get { return _request.HicName; } }

		public string PurposeDescription { get { return _request.PurposeDescription; } }

		public string Proclamation { get { return _request.Proclamation; } }

		public bool SendKDavka
		{
			get { return _request.SendKDavka; }
			set { _request.SendKDavka = value; }
		}

		public bool SendFDavka
		{
			get { return _request.SendFDavka; }
			set { _request.SendFDavka = value; }
		}

		public string DataString { get { return _request.DataString; } }

		public bool IsSigned { get { return _request.IsSigned; } }

		public void RemoveSignature()
		{
			_request.RemoveSignature();
		}

		public void Sign(X509Certificate2 certificate, ref DigestAlgorithm digest, bool silent, IntPtr parentWindow)
		{
			_request.Sign(certificate, ref digest, silent, parentWindow);
		}

		public byte[] GetRawData()
		{
			return _request.GetRawData();
		}

		public Encoding Encoding { get { return _request.Encoding; } }
	}
}
