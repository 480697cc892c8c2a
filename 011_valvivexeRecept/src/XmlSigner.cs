using System;
using System.Xml;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Security.Cryptography;

namespace valvivex.eRecept
{
	public class XmlSigner
	{
		/// <summary>
		/// Metoda zapíše podpis xml dokumentu pomocí vrácené instance certifikátu.
		/// Instance certifikátu obsahuje RSA klíč a certifikát s jeho informacemi
		/// </summary>
		/// <param name="doc">Xml dokument.</param>
		/// <param name="certificateInfo">Instance certifikátu.</param>
		public static void SignXml( XmlDocument doc, ICertificateInfo certificateInfo )
		{
			TraceHelper.WriteLine(null,"+","SignXml");
			CertificateWrapper cert = null;
			try
			{
				cert = new CertificateWrapper( certificateInfo );
			}
			catch( ApplicationException ) { throw; }	// někde výš už se vyplivne dialog s chybou, měli bychom ji tedy dále propsat
			catch( Exception ex )
			{
				// někde výš už se vyplivne dialog s chybou, pokud se chyba určila správně; dále už ji necháme prokouknout, ale poměrně libovolně
				TraceHelper.WriteLine(null,"*","SignXml",ex.Message); // nemažeme v aplikaci
			}

			// cert stays null when the constructor threw something other than
			// ApplicationException, which was only traced; this turns that case into an
			// ApplicationException too.
			if( cert?.RSAkey == null ) // už zahlášeno někde výš
			{
				TraceHelper.WriteLine(null,"*","SignXml","RSAkey v XmlSigner je null.");
				throw new ApplicationException("RSAkey v XmlSigner je null.");
			}

			// podepsaný xml
			SignedXml signedXml = new SignedXml( doc );


			// nastavení klíče pro podepsání
			signedXml.SigningKey = cert.RSAkey;

			// informace o klíči
			TraceHelper.WriteLine(null,"","SignXml","keyInfo ");
			KeyInfo keyInfo = new KeyInfo();
			KeyInfoX509Data clause = new KeyInfoX509Data( cert.Certifikat );

			// The issuer and serial number are written into KeyInfo as well as the certificate
			// itself.
			clause.AddIssuerSerial( cert.Certifikat.Issuer, cert.Certifikat.GetSerialNumberString() );

			// přidání údajů o certifikátu
			keyInfo.AddClause( clause );
			signedXml.KeyInfo = keyInfo;


			TraceHelper.WriteLine(null,"","SignXml","CryptoConfig.AddAlgoritm ");
			// Registers the RSA-SHA256 description so SignedXml can resolve this signature method
			// URI. It must run before ComputeSignature.
			CryptoConfig.AddAlgorithm(typeof(RSAPKCS1SHA256SignatureDescription),"http://www.w3.org/2001/04/xmldsig-more#rsa-sha256");

			//nastavení signature method
			signedXml.SignedInfo.SignatureMethod = "http://www.w3.org/2001/04/xmldsig-more#rsa-sha256";

			// nastavení Reference
			Reference reference = new Reference();
			reference.DigestMethod = "http://www.w3.org/2001/04/xmlenc#sha256";
			// An empty Uri makes the reference cover the whole document.
			reference.Uri = "";

			// pro podepisovaný element se definuje transformace
			// signing specific elements a signing the sign element je zde vysvětloneno
			// http://blogs.msdn.com/shawnfa/archive/2004/02/19/75640.aspx#75689

			// poslední transformací je XmlDsigEnvelopedSignatureTransform
			// 'The signed element does not include the <Signature>.'
			TraceHelper.WriteLine(null,"","SignXml","transformations ");
			// The signature is placed inside the document it signs, so the enveloped transform
			// keeps the Signature element out of the digest. Without it, verification would fail.
			XmlDsigEnvelopedSignatureTransform env = new XmlDsigEnvelopedSignatureTransform();
			reference.AddTransform( env );

			// přidání reference
			signedXml.AddReference( reference );

			// výpočet
			TraceHelper.WriteLine(null,"","SignXml","computeSignature ");
			signedXml.ComputeSignature();

			// vyzvednutí signature
			TraceHelper.WriteLine(null,"","SignXml","GetXml ");
			// The signature element is appended as the last child of the root only after
			// ComputeSignature.
			XmlElement xmlDigitalSignature = signedXml.GetXml();

			// přidání signature na konec doc
			doc.DocumentElement.AppendChild( xmlDigitalSignature );
			TraceHelper.WriteLine(null,"-","SignXml");
		}
	}
}
