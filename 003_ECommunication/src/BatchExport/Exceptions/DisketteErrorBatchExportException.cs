using ECommunication.Properties;
using System;
using System.Runtime.Serialization;

namespace ECommunication.BatchExport.Exceptions
{
    /// <summary>
    /// DisketteErrorBatchExportException
    /// </summary>
    [Serializable()]
    public class DisketteErrorBatchExportException : BatchExportException
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public DisketteErrorBatchExportException() : base(Resources.DISKETTE_EXCEPTION)
        {
        }

        /// <summary>
        /// C-tor
        /// </summary>
        /// <param name="message">Message</param>
        public DisketteErrorBatchExportException(string message) : base(message)
        {
        }

        /// <summary>
        /// C-tor for inner exception
        /// </summary>
        /// <param name="message">Message</param>
        /// <param name="innerException">Inner exception</param>
        public DisketteErrorBatchExportException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// C-tor
        /// </summary>
        /// <param name="info">Serialization info</param>
        /// <param name="context">Streaming context</param>
        protected DisketteErrorBatchExportException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
