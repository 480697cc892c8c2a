/*
 * Single warning kinds numbered 0 to 3, not bit values like CertificateValidationEnum.
 */
using System.Runtime.InteropServices;

namespace ECommunication
{
    /// <summary>
    /// Druh upozorneni na certifikat.
    /// </summary>
    [ComVisible(true)]
    [Guid("C2F4D6E8-0A3B-4C7D-9F1E-3B5D7F9A2C46")]
    public enum CertificateWarningTypeEnum
    {
        Expired,
        WillExpireSoon,
        TestCertificate,
        QualifiedCertificate,
    }
}
