using System;
using System.Runtime.Serialization;
using VALVIVEX.Tools.Exceptions;
using ECommunication.Properties;

namespace ECommunication.UI
{
	/// <summary>
	/// Přerušení aplikace na žádost uživatele.
	/// </summary>
    [Serializable()]
    public class UserCancelledException : UserException
    {
    	/// <summary>
    	/// Konstruktor.
    	/// </summary>
        public UserCancelledException() : base(Resources.USER_CANCELLED_EXCEPTION) { }

        /// <summary>
        /// Konstruktor.
        /// </summary>
        /// <param name="message"></param>
        public UserCancelledException(string message) : base(message) { }

        /// <summary>
        /// Kontstruktor.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected UserCancelledException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
