/*
 * Defines two serializable exceptions whose parameterless constructors carry a fixed Czech
 * message, one for a disk access error and one for a missing directory; the other constructors
 * take a message and optionally an inner exception.
 */
using System;

namespace ECommunication.IOTools
{
    [Serializable]
    class DiskException : ApplicationException
    {
        /// <summary>
        /// IOTools.TranslateIOException reads this default Message and puts it before the original
        /// error text, separated by CRLF.
        /// </summary>
        public DiskException()
            : base("Při přístupu na disk došlo k chybě.") { }
        public DiskException(string message)
            : base(message) { }
        public DiskException(string message, Exception innerException)
            : base(message, innerException) { }
    }
    [Serializable]
    class DirectoryNotFoundUserException : ApplicationException
    {
        public DirectoryNotFoundUserException()
            : base("Adresář neexistuje.") { }
        public DirectoryNotFoundUserException(string message)
            : base(message) { }
        public DirectoryNotFoundUserException(string message, Exception innerException)
            : base(message, innerException) { }
    }
}
