using System;

using VALVIVEX.Tools.Exceptions;

namespace ECommunication.SOLBEDEX
{
    /// <summary>
    /// Raised when the response to HTML request does not contain HTML content but other content (eg. XML).
    /// </summary>
    [Serializable]
    public class HtmlResponseException : UserException
    {
        /// <summary>
        /// Do not use!
        /// </summary>
        [Obsolete("You should always specify an error message.", /*error=*/ true)]
        public HtmlResponseException()
        {
        }

        public HtmlResponseException(string message) : base(message)
        {
        }

        public HtmlResponseException(string message, string responseUri) : base(message)
        {
            ResponseUri = responseUri;
        }

        /// <summary>
        /// Serialization constructor. ResponseUri lives in Exception.Data, so it is carried along
        /// with the base data.
        /// </summary>
        protected HtmlResponseException(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Stored in Exception.Data rather than in a field, so it needs no custom serialization; it
        /// is null when not given.
        /// </summary>
        public string ResponseUri
        {
            get { return Data["ResponseUri"] as string; }
            private set { Data["ResponseUri"] = value; }
        }
    }
}
