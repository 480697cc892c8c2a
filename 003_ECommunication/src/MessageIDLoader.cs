/*
 * Builds an XML report of the mailbox messages linked to each given submission ID. For every ID it
 * asks the application's message persistor for message summaries filtered on that ID. Each summary
 * is written as a Message element under a Submission element, and Submission elements follow the
 * input order.
 */
using System;
using System.Globalization;
using System.IO;
using System.Xml;
using ECommunication.Mailboxes;

namespace ECommunication
{
    /// <summary>
    /// Nacita zpravy pojistoven k podanim (podle ID podani) a vraci je jako XML:
    /// Submissions/Submission[@ID]/Message.
    /// </summary>
    internal static class MessageIDLoader
    {
        public static string LoadAsXml(string[] submissionIDs)
        {
            if (submissionIDs == null)
                throw new ArgumentNullException("submissionIDs");
            // The persistor is read from the application settings on each call, so it must be
            // installed beforehand or the call throws.
            IMailboxMessagePersistor persistor = ApplicationSettings.Instance.MailboxMessagePersistor;
            if (persistor == null)
                throw new InvalidOperationException("No Persistor specified.");
            // The invariant culture keeps the writer independent of the user's locale; the date
            // attribute is formatted by XmlConvert either way.
            StringWriter sw = new StringWriter(CultureInfo.InvariantCulture);
            // With no XML declaration the result is a bare fragment, e.g. <Submissions><Submission
            // ID="7" /></Submissions> for an ID without messages.
            using (XmlWriter w = XmlWriter.Create(sw, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                w.WriteStartElement("Submissions");
                // A duplicate ID repeats the lookup and produces a second, identical Submission
                // element.
                foreach (string id in submissionIDs)
                {
                    w.WriteStartElement("Submission");
                    w.WriteAttributeString("ID", id);
                    IMailboxMessageInfoRecord[] messages = persistor.LoadMessageInfos(MailboxMessageFilterObj.GetFilterOnSubmissionID(id), null);
                    // A null result from the persistor is treated as no messages, giving an empty
                    // Submission element.
                    foreach (IMailboxMessageInfoRecord m in messages ?? new IMailboxMessageInfoRecord[0])
                    {
                        w.WriteStartElement("Message");
                        w.WriteAttributeString("UniqueID", m.UniqueID);
                        w.WriteAttributeString("MessageID", m.MessageID);
                        w.WriteAttributeString("MailboxID", m.MailboxID);
                        w.WriteAttributeString("HICCode", m.HICCode);
                        // Unspecified mode writes the timestamp without any time zone offset.
                        w.WriteAttributeString("Delivered", XmlConvert.ToString(m.Delivered, XmlDateTimeSerializationMode.Unspecified));
                        w.WriteString(m.Text);
                        w.WriteEndElement();
                    }
                    w.WriteEndElement();
                }
                w.WriteEndElement();
            }
            // The XmlWriter must be disposed, which flushes it, before sw.ToString, so the return
            // sits after the using block.
            return sw.ToString();
        }
    }
}
