/*
 * Common base for the batch-file exceptions, derived from the shared user exception type, so one
 * catch of HIFileException covers every parse, date, number and item exception in this folder.
 */
using System;
using System.Runtime.Serialization;

namespace ECommunication.HIFileObjects.Exceptions
{
    /// <summary>
    /// Spolecny predek chyb davkovych souboru (KDAVKA, FDAVKA).
    /// </summary>
    [Serializable]
    public class HIFileException : VALVIVEX.Tools.Exceptions.UserException
    {
        public HIFileException() : base("Chybný obsah dávkového souboru.") { }

        public HIFileException(string message) : base(message) { }

        public HIFileException(string message, Exception innerException) : base(message, innerException) { }

        protected HIFileException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
