using System;

namespace valvivex.eNeschopenka.dto
{
    /// <summary>
    /// Údaje o certifikátu uživatele z userXml (vydavatel, sériové číslo, otisk, PIN)
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class CertificateInfo : ICertificateInfo, IDisposable
    {
        public string Issuer { get; set; }
        public string SerialNumber { get; set; }
        public string HashString { get; set; }
        public string Pin { get; set; }

        public void Dispose()
        {
            Pin = null;
        }
    }
}
