/*
 * Supplies SignedXml with the key, digest, formatter and deformatter types for RSA PKCS#1 v1.5
 * signatures over SHA-256.
 */
using System.Security.Cryptography;

namespace valvivex.eRecept
{
    /// <summary>
    /// Podpis RSA PKCS#1 s SHA-256 pro SignedXml (http://www.w3.org/2001/04/xmldsig-more#rsa-sha256).
    /// </summary>
    public class RSAPKCS1SHA256SignatureDescription : SignatureDescription
    {
        public RSAPKCS1SHA256SignatureDescription()
        {
            KeyAlgorithm = typeof(RSA).FullName;
            // SHA256Managed computes the digest that the formatter then signs.
            DigestAlgorithm = typeof(SHA256Managed).FullName;
            FormatterAlgorithm = typeof(RSAPKCS1SignatureFormatter).FullName;
            DeformatterAlgorithm = typeof(RSAPKCS1SignatureDeformatter).FullName;
        }

        public override AsymmetricSignatureFormatter CreateFormatter(AsymmetricAlgorithm key)
        {
            var formatter = new RSAPKCS1SignatureFormatter(key);
            // The hash algorithm must be set so the formatter embeds the SHA-256 identifier that
            // matches the digest set above. The deformatter sets the same for verification.
            formatter.SetHashAlgorithm("SHA256");
            return formatter;
        }

        public override AsymmetricSignatureDeformatter CreateDeformatter(AsymmetricAlgorithm key)
        {
            var deformatter = new RSAPKCS1SignatureDeformatter(key);
            deformatter.SetHashAlgorithm("SHA256");
            return deformatter;
        }
    }
}
