/*
 * Wraps an X509Certificate2 and turns its fields into display text: subject and issuer common
 * names parsed from the distinguished names, the CRL file name, and comma-joined key usage and
 * enhanced key usage lists. KeyUsage and EnhancedKeyUsage return null instead of an empty string
 * when nothing applies, so a bound grid can show its own placeholder. Equality compares issuer and
 * serial number, ignoring case. It accepts either another ICertificateInfo or a raw
 * X509Certificate, and the == operator adds null handling on top of it.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;

using valvivex.lib.Certificates;

namespace VALVIVEX.Tools.Certificates
{
	public class Certificate : ICertificate, ICertificateInfo
	{
		private X509Certificate2 _innerCertificate;

		/// <summary>
		/// The wrapped certificate is required because every property reads it, so a null is
		/// rejected here instead of failing later on first access.
		/// </summary>
		internal Certificate(X509Certificate2 innerCertificate)
		{
			if (innerCertificate == null)
			{
				throw new ArgumentNullException("innerCertificate");
			}
			_innerCertificate = innerCertificate;
		}


		public X509Certificate2 InnerCertificate
		{
			get { return _innerCertificate; }
		}

		public string Subject
		{
			get { return InnerCertificate.Subject; }
		}

		public string SubjectCN
		{
			get { return GetCN(InnerCertificate.SubjectName.Name); }
		}

		public string GetNameInfoSubjectCN
		{
			get { return InnerCertificate.GetNameInfo(X509NameType.SimpleName, false); }
		}

		public string GetNameInfoSubjectEmail
		{
			get { return InnerCertificate.GetNameInfo(X509NameType.EmailName, false); }
		}

		public string Issuer
		{
			get { return InnerCertificate.Issuer; }
		}

		public string IssuerCN
		{
			get { return GetCN(InnerCertificate.IssuerName.Name); }
		}

		public string GetNameInfoIssuerCN
		{
			get { return InnerCertificate.GetNameInfo(X509NameType.DnsName, true); }
		}

		public string CRLFileName
		{
			get
			{
				const string crlDistributionPointsOID = "2.5.29.31";
				const string pattern = "http://[^ \\s,]+";
				string result = "";
				X509Extension x509Extension = InnerCertificate.Extensions[crlDistributionPointsOID];
				if (x509Extension != null)
				{
					AsnEncodedData asnData = new AsnEncodedData(x509Extension.Oid, x509Extension.RawData);
					string crlInfo = asnData.Format(false);
					Regex regex = new Regex(pattern);
					// Only the first http match in the formatted extension text is used, and
					// Path.GetFileName keeps what follows the last slash, so a URL ending in
					// /ca.crl gives ca.crl; no match gives an empty Value and so an empty result.
					result = Path.GetFileName(regex.Match(crlInfo).Value);
				}
				return result;
			}
		}

		public string KeyUsage
		{
			get
			{
				StringBuilder result = new StringBuilder();
				X509KeyUsageExtension keyUsage = (X509KeyUsageExtension) InnerCertificate.Extensions["2.5.29.15"];
				if (keyUsage != null)
				{
					// Every defined flag is tested against the certificate's bits, None included;
					// None masks to zero and is skipped, so only the set flags are listed, in enum
					// order.
					X509KeyUsageFlags[] numArray =
						(X509KeyUsageFlags[]) Enum.GetValues(typeof (X509KeyUsageFlags));
					for (int i = 0; i < (int) numArray.Length; i++)
					{
						X509KeyUsageFlags flag = numArray[i];

						if ((flag & keyUsage.KeyUsages) != X509KeyUsageFlags.None)
						{
							if (result.Length > 0)
							{
								result.Append(", ");
							}

							// The flag name serves as a resource key for a localized label, and
							// the raw enum name is used when no text is found.
							string cat =
								VALVIVEX.Tools.Properties.Resources.ResourceManager.GetString(flag.ToString(),
									VALVIVEX.Tools.Properties.Resources.Culture);
							if (string.IsNullOrEmpty(cat))
							{
								result.Append(flag.ToString());
							}
							else
							{
								result.Append(cat);
							}
						}
					}
				}
				if (result.Length > 0)
				{
					return result.ToString();
				}
				return null;
			}
		}

		public string EnhancedKeyUsage
		{
			get

			{
				StringBuilder result = new StringBuilder();
				X509EnhancedKeyUsageExtension eKU = (X509EnhancedKeyUsageExtension) InnerCertificate.Extensions["2.5.29.37"];
				if (eKU != null)
				{
					foreach (Oid oid in eKU.EnhancedKeyUsages)
					{
						if (result.Length > 0)
						{
							result.Append(", ");
						}

						result.Append(oid.FriendlyName);
					}
				}
				if (result.Length > 0)
				{
					return result.ToString();
				}
				return null;
			}
		}

		public string FriendlyName
		{
			get { return InnerCertificate.FriendlyName; }
		}

		public DateTime NotAfter
		{
			get { return InnerCertificate.NotAfter; }
		}

		public DateTime NotBefore
		{
			get { return InnerCertificate.NotBefore; }
		}

		public bool HasPrivateKey
		{
			get { return InnerCertificate.HasPrivateKey; }
		}

		public string SerialNumber
		{
			get { return InnerCertificate.SerialNumber; }
		}

		public string Thumbprint
		{
			get { return InnerCertificate.Thumbprint; }
		}

		private string GetCN(string value)
		{
			if(!String.IsNullOrEmpty(value))
			{
				// The first pattern splits the distinguished name at commas outside double-quoted
				// runs, so a quoted value that contains a comma stays in one part.
				Match match1 = Regex.Match(value, "(?-m)(?<stmt>([^\",]*\"[^\"]*\")*[^\",]*)(,|$)");
				while (match1.Success)
				{
					// Each part is tested for a case-insensitive CN= prefix with optional spaces,
					// and surrounding quotes are stripped, so CN="A, B" yields A, B; the first CN
					// part found wins.
					Match match2 = Regex.Match(match1.Result("${stmt}"), "(?i)(?s)(?-m)^\\s*CN\\s*=\\s*(\"(?<value>.*)\"\\s*$|(?<value>.*?)\\s*$)");
					if (match2.Success)
					{
						return match2.Result("${value}");
					}
					match1 = match1.NextMatch();
				}
			}
			// Null for an empty name or for one with no CN part.
			return null;
		}

		public override bool Equals(object obj)
		{
			// Certificates match on issuer and serial number only, compared case-insensitively
			// under the current culture; an object that is neither an ICertificateInfo nor an
			// X509Certificate is never equal.
			ICertificateInfo ci = obj as ICertificateInfo;
			if (ci != null)
			{
				return Issuer.Equals(ci.Issuer, StringComparison.CurrentCultureIgnoreCase)
				       && SerialNumber.Equals(ci.SerialNumber, StringComparison.CurrentCultureIgnoreCase);
			}

			X509Certificate certificate = obj as X509Certificate;
			return certificate != null
			       && Issuer.Equals(certificate.Issuer, StringComparison.CurrentCultureIgnoreCase)
			       && SerialNumber.Equals(certificate.GetSerialNumberString(),
				       StringComparison.CurrentCultureIgnoreCase);
		}

		public override int GetHashCode()
		{
			return _innerCertificate.GetHashCode();
		}

		public override string ToString()
		{
			return _innerCertificate.ToString();
		}

		public static bool operator ==(Certificate certificate, ICertificateInfo ci)
		{
			// Null on either side compares equal only when both sides are null; otherwise Equals
			// decides.
			if (ReferenceEquals(certificate, null))
			{
				return ReferenceEquals(ci, null);
			}

			if (ReferenceEquals(ci, null))
			{
				return false;
			}
			return certificate.Equals(ci);
		}

		public static bool operator !=(Certificate certificate, ICertificateInfo ci)
		{
			return !(certificate == ci);
		}
	}
}
