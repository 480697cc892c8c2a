/*
 * Exception for FDAVKA content that cannot be parsed, derived from HIFileException; without
 * arguments its message comes from the FDAVKA_PARSE_EXCEPTION resource, and the protected
 * constructor restores serialized instances.
 */
using System;
using System.Runtime.Serialization;

namespace ECommunication.HIFileObjects.Exceptions
{
    /// <summary>
    /// FDAVKA nelze rozebrat.
    /// </summary>
    [Serializable]
    public class FDavkaParseException : HIFileException
    {
        public FDavkaParseException() : base(ECommunication.Properties.Resources.FDAVKA_PARSE_EXCEPTION) { }

        public FDavkaParseException(string message) : base(message) { }

        public FDavkaParseException(string message, Exception innerException) : base(message, innerException) { }

        protected FDavkaParseException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
