/*
 * Exception for an invalid date in an item, derived from HIFileException and base of the day,
 * month and year exceptions, so catching it covers all three.
 */
using System;
using System.Runtime.Serialization;

namespace ECommunication.HIFileObjects.Exceptions
{
    /// <summary>
    /// Neplatne datum DDMMRRRR v polozce.
    /// </summary>
    [Serializable]
    public class InvalidDateException : HIFileException
    {
        public InvalidDateException() : base("Neplatné datum.") { }

        public InvalidDateException(string message) : base(message) { }

        public InvalidDateException(string message, Exception innerException) : base(message, innerException) { }

        protected InvalidDateException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
