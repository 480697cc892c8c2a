/*
 * Bit flags choosing which certificate warnings to search for; the combined members are unions,
 * e.g. Expiration is 1|2 = 3 and ALL is 15.
 */
using System;
using System.Runtime.InteropServices;

namespace ECommunication
{
    /// <summary>
    /// Ktera upozorneni na certifikat se maji hledat.
    /// </summary>
    [Flags]
    [ComVisible(true)]
    [Guid("B1E3C5D7-9F2A-4B6C-8E0D-2A4C6E8F1B35")]
    public enum CertificateValidationEnum
    {
        None = 0,
        Expired = 1,
        WillExpireSoon = 2,
        TestCertificate = 4,
        QualifiedCertificate = 8,
        Expiration = Expired | WillExpireSoon,
        ExpirationAndTest = Expiration | TestCertificate,
        ALL = ExpirationAndTest | QualifiedCertificate,
    }
}
