/*
 * Holds an error as a message, an exception or both, and joins them into a single display text
 * through ErrorText.
 */
using System;

using VALVIVEX.Tools.Helpers;

namespace ECommunication.VZP.Mailboxes
{
    internal class ErrorDescriptor
    {
        String _message;
        Exception _exception;

        public ErrorDescriptor(String message)
        {
            // This constructor requires a non-empty message, because it has no exception to fall
            // back on.
            if (String.IsNullOrEmpty(message)) throw new ArgumentNullException("message");
            _message = message;
        }

        public ErrorDescriptor(String message, Exception exception)
        {
            // Only having both missing is rejected, so either part on its own may be null or
            // empty.
            if ((String.IsNullOrEmpty(message)) && (exception == null)) throw new ArgumentNullException("message", "Either message or exception must be specified");
            _message = message;
            _exception = exception;

        }

        public String Message
        {
            get { return _message; }
        }

        public Exception Exception
        {
            get { return _exception; }
        }

        public String ErrorText
        {
            get
            {
                String result = this.Message;
                if (this.Exception != null)
                {
                    // The separator is added only when a message comes first, e.g. "Send failed"
                    // plus an exception gives "Send failed ---> " and then the formatted exception
                    // text.
                    if (!String.IsNullOrEmpty(result)) result += " ---> ";
                    result += this.Exception.FormatExceptionMessage();
                }

                return result;
            }
        }
    }
}
