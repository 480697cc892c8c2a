/*
 * Exception for a value longer than the item it is written to, derived from HIFileException; the
 * parameterless constructor supplies a fixed Czech message, the others pass message and inner
 * exception through.
 */
using System;
using System.Runtime.Serialization;

namespace ECommunication.HIFileObjects.Exceptions
{
    /// <summary>
    /// Hodnota je delsi nez polozka.
    /// </summary>
    [Serializable]
    public class SetItemByTooLongValueException : HIFileException
    {
        public SetItemByTooLongValueException() : base("Hodnota je delší než položka.") { }

        public SetItemByTooLongValueException(string message) : base(message) { }

        public SetItemByTooLongValueException(string message, Exception innerException) : base(message, innerException) { }

        protected SetItemByTooLongValueException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
