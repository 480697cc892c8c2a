/*
 * Groups the module's shared settings sections behind one COM interface: book of submissions,
 * mailbox messages, batch export and a collection of specific settings looked up by hicCode. It
 * declares matching save and load pairs for a file, a COM IStream, a .NET stream and an XML
 * string.
 */
using System;
using System.Runtime.InteropServices;
using VALVIVEX.Tools.XML;
using ECommunication.BatchExport;
using ECommunication.BookOfSubmissions;
using ECommunication.Mailboxes;
using IStream = System.Runtime.InteropServices.ComTypes.IStream;

namespace ECommunication
{
    [ComVisible(true)]
    [Guid("B5D1E7F3-2A4C-4E8B-9F61-0C3A5B7D9E24")]
    public interface ICommonSettings
    {
        IBookOfSubmissionsSettings BookOfSubmissionsSettings { get; }
        IMailboxMessageSettings MailboxMessageSettings { get; }
        IBatchExportSettings BatchExportSettings { get; }
        ISpecificSettingsCollection SpecificSettings { get; }
        ISpecificSettings GetOrCreateSpecificSettings(string hicCode);

        IXmlPersist GetPersistor();
        void SaveToFile(string filePath);
        void SaveToComStream(IStream stream);
        void SaveToStream(System.IO.Stream stream);
        string ToXml();
        void LoadFromFile(string filePath);
        void LoadFromComStream(IStream stream);
        void LoadFromStream(System.IO.Stream stream);
        void FromXml(string xml);
    }
}
