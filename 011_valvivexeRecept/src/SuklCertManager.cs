/*
 * Checks, renews and installs the client SSL certificate with the SÚKL certificate service. Each
 * public call gets a SuklCertCom from Com, which picks the live or test address, finds the current
 * certificate in the local store by its thumbprint and appends that thumbprint to the URL.
 * GetNewSSLCertificate chains the steps: it requests a new certificate, lists the issued ones,
 * downloads the first to a temporary .pfx and imports it with SaveCertToStore.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using VALVIVEX.Tools.Exceptions;

namespace valvivex.eRecept
{
    /// <summary>
    /// Správa SSL certifikátu pro SÚKL přes SuklCertCom. Adresa je appSettings SuklCertUrl
    /// (testovací SuklCertTestUrl, také pro záporné serverID) + "/" + otisk SSL certifikátu.
    /// </summary>
    [ComVisible(false)]
    class SuklCertManager
    {
        /// <summary>
        /// Najde certifikát v seznamu SÚKL: OK, když je mezi platnými nebo končícími; canBeNew říká,
        /// zda lze vydat nový.
        /// </summary>
        public SuklCertResult VerifySSLCertificateValidity(string sslCertificateHash, string serverID, ref bool canBeNew, ref DateTime validTo, bool test)
        {
            var list = Com(sslCertificateHash, serverID, test).GetCertList();
            // canBeNew is set before the search, so it is filled even when FAIL is returned.
            canBeNew = list.lzePrevydat;
            // Valid and expiring certificates are merged and compared case-insensitively. validTo
            // is left untouched on FAIL.
            var platny = list.platneCertifikaty.Select(c => new { c.certifikatID, c.platnostDo })
                .Concat(list.konciciCertifikaty.Select(c => new { c.certifikatID, c.platnostDo }))
                .FirstOrDefault(c => string.Equals(c.certifikatID, sslCertificateHash, StringComparison.OrdinalIgnoreCase));
            if (platny == null)
                return SuklCertResult.FAIL;
            validTo = platny.platnostDo;
            return SuklCertResult.OK;
        }

        public SuklCertResult SSLCertificateValidityShift(string sslCertificateHash, string serverID, DateTime newValidTo)
        {
            // Com is called with test=true, so this call always uses SuklCertTestUrl.
            return Com(sslCertificateHash, serverID, true).ShiftCertValidity(newValidTo) ? SuklCertResult.OK : SuklCertResult.FAIL;
        }

        /// <summary>
        /// Požádá o nový certifikát, stáhne jej (PKCS#12 s heslem newCertPassword) do dočasného
        /// souboru a uloží do úložiště; vrátí jeho otisk a cestu.
        /// </summary>
        public SuklCertResult GetNewSSLCertificate(string sslCertificateHash, string newCertPassword, string serverID, bool autoShowExceptions, ref string newSSLCertificateHash, ref string newSSLCertificateFilePath)
        {
            var com = Com(sslCertificateHash, serverID, false);
            if (!com.RequestForNewCert(newCertPassword))
                return SuklCertResult.FAIL;
            // Only the first issued certificate is taken. An empty list after a successful request
            // throws instead of returning FAIL.
            var novy = com.GetCertList().vydavaneCertifikaty.FirstOrDefault();
            if (novy == null)
                throw new UserException("Server 'SUKL' nevydal nový certifikát.");
            // The file is named after the certificate ID in the user's temp folder, e.g. ID abc
            // gives %TEMP%\abc.pfx.
            string file = Path.Combine(Path.GetTempPath(), novy.certifikatID + ".pfx");
            if (!com.NewCertDownload(novy.certifikatID, file))
                return SuklCertResult.FAIL;
            newSSLCertificateHash = SaveCertToStore(file, newCertPassword);
            // This marker from SaveCertToStore means the file could not be opened with the
            // password. The hash is cleared and the path is left unset.
            if (newSSLCertificateHash == "??????")
            {
                newSSLCertificateHash = "";
                return SuklCertResult.FAILPASSWORD;
            }
            newSSLCertificateFilePath = file;
            return SuklCertResult.OK;
        }

        /// <summary>
        /// Uloží PKCS#12 do osobního úložiště uživatele a vrátí otisk; při chybném hesle "??????".
        /// </summary>
        public string SaveCertToStore(string sslCertificateFilePath, string certPassword)
        {
            X509Certificate2 cert;
            try
            {
                // PersistKeySet with UserKeySet keeps the private key in the current user's key
                // store after this object is gone, so the added store entry stays usable.
                cert = new X509Certificate2(sslCertificateFilePath, certPassword, X509KeyStorageFlags.PersistKeySet | X509KeyStorageFlags.UserKeySet);
            }
            catch (CryptographicException e)
            {
                // Any CryptographicException while opening the file is traced and turned into the
                // marker, not rethrown.
                TraceHelper.WriteLine(this, "x", "SaveCertToStore", e);
                return "??????";
            }
            var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            try
            {
                store.Add(cert);
            }
            finally
            {
                // The store is closed even when Add throws.
                store.Close();
            }
            return cert.Thumbprint;
        }

        private SuklCertCom Com(string sslCertificateHash, string serverID, bool test)
        {
            // A serverID starting with '-' after trimming, such as "-1", forces the test address,
            // in line with the negative test server types.
            test |= serverID?.Trim().StartsWith("-") == true;
            string url = ConfigurationManager.AppSettings[test ? "SuklCertTestUrl" : "SuklCertUrl"];
            if (string.IsNullOrEmpty(url))
                throw new UserException("Není nastavena adresa serveru 'SUKL' pro certifikáty (" + (test ? "SuklCertTestUrl" : "SuklCertUrl") + ").");
            // A null hash becomes an empty string for the lookup, and in the URL concatenation a
            // null adds nothing as well.
            var cert = new CertStore().GetCertificateFromStore(new CertificateInfo { HashString = sslCertificateHash ?? "" });
            // TrimEnd prevents a double slash: a base URL ending in '/' followed by hash h gives
            // exactly one '/' before h.
            return new SuklCertCom(url.TrimEnd('/') + "/" + sslCertificateHash, cert);
        }
    }
}
