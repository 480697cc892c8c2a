/*
 * Holds a list of attachment entries that XML serialization fills, and prints them into the PDF
 * through the given IPdfAppender as a heading followed by a bulleted list, one item per entry.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using iTextSharp.text;
using valvivex.import;

namespace EDokument.RichObjects
{
    /// <summary>
    /// Seznam příloh záznamu (jméno souboru a popis).
    /// </summary>
    [XmlRoot("AttachmentCollection")]
    public class AttachmentCollection : IRichObject
    {
        /// <summary>
        /// XmlElement without a wrapper means each entry is a repeated Attachment element directly
        /// under the root.
        /// </summary>
        [XmlElement("Attachment")]
        public List<Attachment> Attachments = new List<Attachment>();

        public class Attachment
        {
            [XmlAttribute]
            public string FileName;
            [XmlAttribute]
            public string Description;
        }

        public void AppendTo(IPdfAppender pdf)
        {
            pdf.Add(new Paragraph("Přílohy záznamu", pdf.GetFont(FontMatcher.ConvertToITextStyle("B;"))));
            List list = new List(false, 12);
            list.SetListSymbol("\u2022");
            foreach (Attachment attachment in Attachments)
            {
                // The description is added after " - " only when it is non-empty, so FileName
                // "a.pdf" with Description "scan" prints "a.pdf - scan", and with no description
                // prints just "a.pdf".
                list.Add(new ListItem(attachment.FileName + (string.IsNullOrEmpty(attachment.Description) ? "" : " - " + attachment.Description), pdf.GetFont(null)));
            }
            pdf.Add(list);
        }
    }
}
