/*
 * Exception for an invalid day part of a date, derived from InvalidDateException so a date handler
 * also catches it; without arguments it carries a fixed Czech message.
 */
using System;
using System.Runtime.Serialization;

namespace ECommunication.HIFileObjects.Exceptions
{
    /// <summary>
    /// Neplatny den data DDMMRRRR.
    /// </summary>
    [Serializable]
    public class InvalidDayException : InvalidDateException
    {
        public InvalidDayException() : base("Neplatný den.") { }

        public InvalidDayException(string message) : base(message) { }

        public InvalidDayException(string message, Exception innerException) : base(message, innerException) { }

        protected InvalidDayException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
