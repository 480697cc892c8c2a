/*
 * COM-visible settings for a portal, holding one specific entry per HIC code. Entries are reached
 * through the SpecificSettings collection or through GetOrCreateSpecificPortalSettings.
 * Persistence comes in matching save and load pairs for a file path, a COM IStream, a managed
 * System.IO.Stream and an XML string. The IStream alias points at the ComTypes interface, so the
 * ComStream pair accepts COM streams directly.
 */
using System;
using System.Runtime.InteropServices;
using IStream = System.Runtime.InteropServices.ComTypes.IStream;
using VALVIVEX.Tools.XML;

namespace ECommunication.PVZP
{
    [ComVisible(true)]
    [Guid("AF688A59-030B-41F3-815F-6E099B7A74F0")]
    public interface IPortalPvzpSettings
    {
        IPortalPvzpSpecificSettings GetOrCreateSpecificPortalSettings(string hicCode);

        IPortalPvzpSpecificSettingsCollection SpecificSettings { get; }

        IXmlPersist GetPersistor();

        void SaveToFile(string filePath);
        void SaveToComStream(IStream stream);
        void SaveToStream(System.IO.Stream stream);
        string ToXml();

        void LoadFromFile(string filePath);
        void LoadFromComStream(IStream stream);
        void LoadFromStream(System.IO.Stream stream);
        void FromXml(string xml);

        /// <summary>
        /// For backward compatibility only. Password saving ability is based on ApplicationSettings.AlcatrazService existence.
        /// </summary>
        [Obsolete("For backward compatibility only. Password saving ability is based on ApplicationSettings.AlcatrazService existence.")]
        bool AllowRememberPassword { get; set; }
    }
}
