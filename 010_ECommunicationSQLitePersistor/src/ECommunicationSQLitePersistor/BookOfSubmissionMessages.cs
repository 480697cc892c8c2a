/*
 * Holds the messages of one submission and exposes them through IBookOfSubmissionMessages. Add
 * re-sorts the whole list by MessageID, so an index always refers to a sorted position, not to
 * insertion order.
 */
using System.Collections.Generic;
using System.Text;
using ECommunication.BookOfSubmissions;

namespace ECommunicationSQLitePersistor
{
    /// <summary>
    /// Zprávy pojišťovny k jednomu podání, vždy seřazené podle MessageID.
    /// </summary>
    internal class BookOfSubmissionMessages : IBookOfSubmissionMessages
    {
        public int Count
        {
            get { return _messages.Count; }
        }

        public MessageInfo this[int index]
        {
            // An index outside 0 to Count-1 throws ArgumentOutOfRangeException from the list.
            get { return _messages[index]; }
        }

        IMessageInfo IBookOfSubmissionMessages.this[int index]
        {
            get { return this[index]; }
        }

        public void Add(MessageInfo message)
        {
            _messages.Add(message);
            // string.Compare here uses the current culture, and List.Sort is not stable, so
            // messages with equal MessageID may swap places. Each Add costs a full sort.
            _messages.Sort((X, Y) => string.Compare(X.MessageID, Y.MessageID));
        }

        /// <summary>
        /// Joins the MessageIDs in sorted order with a comma and space, e.g. A1, B2; an empty
        /// collection gives an empty string.
        /// </summary>
        public override string ToString()
        {
            StringBuilder res = new StringBuilder();
            foreach (MessageInfo message in _messages)
            {
                if (res.Length > 0)
                {
                    res.Append(", ");
                }
                res.Append(message.MessageID);
            }
            return res.ToString();
        }

        private List<MessageInfo> _messages = new List<MessageInfo>();
    }
}
