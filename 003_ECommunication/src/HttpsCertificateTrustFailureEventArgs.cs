using System;
using System.Security.Cryptography.X509Certificates;
using VALVIVEX.Tools;
using VALVIVEX.Tools.Exceptions;

namespace ECommunication
{
    /// <summary>
    /// Arguments for event HttpsCertificateTrustFailure.
    /// </summary>
    internal class HttpsCertificateTrustFailureEventArgs : EventArgs
    {
        private UserWebException _exception;
        private X509Certificate2 _certificate;
        private String _url;
        private Boolean _ignoreError;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="exception">Exception to be processed.</param>
        /// <param name="certificate">certificate</param>
        /// <param name="url">Host URL</param>
        public HttpsCertificateTrustFailureEventArgs(UserWebException exception, X509Certificate2 certificate, string url)
        {
            // All three arguments are required. An empty url also throws ArgumentNullException.
            if (exception == null)
            {
                throw new ArgumentNullException("exception");
            }
            if (certificate == null)
            {
                throw new ArgumentNullException("certificate");
            }
            if (string.IsNullOrEmpty(url))
            {
                throw new ArgumentNullException("url");
            }

            // The constructor arguments are fixed, and only IgnoreError can change afterwards.
            this._exception = exception;
            this._certificate = certificate;
            this._url = url;
        }

        /// <summary>
        /// Gets exception related to certificate issues
        /// </summary>
        public UserWebException Exception { get { return _exception; } }

        /// <summary>
        /// Gets certtificate with wich remote host rejected connection
        /// </summary>
        public X509Certificate2 Certificate { get { return _certificate;} }

        /// <summary>
        /// Gets host URL.
        /// </summary>
        public String Url { get { return _url; } }

        /// <summary>
        /// Gets or sets value idicating the receiver whether to ignore the error or not
        /// </summary>
        /// <value><c>true</c> if the certificate error is expected; <c>false</c> by default</value>
        public Boolean IgnoreError
        {
            // Defaults to false. A handler sets it to true to accept the rejected certificate.
            get { return _ignoreError; }
            set { _ignoreError = value; }
        }
    }
}
