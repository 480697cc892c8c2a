/*
 * Exception for an invalid month part of a date, derived from InvalidDateException so a date
 * handler also catches it; without arguments it carries a fixed Czech message.
 */
using System;
using System.Runtime.Serialization;

namespace ECommunication.HIFileObjects.Exceptions
{
    /// <summary>
    /// Neplatny mesic data DDMMRRRR.
    /// </summary>
    [Serializable]
    public class InvalidMonthException : InvalidDateException
    {
        public InvalidMonthException() : base("Neplatný měsíc.") { }

        public InvalidMonthException(string message) : base(message) { }

        public InvalidMonthException(string message, Exception innerException) : base(message, innerException) { }

        protected InvalidMonthException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
