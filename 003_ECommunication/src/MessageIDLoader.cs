using System;
using System.Globalization;
using System.Xml.Linq;
using ECommunication.Mailboxes;

namespace ECommunication
{
    /// <summary>
    /// Zpravy pojistoven k podanim (persistor zprav schranek) jako XML:
    /// &lt;Messages&gt;&lt;Message SubmissionID=".." MessageID=".." .../&gt;&lt;/Messages&gt;, v poradi zadanych podani.
    /// </summary>
    internal static class MessageIDLoader
    {
        internal static string LoadAsXml(string[] submissionIDs)
        {
            if (submissionIDs == null)
                throw new ArgumentNullException("submissionIDs");
            IMailboxMessagePersistor persistor = ApplicationSettings.Instance.MailboxMessagePersistor;
            if (persistor == null)
                throw new InvalidOperationException("Mailbox message persistor is not initialized.");

            var root = new XElement("Messages");
            foreach (string submissionID in submissionIDs)
                foreach (IMailboxMessageInfoRecord info in persistor.LoadMessageInfos(MailboxMessageFilterObj.GetFilterOnSubmissionID(submissionID), null))
                    root.Add(new XElement("Message",
                        new XAttribute("SubmissionID", submissionID),
                        new XAttribute("MessageID", info.MessageID ?? string.Empty),
                        new XAttribute("UniqueID", info.UniqueID ?? string.Empty),
                        new XAttribute("HICCode", info.HICCode ?? string.Empty),
                        new XAttribute("MailboxID", info.MailboxID ?? string.Empty),
                        new XAttribute("Delivered", info.Delivered.ToString("s", CultureInfo.InvariantCulture)),
                        new XAttribute("IsNew", info.IsNew),
                        new XAttribute("IsRead", info.IsRead),
                        new XAttribute("HasAttachments", info.HasAttachments),
                        info.Text ?? string.Empty));
            return root.ToString();
        }
    }
}
