/*
 * Declares the COM-visible contract for the whole portal configuration. It holds a common section
 * and one read-only settings object per portal. It also has matching save and load methods over
 * files, COM streams, .NET streams and XML strings, so one settings graph can be moved through any
 * of these media.
 */
using System;
using System.Runtime.InteropServices;
using VALVIVEX.Tools.Certificates;
using VALVIVEX.Tools.XML;
using ECommunication.PortalZP;
using ECommunication.PVZP;
using ECommunication.SOLBEDEX;
using ECommunication.VZP;
using IStream = System.Runtime.InteropServices.ComTypes.IStream;

namespace ECommunication
{
    [ComVisible(true)]
    [Guid("6C3F9B21-8D5E-4A7C-B2E0-1F4D6A8C0E35")]
    public interface IPortalSettings
    {
        ICommonSettings CommonSettings { get; }
        IPortalZpSettings PortalZpSettings { get; }
        IPortalSolbedexSettings PortalSolbedexSettings { get; }
        IPortalVzpSettings PortalVzpSettings { get; }
        IPortalPvzpSettings PortalPvzpSettings { get; }

        IXmlPersist GetPersistor();
        void SaveToFile(string filePath);
        /// <summary>
        /// The COM IStream overloads sit beside the System.IO.Stream ones because COM clients
        /// cannot hand over a .NET stream object.
        /// </summary>
        void SaveToComStream(IStream stream);
        void SaveToStream(System.IO.Stream stream);
        string ToXml();
        void LoadFromFile(string filePath);
        void LoadFromComStream(IStream stream);
        void LoadFromStream(System.IO.Stream stream);
        void FromXml(string xml);

        Certificate[] GetExpiringCertificates(DateTime expirationTime);
        int MovePasswordsToAlcatraz();
    }
}
