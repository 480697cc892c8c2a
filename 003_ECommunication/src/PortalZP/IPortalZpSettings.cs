/*
 * COM-visible portal settings with the same layout as IPortalPvzpSettings: entries per HIC code
 * and matching save and load pairs for a file, a COM stream, a managed stream and XML. It adds
 * authentication settings: a CNG provider warning switch, the authentication type, the SMS login
 * and a collection of SMS authentication tickets. The SMS password is obsolete and gives a
 * compiler warning naming its replacement.
 */
using System;
using System.Runtime.InteropServices;

using valvivex.lib.Certificates;

using VALVIVEX.Tools;
using IStream = System.Runtime.InteropServices.ComTypes.IStream;
using VALVIVEX.Tools.XML;

using IO = System.IO;

namespace ECommunication.PortalZP
{
    [Guid("EDC8C112-460F-48d3-B259-7CB808F067C9")]
    [ComVisible(true)]
    public interface IPortalZpSettings
    {
        IPortalZpSpecificSettings GetOrCreateSpecificPortalSettings(string hicCode);

        IPortalZpSpecificSettingsCollection SpecificSettings { get; }

        IXmlPersist GetPersistor();

        void SaveToFile(string filePath);
        void SaveToComStream(IStream stream);
        /// <summary>
        /// IO is an alias of System.IO, so this method and LoadFromStream take a managed stream,
        /// while the ComStream pair takes the COM IStream.
        /// </summary>
        void SaveToStream(IO.Stream stream);
        string ToXml();

        void LoadFromFile(string filePath);
        void LoadFromComStream(IStream stream);
        void LoadFromStream(IO.Stream stream);
        void FromXml(string xml);

        bool SuppressCngProviderWarning { get; set; }
        PortalZPAuthenticationType AuthenticationType { get; set; }
        string SmsAuthenticationLogin { get; set; }

        /// <summary>
        /// For backward compatibility only. Use ApplicationSettings.AlcatrazService instead.
        /// </summary>
        [Obsolete("For backward compatibility only. Use ApplicationSettings.AlcatrazService instead.")]
        string SmsAuthenticationPassword { get; set; }

        ISmsAuthenticationTicketCollection SmsAuthenticationTickets { get; }
    }
}
