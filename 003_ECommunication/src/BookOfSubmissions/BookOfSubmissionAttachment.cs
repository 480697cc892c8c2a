/*
 * Attachment of a submission with fixed order, name and content and a settable sent flag; the
 * constructor rejects a null or empty name.
 */
using System;

namespace ECommunication.BookOfSubmissions
{
    /// <summary>
    /// Priloha podani: poradi, jmeno souboru a obsah.
    /// </summary>
    [Serializable]
    public class BookOfSubmissionAttachment : IBookOfSubmissionAttachment
    {
        public BookOfSubmissionAttachment(int order, string name, byte[] content, bool hasAlreadyBeenSent)
        {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException("name");
            Order = order;
            Name = name;
            // Null content becomes an empty array, so Content is never null.
            Content = content ?? new byte[0];
            HasAlreadyBeenSent = hasAlreadyBeenSent;
        }

        public int Order { get; private set; }
        public string Name { get; private set; }
        public byte[] Content { get; private set; }
        public bool HasAlreadyBeenSent { get; set; }
    }
}
