/*
 * Exception for an attempt to set an item to null, derived from HIFileException; the parameterless
 * constructor supplies a fixed Czech message, the others pass message and inner exception through.
 */
using System;
using System.Runtime.Serialization;

namespace ECommunication.HIFileObjects.Exceptions
{
    /// <summary>
    /// Polozce nelze nastavit null.
    /// </summary>
    [Serializable]
    public class SetItemValueByNULLException : HIFileException
    {
        public SetItemValueByNULLException() : base("Položce nelze nastavit prázdnou hodnotu.") { }

        public SetItemValueByNULLException(string message) : base(message) { }

        public SetItemValueByNULLException(string message, Exception innerException) : base(message, innerException) { }

        protected SetItemValueByNULLException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
