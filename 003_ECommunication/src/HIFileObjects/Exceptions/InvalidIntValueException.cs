/*
 * Exception for an item value that is not a valid whole number, derived from HIFileException; the
 * parameterless constructor supplies a fixed Czech message and the protected one restores
 * serialized instances.
 */
using System;
using System.Runtime.Serialization;

namespace ECommunication.HIFileObjects.Exceptions
{
    /// <summary>
    /// Neplatne cele cislo v polozce.
    /// </summary>
    [Serializable]
    public class InvalidIntValueException : HIFileException
    {
        public InvalidIntValueException() : base("Neplatné celé číslo.") { }

        public InvalidIntValueException(string message) : base(message) { }

        public InvalidIntValueException(string message, Exception innerException) : base(message, innerException) { }

        protected InvalidIntValueException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
