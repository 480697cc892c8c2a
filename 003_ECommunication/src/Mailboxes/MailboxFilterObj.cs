/*
 * Holds one mailbox filter entry and converts arrays of entries to and from a MailboxFilters XML
 * fragment. Writing omits null MailboxID or HICCode attributes but always writes
 * IncludeEmptyMailboxes. Reading restores absent attributes as null or false, so an array survives
 * a round trip unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Runtime.InteropServices;

namespace ECommunication.Mailboxes
{
    [Serializable]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class MailboxFilterObj : IMailboxFilter
    {
        public string MailboxID { get; set; }
        public string HICCode { get; set; }
        public bool IncludeEmptyMailboxes { get; set; }

        /// <summary>
        /// Filtry schranek jako XML (ulozeny filtr zprav): element MailboxFilters s elementy MailboxFilter.
        /// </summary>
        public static string MailboxFilterArrayToXml(IMailboxFilter[] filters, bool indent)
        {
            // XElement ignores null content, so a null MailboxID adds no attribute. An empty
            // filters array yields an empty MailboxFilters element, and a null array makes Select
            // throw.
            XElement root = new XElement("MailboxFilters", filters.Select(f => new XElement("MailboxFilter",
                f.MailboxID == null ? null : new XAttribute("MailboxID", f.MailboxID),
                f.HICCode == null ? null : new XAttribute("HICCode", f.HICCode),
                new XAttribute("IncludeEmptyMailboxes", XmlConvert.ToString(f.IncludeEmptyMailboxes)))));
            // With indent false the output is one line, e.g. <MailboxFilters><MailboxFilter
            // IncludeEmptyMailboxes="false" /></MailboxFilters>.
            return root.ToString(indent ? SaveOptions.None : SaveOptions.DisableFormatting);
        }

        public static IMailboxFilter[] MailboxFilterArrayFromXml(string xml)
        {
            List<IMailboxFilter> filters = new List<IMailboxFilter>();
            // Only direct MailboxFilter children are read and the root name is not checked;
            // malformed XML makes XElement.Parse throw.
            foreach (XElement e in XElement.Parse(xml).Elements("MailboxFilter"))
                filters.Add(new MailboxFilterObj
                {
                    MailboxID = (string)e.Attribute("MailboxID"),
                    HICCode = (string)e.Attribute("HICCode"),
                    IncludeEmptyMailboxes = (bool?)e.Attribute("IncludeEmptyMailboxes") ?? false
                });
            return filters.ToArray();
        }
    }
}
