/*
 * Exception for KDAVKA content that cannot be parsed, thrown by Davka for an unknown batch type
 * code or for a line before the first document; without arguments its message comes from
 * resources.
 */
using System;
using System.Runtime.Serialization;

namespace ECommunication.HIFileObjects.Exceptions
{
    /// <summary>
    /// KDAVKA nelze rozebrat (chybi veta D nebo zbyly neprectene radky).
    /// </summary>
    [Serializable]
    public class KDavkaParseException : HIFileException
    {
        public KDavkaParseException() : base(ECommunication.Properties.Resources.KDAVKA_PARSE_EXCEPTION) { }

        public KDavkaParseException(string message) : base(message) { }

        public KDavkaParseException(string message, Exception innerException) : base(message, innerException) { }

        protected KDavkaParseException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
