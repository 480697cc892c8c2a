/*
 * One portal entry: portal URL, trusted HTTPS certificate digest and user name, with its own XML
 * persistor. Password is marked obsolete, so code that uses it gets a compiler warning naming the
 * replacement.
 */
using System;
using System.Runtime.InteropServices;
using VALVIVEX.Tools.XML;

namespace ECommunication.PVZP
{
    [ComVisible(true)]
    [Guid("C69E7936-8F62-4ED9-9DEB-9D6146BCD1A8")]
    public interface IPortalPvzpSpecificSettings
    {
        IXmlPersist GetPersistor();

        string PortalURL { get; set; }
        string TrustedHttpsCertificateDigest { get; set; }

        string User { get; set; }
        /// <summary>
        /// For backward compatibility only. Use ApplicationSettings.AlcatrazService instead.
        /// </summary>
        [Obsolete("For backward compatibility only. Use ApplicationSettings.AlcatrazService instead.")]
        string Password { get; set; }
    }
}
