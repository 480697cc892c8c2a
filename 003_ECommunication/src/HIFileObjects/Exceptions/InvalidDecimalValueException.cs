/*
 * Exception for an item value that is not a valid decimal number, derived from HIFileException;
 * the parameterless constructor supplies a fixed Czech message and the protected one restores
 * serialized instances.
 */
using System;
using System.Runtime.Serialization;

namespace ECommunication.HIFileObjects.Exceptions
{
    /// <summary>
    /// Neplatne desetinne cislo v polozce.
    /// </summary>
    [Serializable]
    public class InvalidDecimalValueException : HIFileException
    {
        public InvalidDecimalValueException() : base("Neplatné číslo.") { }

        public InvalidDecimalValueException(string message) : base(message) { }

        public InvalidDecimalValueException(string message, Exception innerException) : base(message, innerException) { }

        protected InvalidDecimalValueException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
