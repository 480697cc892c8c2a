/*
 * One portal entry, with a get-only HicCode stored on the entry itself. It also holds signing
 * certificate info, the portal URL, a response signature certificate URL and a trusted HTTPS
 * certificate digest, plus its own XML persistor.
 */
using System;
using System.Runtime.InteropServices;

using valvivex.lib.Certificates;

using VALVIVEX.Tools;
using VALVIVEX.Tools.XML;

namespace ECommunication.PortalZP
{
    [Guid("C4444134-B21B-493f-96B7-18AD9556CF16")]
    [ComVisible(true)]
    public interface IPortalZpSpecificSettings
    {
        IXmlPersist GetPersistor();

        string HicCode { get; }

        ICertificateInfo SigningCertificateInfo { get; set; }

        string PortalURL { get; set; }
        string ResponseSignatureCertificateURL { get; set; }
        string TrustedHttpsCertificateDigest { get; set; }
    }
}
