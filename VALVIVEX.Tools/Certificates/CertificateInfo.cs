using System;

namespace VALVIVEX.Tools.Certificates
{
    /// <summary>
    /// Informace o certifikátu.
    /// </summary>
    public class CertificateInfo : ICertificateInfo
    {
        /// <summary>
        /// Vydavatel certifikátu.
        /// </summary>
        public string Issuer { get; set; }

        /// <summary>
        /// Sériové číslo certifikátu.
        /// </summary>
        public string SerialNumber { get; set; }

        /// <summary>
        /// Inicializuje novou instanci certifikátu.
        /// </summary>
        /// <param name="issuer">Vydavatel certifikátu.</param>
        /// <param name="serialNumber">Sériové číslo certifikátu.</param>
        public CertificateInfo(string issuer, string serialNumber)
        {
            if (string.IsNullOrEmpty(issuer))
                throw new ArgumentNullException("issuer");

            if (string.IsNullOrEmpty(serialNumber))
                throw new ArgumentNullException("serialNumber");

            Issuer = issuer;
            SerialNumber = serialNumber;
        }
    }
}
