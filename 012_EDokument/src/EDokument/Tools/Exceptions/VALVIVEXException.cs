/*
 * Base exception type for the module, with the usual four constructors.
 */
using System;
using System.Runtime.Serialization;

namespace EDokument.Tools.Exceptions
{
    /// <summary>
    /// Základ výjimek modulu.
    /// </summary>
    [Serializable]
    public class VALVIVEXException : ApplicationException
    {
        public VALVIVEXException() { }
        public VALVIVEXException(string message) : base(message) { }
        public VALVIVEXException(string message, Exception innerException) : base(message, innerException) { }
        /// <summary>
        /// Together with [Serializable], this constructor lets the exception be serialized and
        /// rebuilt.
        /// </summary>
        protected VALVIVEXException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
