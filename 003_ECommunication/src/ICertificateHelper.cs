/*
 * Exposes certificate handling to COM clients. A Certificate can be loaded from a file, a .NET
 * stream, a COM IStream, a byte array or an X509Certificate, or picked in a dialog from a given
 * collection or the personal store. Certificates can also be added to, removed from, listed in or
 * found by digest in the personal store.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using valvivex.lib.Certificates;
using VALVIVEX.Tools.Certificates;
using IStream = System.Runtime.InteropServices.ComTypes.IStream;

namespace ECommunication
{
    [ComVisible(true)]
    [Guid("A93C6E15-2B8D-4F0A-9C7E-3D5B1F8A6C42")]
    public interface ICertificateHelper
    {
        /// <summary>
        /// The dialog owner is passed as Int32 rather than IntPtr, so COM callers hand over a
        /// window handle as a plain integer.
        /// </summary>
        Certificate SelectCertificate(CertificateCollection certificateCollection, ICertificateInfo preferredCertificate, Int32 dlgOwnerHandle);
        Certificate SelectCertificateFromPersonalStore(ICertificateInfo preferredCertificate, Int32 dlgOwnerHandle);
        Certificate LoadCertificateFromFile(string filePath);
        Certificate LoadCertificateFromStream(Stream stream);
        /// <summary>
        /// IStream here is the COM stream alias imported above, not the System.IO.Stream of the
        /// previous overload.
        /// </summary>
        Certificate LoadCertificateFromComStream(IStream stream);
        Certificate CertificateFromByteArray(Byte[] buffer);
        void AddCertificateToPersonalStore(Certificate certificate);
        void RemoveCertificateFromPersonalStore(ICertificateInfo certificateInfo);
        CertificateCollection LoadCertificatesFromPersonalStore();
        CertificateInfo CreateCertificateInfo(string issuer, string serialNumber);
        Certificate CertificateFromX509Certificate(X509Certificate certificate);
        Certificate FindCertificateInPersonalStoreByDigest(string digest);
    }
}
