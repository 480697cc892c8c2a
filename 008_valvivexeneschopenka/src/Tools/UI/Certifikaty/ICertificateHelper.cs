using System;
using VALVIVEX.Tools.Certificates;
using valvivex.lib.Certificates;

namespace valvivex.eneschopenka.Tools.UI.Certifikaty
{
    /// <summary>
    /// Výběr certifikátu v dialogu (okno vlastníka jako HWND, 0 bez vlastníka).
    /// </summary>
    public interface ICertificateHelper
    {
        Certificate SelectCertificate(CertificateCollection certificateCollection, ICertificateInfo preferredCertificate, Int32 dlgOwnerHandle);

        Certificate SelectCertificateFromPersonalStore(ICertificateInfo preferredCertificate, string caption, Int32 dlgOwnerHandle);
    }
}
