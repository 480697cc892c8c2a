/*
 * Exception for an invalid year part of a date, derived from InvalidDateException so a date
 * handler also catches it; without arguments it carries a fixed Czech message.
 */
using System;
using System.Runtime.Serialization;

namespace ECommunication.HIFileObjects.Exceptions
{
    /// <summary>
    /// Neplatny rok data DDMMRRRR.
    /// </summary>
    [Serializable]
    public class InvalidYearException : InvalidDateException
    {
        public InvalidYearException() : base("Neplatný rok.") { }

        public InvalidYearException(string message) : base(message) { }

        public InvalidYearException(string message, Exception innerException) : base(message, innerException) { }

        protected InvalidYearException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
