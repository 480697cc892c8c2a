using ECommunication.Properties;
using System;
using System.Runtime.Serialization;

namespace ECommunication.BatchExport.Exceptions
{
    /// <summary>
    /// BatchExportException
    /// </summary>
    [Serializable()]
    public class BatchExportException : VALVIVEX.Tools.Exceptions.UserException
    {
        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public BatchExportException() : base(Resources.EXPORT_BATCH_EXCEPTION)
        {
        }

        /// <summary>
        /// C-tor
        /// </summary>
        /// <param name="message">Message</param>
        public BatchExportException(string message) : base(message)
        {
        }

        /// <summary>
        /// C-tor for inner exception
        /// </summary>
        /// <param name="message">Message</param>
        /// <param name="innerException">Inner exception</param>
        public BatchExportException(string message, Exception innerException) : base(message, innerException)
        {
        }
        
        /// <summary>
        /// C-tor
        /// </summary>
        /// <param name="info">Serialization info</param>
        /// <param name="context">Streaming context</param>
        protected BatchExportException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        #endregion
    }
}
