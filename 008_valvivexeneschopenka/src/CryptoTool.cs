/*
 * Searches the current user's personal certificate store for a certificate with a private key that
 * matches one of an enveloped message's recipients. It returns that certificate in a one-item
 * collection together with the matching recipient, so both can be handed to decryption. The
 * recipients are tried in order and the first usable match ends the search. The store is opened
 * read-only and is closed on every path out.
 */
namespace valvivex.eneschopenka
{
    using System.Security.Cryptography.Pkcs;
    using System.Security.Cryptography.X509Certificates;
    using System.Security.Cryptography.Xml;

    /// <summary>
    /// Kryptografické pomůcky pro zprávy ČSSZ.
    /// </summary>
    public class CryptoTool
    {
        /// <summary>
        /// Najde v osobním úložišti uživatele certifikát s privátním klíčem, kterému je obálka určena; vrátí ho
        /// v kolekci i s příjemcem. Bez nalezeného certifikátu je příjemce null (dešifruje se podle úložiště).
        /// </summary>
        public static void CreateDecryptStore(RecipientInfoCollection recipientInfos, out X509Certificate2Collection certificateCollection, out RecipientInfo recipientInfo)
        {
            // Both outputs are set before the search, so a caller with no match gets an empty
            // collection and a null recipient rather than unassigned values.
            certificateCollection = new X509Certificate2Collection();
            recipientInfo = null;
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            // The finally block closes this store, including after the early return and when Find
            // throws.
            store.Open(OpenFlags.ReadOnly);
            try
            {
                foreach (RecipientInfo ri in recipientInfos)
                {
                    X509Certificate2Collection found = null;
                    if (ri.RecipientIdentifier.Type == SubjectIdentifierType.IssuerAndSerialNumber)
                    {
                        X509IssuerSerial issuerSerial = (X509IssuerSerial)ri.RecipientIdentifier.Value;
                        // Find receives only the serial number from the issuer-and-serial pair.
                        // Passing validOnly false also returns certificates that fail chain
                        // validation.
                        found = store.Certificates.Find(X509FindType.FindBySerialNumber, issuerSerial.SerialNumber, false);
                    }
                    else if (ri.RecipientIdentifier.Type == SubjectIdentifierType.SubjectKeyIdentifier)
                    {
                        found = store.Certificates.Find(X509FindType.FindBySubjectKeyIdentifier, (string)ri.RecipientIdentifier.Value, false);
                    }
                    // Recipient identifiers of any other type leave found null, so that recipient
                    // is skipped.
                    if (found == null)
                    {
                        continue;
                    }
                    foreach (X509Certificate2 cert in found)
                    {
                        // Only a certificate holding a private key can decrypt, so a match without
                        // one is passed over and the search goes on.
                        if (cert.HasPrivateKey)
                        {
                            certificateCollection.Add(cert);
                            recipientInfo = ri;
                            return;
                        }
                    }
                }
            }
            finally
            {
                store.Close();
            }
        }
    }
}
