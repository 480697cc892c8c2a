/*
 * Validates a signing certificate and gathers what a PDF signature needs: access to the private
 * key, the certificate chain, revocation lists and an optional OCSP response. Both constructors
 * store their inputs and then run processCert. processCert loads the key from a PKCS#12 file when
 * a path is set, or otherwise from an X509Certificate2 with a linked private key. It then checks
 * the digest algorithm and key usage, builds the chain, and downloads or reuses a cached CRL for
 * each chain element to test that element against it. Results are exposed through read-only
 * properties, while the signature algorithm and timestamp client can still be set afterwards.
 * Failed checks throw ApplicationException with Czech messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using iTextSharp;
using iTextSharp.text.pdf;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.IO;
using EDokument.Tools.Certifikaty;
using EDokument.Tools;
using EDokument.Configuration;

namespace EDokument.SafePDF
{
	internal class CertText
	{
        /// <summary>
        /// Windows CryptoAPI enumeration of installed cryptographic providers. processCert calls it
        /// twice per index: first with a null buffer to learn the name length, then to read the
        /// name and type.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("advapi32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        static extern bool CryptEnumProviders
        (
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)] int dwIndex,
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)] int pdwReserved, //Reserved
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)] int dwFlags,//Reserved
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)] ref int pdwProvType,
            System.Text.StringBuilder pszProvName,
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)] ref int pcbProvName
        );

		/// <summary>
		/// PKCS#12 file path. It is non-null only after the first constructor, and it selects the
		/// file branch in processCert.
		/// </summary>
		private string path;
		/// <summary>
		/// PIN from configuration, or empty. It is used both as the PKCS#12 password and as the key
		/// password for hardware keys.
		/// </summary>
		private string password = "";
		private Certificate certificate;
		/// <summary>
		/// Folder for CRL files. When none is given, processCert switches to the temp folder and
		/// sets deleteCRLs. In that mode each download gets a unique GUID name and is removed after
		/// use instead of being cached.
		/// </summary>
		private string pathCRLDisk;
		private bool deleteCRLs;
		/// <summary>
		/// Whether to fetch an OCSP response; processCert overwrites it from configuration.
		/// </summary>
		private bool oscpAdd = true;
        private List<CrlInfo> crls = new List<CrlInfo>();
		/// <summary>
		/// Encoded OCSP response. It stays null when OCSP is off, when the chain has fewer than two
		/// elements, or when the end certificate names no OCSP URL.
		/// </summary>
		private byte[] ocsp;
		/// <summary>
		/// Private key from a PKCS#12 file. It stays null on the certificate-store path, where
		/// provider is used instead.
		/// </summary>
		private Org.BouncyCastle.Crypto.AsymmetricKeyParameter akp;
		/// <summary>
		/// Set only when akp is null, either to the key's own provider or to one rebuilt from the
		/// key's container info.
		/// </summary>
		private  RSACryptoServiceProvider provider;
		/// <summary>
		/// Chain in X509Chain order, end certificate first. Elements 0 and 1 feed the OCSP request.
		/// </summary>
		private  Org.BouncyCastle.X509.X509Certificate[] chain;
		/// <summary>
		/// Digest name such as SHA256. processCert derives it from the certificate's signature
		/// algorithm OID, and the setter can replace it afterwards.
		/// </summary>
		private string signatureAlgorithm = "";
		private ITSAClient tsc;
		private EDokument.Configuration.ConfigurationUser configurationUser;

		/// <summary>
		/// Loads the certificate and key from a PKCS#12 file. All validation runs here, so
		/// construction throws when a check fails.
		/// </summary>
		internal CertText(ConfigurationUser configurationUser, string cpath, string cpathCRLDisk)
		{
			this.configurationUser = configurationUser;
            path = cpath;
			pathCRLDisk = cpathCRLDisk;
			processCert();
		}

		/// <summary>
		/// Wraps a certificate whose private key lives in a key store or token. path stays null, so
		/// processCert takes the certificate branch.
		/// </summary>
		internal CertText(ConfigurationUser configurationUser, X509Certificate2 certificate, string cpathCRLDisk)
		{
			this.configurationUser = configurationUser;
            this.certificate = new Certificate(certificate);
            pathCRLDisk = cpathCRLDisk;
			processCert();
		}

		internal ITSAClient Tsc
		{
			get { return tsc; }
			set { tsc = value; }
		}

		internal string SignatureAlgorithm
		{
			get { return signatureAlgorithm; }
			set { signatureAlgorithm = value; }
		}

        internal Org.BouncyCastle.X509.X509Certificate[] Chain
        {
            get { return chain; }
        }

        internal Org.BouncyCastle.Crypto.AsymmetricKeyParameter Akp
        {
            get { return akp; }
        }

        internal RSACryptoServiceProvider Provider
        {
            get { return provider; }
        }

        internal List<CrlInfo> CRLs
        {
            get { return crls; }
        } 

		internal byte[] Ocsp
        {
            get { return ocsp; }
        }

		private void processCert()
		{
			TraceHelper.WriteLine(this, "+", "processCert");
			string aliasForPrivateKey = null;

			if (string.IsNullOrEmpty(configurationUser.PinToken))
			{
				password = "";
			}
			else
			{
				password = configurationUser.PinToken;
			}

			oscpAdd = configurationUser.configuration.SigningCertificate.Ocsp;

            // An empty CRL folder means CRL files are temporary and never cached.
            if (string.IsNullOrEmpty(pathCRLDisk))
            {
                pathCRLDisk = Path.GetTempPath();
                deleteCRLs = true;
            }

			// File branch: opens the PKCS#12 store with the PIN and takes the first alias holding
			// a private key entry. That entry's certificate becomes the certificate field.
			if (path != null)
			{
                using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    Org.BouncyCastle.Pkcs.Pkcs12Store pk12 = new Org.BouncyCastle.Pkcs.Pkcs12StoreBuilder().Build();
                    pk12.Load(fs, password.ToCharArray());
                    fs.Close();
                    foreach (string a in pk12.Aliases)
                    {
                        if (pk12.IsKeyEntry(a))
                        {
                            if (pk12.GetKey(a).Key.IsPrivate)
                            {
                                aliasForPrivateKey = a;
                                break;
                            }
                        }
                    }
                    akp = pk12.GetKey(aliasForPrivateKey).Key;

					if (akp == null)
					{
                        throw new ApplicationException("Uložiště neobsahuje privátní klíč.");
					}
                    Org.BouncyCastle.Pkcs.X509CertificateEntry cert = pk12.GetCertificate(aliasForPrivateKey);
                    certificate = new Certificate(new X509Certificate2(cert.Certificate.GetEncoded()));
                }
			}
			else
			{
                // Store branch: HasPrivateKey only says a key is linked. Reading PrivateKey can
                // throw when the card or token is unavailable, and that case is reported
                // separately from a key that reads as null.
                if (!certificate.InnerCertificate.HasPrivateKey)
                {
					throw new ApplicationException("Certifikát neobsahuje odkaz na privátní klíč.");
				}
				bool exk = true;
				try
				{
                    if (certificate.InnerCertificate.PrivateKey == null)
					{
						exk = false;
					}

				}
				catch
				{
					throw new ApplicationException("Certifikát nemá přístup k privátnímu klíči.\r\nProveďte kontrolu čipové karty (tokenu) nebo externího uložiště.");
				}

				if (!exk)
				{
					throw new ApplicationException("Certifikát neobsahuje odkaz na privátní klíč.");
				}
			}

			// getAlgorithmRSA returns an empty string for any OID it does not list, which makes
			// the next check reject the certificate.
			if (string.IsNullOrEmpty(SignatureAlgorithm))
			{
                SignatureAlgorithm = getAlgorithmRSA(certificate.InnerCertificate.SignatureAlgorithm.Value);
			}

			if (string.IsNullOrEmpty(SignatureAlgorithm))
			{
				throw new ApplicationException("Certifikát obsahuje nepodporovaný algoritmus podpisu.");
			}

			// KeyUsage is compared as text against the flag names, so "NonRepudiation" or
			// "DigitalSignature" must appear in it. A certificate with no key usage at all is
			// rejected.
			if (!string.IsNullOrEmpty(certificate.KeyUsage))
			{
				if (!(certificate.KeyUsage.Contains(X509KeyUsageFlags.NonRepudiation.ToString()) || certificate.KeyUsage.Contains(X509KeyUsageFlags.DigitalSignature.ToString())))
				{
					throw new ApplicationException("Certifikát - 'použití klíče' - neobsahuje možnost digitální podpis.");
				}
			}
			else
			{
				throw new ApplicationException("Certifikát - 'použití klíče' - neobsahuje možnost digitální podpis.");
			}

			// Revocation is left to the CRL loop below, so the chain build only checks trust and
			// validity at the current time. Any status entry aborts, even when Build succeeds.
			X509Chain x509Chain = new X509Chain();
			x509Chain.ChainPolicy.RevocationFlag = X509RevocationFlag.EndCertificateOnly;
			x509Chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
			x509Chain.ChainPolicy.VerificationTime = DateTime.Now;
			x509Chain.ChainPolicy.VerificationFlags = X509VerificationFlags.NoFlag;
			if (!x509Chain.Build(certificate.InnerCertificate) || x509Chain.ChainStatus.Length > 0)
			{
				throw new ApplicationException("Certifikát - '" + x509Chain.ChainStatus[0].Status.ToString() + "' - " + x509Chain.ChainStatus[0].StatusInformation);
			}

			if (x509Chain.ChainElements.Count <= 0)
			{
				throw new ApplicationException("Nepodařilo se načíst kompletní certifikáční cestu.");
			}
			
			// Each chain element is converted to a BouncyCastle certificate and checked against a
			// CRL from its distribution point URLs.
			chain = new Org.BouncyCastle.X509.X509Certificate[x509Chain.ChainElements.Count];
			int cnt = 0;
			Org.BouncyCastle.X509.X509CertificateParser cp = new Org.BouncyCastle.X509.X509CertificateParser();
			foreach (X509ChainElement x509chainel in x509Chain.ChainElements)
			{
				chain[cnt] = cp.ReadCertificate(x509chainel.Certificate.RawData);
				string[] ss = PdfPKCS7.GetCrlURL(chain[cnt]);
				if (ss != null)
				{
					int i = 0;
					// URLs are tried in order until one yields a usable CRL. i counts attempts, so
					// a failure on the last URL throws while earlier failures move on to the next
					// URL. The break after success keeps at most one CRL per certificate.
					foreach (string s in ss)
					{
						i++;
						try
						{
							if (string.IsNullOrEmpty(s))
							{
								continue;
							}

							string crlFulFile = getNameCRLFile(s);
							Org.BouncyCastle.X509.X509Crl x509Crl = null;
							int lgectl1 = 0;

							#region detect exist CRL
							// detect exist CRL
							if (File.Exists(Path.Combine(pathCRLDisk, crlFulFile)))
							{
								// A cached file expires CacheInterval seconds after its last
								// write. For example, with 3600 a file written at 10:00 is reused
								// until 11:00, then deleted and downloaded again.
								if (File.GetLastWriteTime(Path.Combine(pathCRLDisk, crlFulFile)).AddSeconds(configurationUser.configuration.Web.CacheInterval) < DateTime.Now)
								{
									IOTools.IOTools.DeleteFile(Path.Combine(pathCRLDisk, crlFulFile));
								}
								else
								{
									lgectl1 = 0;
									x509Crl = loadCRL(Path.Combine(pathCRLDisk, crlFulFile), ref lgectl1);
									// A cached CRL outside its ThisUpdate to NextUpdate window is
									// deleted and fetched again below.
									if (x509Crl.ThisUpdate > DateTime.UtcNow || x509Crl.NextUpdate.Value < DateTime.UtcNow)
									{
										// manage the situation
										x509Crl = null;
										IOTools.IOTools.DeleteFile(Path.Combine(pathCRLDisk, crlFulFile));
									}
								}
							}
							#endregion

							if (x509Crl == null)
							{
								#region save CRL
								// save CRL
								try
								{
									// RequestTimeout is multiplied by 1000, so 30 becomes 30000. A
									// failed download deletes any partial file before reporting
									// the error.
									new ExtendedWebClient() { Timeout = configurationUser.configuration.Web.RequestTimeout*1000 }.DownloadFile(s, Path.Combine(pathCRLDisk, crlFulFile));
								}
								catch (Exception ex)
								{
									TraceHelper.WriteLine(this, "x", "processCert", ex);
									IOTools.IOTools.DeleteFile(Path.Combine(pathCRLDisk, crlFulFile));
									throw new ApplicationException(string.Format("Seznam odvolaných certifikátu se nepodařilo stahnout.\r\n{0}", ex.Message));
								}
								// loadCRL writes the file size into lgectl1, which ends up in
								// CrlInfo.LongCrl.
								lgectl1 = 0;
								x509Crl = loadCRL(Path.Combine(pathCRLDisk, crlFulFile), ref lgectl1);
								// manage the situation
								if (x509Crl.ThisUpdate > DateTime.UtcNow || x509Crl.NextUpdate.Value < DateTime.UtcNow)
								{
									// A freshly downloaded CRL outside its validity window fails
									// this URL. The general catch below then tries the next URL,
									// or reports the error if this was the last one.
									x509Crl = null;
									if (deleteCRLs)
									{
										IOTools.IOTools.DeleteFile(Path.Combine(pathCRLDisk, crlFulFile));
									}
									throw new ApplicationException("Platnost seznamu odvolaných certifikátů vypršela nebo ještě nenastala.");
								}
								#endregion
							}

							// In temporary mode the file is deleted once parsed. The parsed CRL
							// stays in memory, while PathNameFile still records the deleted path.
							if (deleteCRLs)
							{
								IOTools.IOTools.DeleteFile(Path.Combine(pathCRLDisk, crlFulFile));
							}

							// The CRL is verified with the key of the next chain element, which
							// issued the current certificate. The last element, the root, counts
							// as its own issuer.
							Org.BouncyCastle.X509.X509Certificate crlIssuer = (cnt + 1 < x509Chain.ChainElements.Count) ? cp.ReadCertificate(x509Chain.ChainElements[cnt + 1].Certificate.RawData) : chain[cnt];
							x509Crl.Verify(crlIssuer.GetPublicKey());

							// Revocation throws RevokedException so that its handler rethrows at
							// once instead of trying further URLs.
							if (x509Crl.IsRevoked(chain[cnt]))
							{
								throw new RevokedException("Certifikát byl odvolán.");
							}

							CrlInfo ci = new CrlInfo();
							ci.X509Crl = x509Crl;
							ci.LongCrl = lgectl1;
							ci.Url = s;
							ci.PathNameFile = Path.Combine(pathCRLDisk, crlFulFile);
							ci.ThumbprintCert = x509chainel.Certificate.Thumbprint;
							CRLs.Add(ci);
						}
						catch (RevokedException ex)
						{
							// if revoked
							throw new ApplicationException(ex.Message);
						}
						catch (Exception ex)
						{
							TraceHelper.WriteLine(this, "x", "processCert", ex);
							if (i >= ss.Length)
							{
                                // exception download CRL
								throw new ApplicationException(string.Format("Chyba při stahování seznamu odvolaných certifikátů (CRL).\r\n{0}", ex.Message));
							}
							// other
							continue;
						}
						break;
					}
				}
				cnt++;
			}

            // other verification
			if (oscpAdd && chain.Length >= 2)
			{
                // OCSP is requested for the end certificate, with its direct issuer as the second
                // argument, through the retrying client.
                string oscp_url = PdfPKCS7.GetOCSPURL(Chain[0]);
				if (string.IsNullOrEmpty(oscp_url))
				{
					ocsp = null;
				}
				else
				{
                    OcspRetryClient ocspBc = new OcspRetryClient(Chain[0], Chain[1], oscp_url);
					ocsp = ocspBc.GetEncoded();
				}
			}

			// Test if need provider (smartcard)
			// A key in no named container (Mono's software keys) cannot be reopened by name: a provider
			// rebuilt from its CspKeyContainerInfo would hold a new random key, so the key's own provider signs.
			RSACryptoServiceProvider ownProvider = akp == null ? certificate.InnerCertificate.PrivateKey as RSACryptoServiceProvider : null;
			if (ownProvider != null && string.IsNullOrEmpty(ownProvider.CspKeyContainerInfo.KeyContainerName))
			{
				provider = ownProvider;
			}
			else if (akp == null)
			{
                // For a PKCS#12 key neither branch runs and provider stays null. Otherwise this
                // rebuilds a provider bound to the same named key container, with the
                // UseUserProtectedKey flag set.
                RSACryptoServiceProvider csp = (RSACryptoServiceProvider)certificate.InnerCertificate.PrivateKey;

				if (csp == null)
				{
					throw new ApplicationException("Načtení bližších informací o privátním klíči se nezdařilo.");
				}
                CspParameters paras = new CspParameters();
				paras.ProviderName = csp.CspKeyContainerInfo.ProviderName;
				paras.ProviderType = csp.CspKeyContainerInfo.ProviderType;
                paras.KeyContainerName = csp.CspKeyContainerInfo.KeyContainerName;
				paras.KeyNumber = (int)csp.CspKeyContainerInfo.KeyNumber;
				paras.Flags = CspProviderFlags.UseUserProtectedKey;
                // Software keys held by either of the two named providers of type 1 are reopened
                // under provider type 24 when the digest is neither SHA1 nor MD5. Hardware keys
                // keep their own provider.
                if (SignatureAlgorithm != "SHA1" && SignatureAlgorithm != "MD5" && !csp.CspKeyContainerInfo.HardwareDevice)
				{
					if ((paras.ProviderName.ToUpper().Trim() == "Microsoft Strong Cryptographic Provider".ToUpper() && paras.ProviderType == 1)
						|| (paras.ProviderName.ToUpper().Trim() == "Microsoft Enhanced Cryptographic Provider v1.0".ToUpper() && paras.ProviderType == 1))
					{
						int ProvType = 24; // PROV_RSA_AES;
                        string ProvName = "";
                        // Major version 5 looks for the provider under its Prototype name; every
                        // other system uses the plain name.
                        if (Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major == 5)
						{
							// Environment.OSVersion Microsoft Windows NT 5.1.2600 Service Pack 3
							// Not normaly installed "Microsoft Enhanced RSA and AES Cryptographic Provider (Prototype)"
							ProvName = "Microsoft Enhanced RSA and AES Cryptographic Provider (Prototype)";
						}
						else
						{
							ProvName = "Microsoft Enhanced RSA and AES Cryptographic Provider";
						}
						// Get info
						List<CspInfo> cspInfos = new List<CspInfo>();
						int index = 0;
						int pcbReserved = 0;
						int dwFlags = 0;
						int pdwProvType = 0;
						StringBuilder sbProvName = new StringBuilder();
						int pcbProvName = 0; 
						// The loop ends when the size query fails, which happens past the last
						// provider. index only advances after a name has been read.
						while(CryptEnumProviders(index, pcbReserved, dwFlags, ref pdwProvType, null, ref pcbProvName)) // First call to find out the size of the string we need to allocate
						{
							// Capacity is reset to 200 each round and raised to the reported
							// length plus one when that is larger.
							sbProvName.Capacity = 200;
							if (sbProvName.Capacity < pcbProvName + 1)
							{
								sbProvName.Capacity = pcbProvName + 1;
                            }
							if (CryptEnumProviders(index, pcbReserved, dwFlags, ref pdwProvType, sbProvName, ref pcbProvName)) // Second call to get the actual string, start from 0 e.g. PROV_RSA_FULL
							{
								CspInfo cspInfo = new CspInfo();
							    cspInfo.ProvName = sbProvName.ToString();
								cspInfo.ProvType = pdwProvType;
								cspInfos.Add(cspInfo);
								index++;
							}
						}
						// end info
						paras.ProviderName = null;
						foreach (CspInfo csp1 in cspInfos)
						{
							if (csp1.ProvName.ToUpper().Trim() == ProvName.ToUpper().Trim() && csp1.ProvType == ProvType)
							{
								paras.ProviderName = csp1.ProvName;
								paras.ProviderType = csp1.ProvType;
								break;
							}
						}
						if (string.IsNullOrEmpty(paras.ProviderName))
						{
							throw new ApplicationException(string.Format("Není nainstalovaný CSP '{0}'.", ProvName));
						}
					}
				}

                // The PIN is passed as KeyPassword only for hardware keys with a non-empty PIN; in
                // every other case no password is supplied.
                if (!String.IsNullOrEmpty(password) && csp.CspKeyContainerInfo.HardwareDevice)
                {
                    // smartcard is ok
                    System.Security.SecureString ss = new System.Security.SecureString();
                    foreach (char c in password.ToCharArray())
                    {
                        ss.AppendChar(c);
                    }
                    paras.KeyPassword = ss;
                }
				provider = new RSACryptoServiceProvider(paras);
			}

			TraceHelper.WriteLine(this, "-", "processCert");
		}

		/// <summary>
		/// Maps the listed signature OIDs to the digest names used elsewhere; two different OIDs
		/// both give SHA1. Any other OID yields an empty string.
		/// </summary>
		private string getAlgorithmRSA(string oid)
		{
			string result = "";
			switch (oid)
			{
				case "1.2.840.113549.1.1.4":
					result = "MD5";
					break;
				case "1.2.840.113549.1.1.5":
					result = "SHA1";
					break;
				case "1.3.14.3.2.29":
					result = "SHA1";
					break;
				case "1.2.840.113549.1.1.11":
					result = "SHA256";
					break;
				case "1.2.840.113549.1.1.12":
					result = "SHA384";
					break;
				case "1.2.840.113549.1.1.13":
					result = "SHA512";
					break;
				default:
					break;
			}

			return result;
		}

		private string getNameCRLFile(string url)
		{
			StringBuilder sbNameFull = new StringBuilder();
            if (deleteCRLs)
            {
                sbNameFull.Append(Guid.NewGuid().ToString() + ".crl");
            }
            else
            {
                sbNameFull.Append(Environment.MachineName + "_");

                foreach (char c in url.ToCharArray())
                {
                    bool boolNameFileName = true;
                    foreach (char c1 in Path.GetInvalidFileNameChars())
                    {
                        if (c1 == c)
                        {
                            boolNameFileName = false;
                            break;
                        }
                    }
                    if (boolNameFileName == false)
                    {
                        sbNameFull.Append('_');
                    }
                    else
                    {
                        sbNameFull.Append(c);
                    }
                }
            }

			return sbNameFull.ToString();
		}

		/// <summary>
		/// Parses a DER CRL from disk and reports its size in bytes through longCrl. A file that
		/// cannot be read or parsed is deleted and the exception rethrown, so a corrupt cache entry
		/// is not reused.
		/// </summary>
		private Org.BouncyCastle.X509.X509Crl loadCRL(string crlPath, ref int longCrl)
		{
			Org.BouncyCastle.X509.X509Crl x509crl;
			try
			{
				byte[] crl = File.ReadAllBytes(crlPath);
				longCrl = crl.Length;
				x509crl = new Org.BouncyCastle.X509.X509Crl(Org.BouncyCastle.Asn1.X509.CertificateList.GetInstance(Org.BouncyCastle.Asn1.Asn1Object.FromByteArray(crl)));
			}
			catch (Exception ex)
			{
				TraceHelper.WriteLine(this, "x", "loadCRL", ex);
				IOTools.IOTools.DeleteFile(crlPath);
				throw ex;
			}

			return x509crl;
		}

        /// <summary>
        /// An empty URL clears the timestamp client. The other two overloads behave the same way
        /// and only pass extra arguments to TSAClientBouncyCastle.
        /// </summary>
        internal void AddTsa(string tsaURL, string tsaLogin, string tsaPwd)
        {
            if (string.IsNullOrEmpty(tsaURL))
            {
                tsc = null;
            }
            else
            {
                tsc = new TSAClientBouncyCastle(tsaURL, tsaLogin, tsaPwd);
            }
        }

        internal void AddTsa(string tsaURL, string tsaLogin, string tsaPwd, string tsaSubjectSerialNumber)
        {
            if (string.IsNullOrEmpty(tsaURL))
            {
                tsc = null;
            }
            else
            {
                tsc = new TSAClientBouncyCastle(tsaURL, tsaLogin, tsaPwd, tsaSubjectSerialNumber);
            }
        }

        internal void AddTsa(string tsaURL, string tsaLogin, string tsaPwd, string tsaSubjectSerialNumber, string token)
        {
            if (string.IsNullOrEmpty(tsaURL))
            {
                tsc = null;
            }
            else
            {
                tsc = new TSAClientBouncyCastle(tsaURL, tsaLogin, tsaPwd, tsaSubjectSerialNumber, token);
            }
        }
	}

	/// <summary>
	/// Marks revocation so the CRL loop can tell it apart from download or parse errors and stop at
	/// once.
	/// </summary>
	internal class RevokedException : ApplicationException
	{
		internal RevokedException(string message)
			: base(message)
		{

		}
	}

    /// <summary>
    /// One CRL used during validation: its source URL, file path, parsed CRL, size in bytes, and
    /// the thumbprint of the certificate checked against it.
    /// </summary>
    internal class CrlInfo
    {
        internal string Url;
        internal string PathNameFile;
        internal Org.BouncyCastle.X509.X509Crl X509Crl;
        internal int LongCrl;
        internal string ThumbprintCert;
    }

    /// <summary>
    /// Name and type of one installed provider as returned by CryptEnumProviders.
    /// </summary>
    internal class CspInfo
    {
        internal string ProvName;
        internal int ProvType;
    }
}
