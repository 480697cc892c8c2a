/*
 * Exception for an item set to a value outside its allowed values, derived from HIFileException;
 * the parameterless constructor supplies a fixed Czech message, the others pass message and inner
 * exception through.
 */
using System;
using System.Runtime.Serialization;

namespace ECommunication.HIFileObjects.Exceptions
{
    /// <summary>
    /// Hodnota neni mezi dovolenymi hodnotami polozky.
    /// </summary>
    [Serializable]
    public class SetItemByNotAllowedValueException : HIFileException
    {
        public SetItemByNotAllowedValueException() : base("Hodnota není pro položku dovolena.") { }

        public SetItemByNotAllowedValueException(string message) : base(message) { }

        public SetItemByNotAllowedValueException(string message, Exception innerException) : base(message, innerException) { }

        protected SetItemByNotAllowedValueException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
