/*
 * Sends a portal request on a separate worker thread and reports progress and completion on the
 * thread that started it. BeginSendRequest checks its arguments, clears the previous results,
 * captures a WindowsFormsSynchronizationContext and starts AsyncSendRequest. The worker runs a
 * CommunicationSession, downloads the response signature certificate when the response is signed,
 * and stores any exception in ThreadException instead of throwing it. Session progress and the
 * final ThreadFinishedHandler are posted through the captured context, so handlers run on the
 * caller's message loop. On an HTTPS trust failure a handler may accept the server certificate,
 * which pins its hash and sends the request again. The returned IAsyncResult completes when
 * ThreadFinished is raised.
 */
namespace ECommunication.UI.VZP.AlternativePortal
{
    using VALVIVEX.Tools.UI.Common;
    using ECommunication.VZP.AlternativePortal;
    using System;
    using System.ComponentModel;
    using System.Security.Cryptography.X509Certificates;
    using System.Threading;
    using System.Windows.Forms;
    using VALVIVEX.Tools.Exceptions;
    using System.Net;

    /// <summary>
    /// Exposes its results only through properties read after ThreadFinished; no method returns the
    /// response directly.
    /// </summary>
    internal class BackgroundSender : Component, IProgressProvider
    {
        /// <summary>
        /// The request and both URLs are kept from BeginSendRequest so a trust-failure retry can
        /// resend them unchanged.
        /// </summary>
        private Request _request;
        private string _url;
        private string _responseSignatureCertificateURL;
        private Thread _workerThread;
        /// <summary>
        /// Recreated on each BeginSendRequest, so progress and completion are posted to the thread
        /// that made the latest call.
        /// </summary>
        private WindowsFormsSynchronizationContext _syncContext;
        private volatile bool _isAsyncProcessing;
        /// <summary>
        /// Null means no timeout is given, and the value is passed to the session as it is.
        /// </summary>
        private int? _requestTimeout;

        public BackgroundSender()
        {
        }

        protected override void Dispose(bool disposing)
        {
            // Aborting here makes the worker record a ThreadAbortException, so it posts no
            // completion and ThreadFinished is not raised for this run.
            if (_workerThread != null && _workerThread.IsAlive)
                _workerThread.Abort();
            base.Dispose(disposing);
        }

        /// <summary>Digest (SHA1 hash) of server certificate we can trust.</summary>
        [DefaultValue((string)null)]
        public string TrustedHttpsCertificateDigest { get; set; }

        [DefaultValue((string)null)]
        public int? RequestTimeout
        {
            get { return _requestTimeout; }
            set
            {
                // Null passes because a lifted comparison with null is false. For example, -5
                // throws, while -1 (Timeout.Infinite) and 0 are stored.
                if (value < 0 && value != -1)
                    throw new ArgumentOutOfRangeException("Timeout can be only be set to 'System.Threading.Timeout.Infinite' or a value >= 0.");
                _requestTimeout = value;
            }
        }

        [DefaultValue((string)null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Response Response { get; private set; }

        [DefaultValue((string)null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public X509Certificate2 ResponseSignatureCertificate { get; private set; }

        [DefaultValue((string)null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Exception ThreadException { get; private set; }

        [DefaultValue((string)null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public X509Certificate2 LastServerCertificate { get; private set; }

        // public

        public bool IsAsyncProcessing
        {
            get
            {
                return _isAsyncProcessing;
            }
            private set
            {
                // Raises IsAsyncProcessingChanged only on a real change, so repeated sets to the
                // same value stay silent.
                if (this.IsAsyncProcessing != value)
                {
                    _isAsyncProcessing = value;
                    this.OnIsAsyncProcessingChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// True only after Abort(), because the worker then records the ThreadAbortException it
        /// caught, also when the web request wraps it.
        /// </summary>
        public bool CancelledByUserRequest
        {
            get
            {
                // GetBaseException unwraps inner exceptions, so an abort wrapped by the web layer
                // still counts; with no exception the result is false.
                return ThreadException?.GetBaseException() is ThreadAbortException;
            }
        }

        public IAsyncResult BeginSendRequest(Request request, string url, string responseSignatureCertificateURL)
        {
            // One send at a time. The retry in ThreadFinishedHandler can call back in only because
            // it clears IsAsyncProcessing first.
            if (this.IsAsyncProcessing)
                throw new InvalidOperationException("Background processing is already running");
            if (request == null)
                throw new ArgumentNullException("request");
            if (string.IsNullOrEmpty(url))
                throw new ArgumentNullException("url");
            if (string.IsNullOrEmpty(responseSignatureCertificateURL))
                throw new ArgumentNullException("responseSignatureCertificateURL");

            // Old results are cleared before the worker starts, so handlers never see values left
            // over from an earlier send.
            _request = request;
            _url = url;
            _responseSignatureCertificateURL = responseSignatureCertificateURL;
            this.Response = null;
            this.ResponseSignatureCertificate = null;
            this.ThreadException = null;
            this.LastServerCertificate = null;

            _syncContext = new WindowsFormsSynchronizationContext();

            OnProgressMessage(new ProgressMessageEventArgs(Properties.Resources.COMMUNICATING_WITH_SERVER, 0));

            bool isThreadStarted = false;
            // The result subscribes to ThreadFinished before the worker exists, so it cannot miss
            // the completion.
            BackgroundSenderAsyncResult result = new BackgroundSenderAsyncResult(this);
            try
            {
                IsAsyncProcessing = true;
                _workerThread = new Thread(new ThreadStart(AsyncSendRequest));
                _workerThread.Start();
                isThreadStarted = true;
            }
            finally
            {
                // If creating or starting the thread throws, the flag and progress text are reset
                // and the exception reaches the caller, with no result returned.
                if (!isThreadStarted)
                {
                    IsAsyncProcessing = false;
                    OnProgressMessage(new ProgressMessageEventArgs(string.Empty));
                }
            }
            return result;
        }

        /// <summary>
        /// Acts only while the worker thread is alive. It blocks until the thread exits, then raises the
        /// completion events on the calling thread.
        /// </summary>
        public void Abort()
        {
            // Join waits for the worker's finally block, which skips posting completion after an
            // abort, so ThreadFinishedHandler runs exactly once, here on the caller's thread.
            if (_workerThread != null && _workerThread.IsAlive)
            {
                OnProgressMessage(new ProgressMessageEventArgs(Properties.Resources.CANCELLING_OPERATION, false));
                _workerThread.Abort();
                _workerThread.Join();
                this.ThreadFinishedHandler();
            }
        }

        public event EventHandler IsAsyncProcessingChanged;

        protected virtual void OnIsAsyncProcessingChanged(EventArgs e)
        {
            if (IsAsyncProcessingChanged != null)
                IsAsyncProcessingChanged(this, e);
        }

        public event ProgressMessageEventHandler ProgressMessage;

        protected virtual void OnProgressMessage(ProgressMessageEventArgs e)
        {
            if (ProgressMessage != null)
                ProgressMessage(this, e);
        }

        public event HttpsCertificateTrustFailureEventHandler HttpsCertificateTrustFailure;
        
        protected virtual void OnHttpsCertificateTrustFailure(HttpsCertificateTrustFailureEventArgs e)
        {
            if (this.HttpsCertificateTrustFailure != null)
                this.HttpsCertificateTrustFailure(this, e);
        }

        public event EventHandler ThreadFinished;


        protected virtual void OnThreadFinished(EventArgs e)
        {
            if (ThreadFinished != null)
                ThreadFinished(this, e);
        }

        // private

        private void AsyncSendRequest()
        {
            // Runs on the worker thread. Every outcome ends in the finally block, which hands
            // control back to the captured context.
            CommunicationSession session = null;
            try
            {
                this.Response = null;
                this.ResponseSignatureCertificate = null;
                this.ThreadException = null;
                this.LastServerCertificate = null;

                session = new CommunicationSession();
                session.RequestTimeout = this.RequestTimeout;
                // The handler only posts to the UI context, so the session can report progress
                // without waiting on the UI thread.
                session.ProgressMessage += new ProgressMessageEventHandler(Session_ProgressMessage);
                session.TrustedHttpsCertificateDigest = this.TrustedHttpsCertificateDigest;

                this.Response = session.SendRequestAndGetResponse(_url, _request);
                // A certificate is fetched from the separate URL only for a non-null, signed
                // response; otherwise ResponseSignatureCertificate stays null.
                if (this.Response != null && this.Response.IsSigned
                    && this.ResponseSignatureCertificate == null)
                {
                    Session_ProgressMessage(this, new ProgressMessageEventArgs(Properties.Resources.DOWNLOADING_RESPONSE_SIGNATURE_CERTIFICATE, 0));
                    byte[] certData = session.DownloadFile(_responseSignatureCertificateURL);
                    this.ResponseSignatureCertificate = new X509Certificate2(certData);
                }
            }
            catch (Exception ex)
            {
                // Caught rather than rethrown, because an exception escaping a worker thread would
                // end the process; callers inspect ThreadException after ThreadFinished.
                this.ThreadException = ex;
            }
            finally
            {
                if (session != null)
                {
                    // Copied even when the send failed, because the trust-failure handler needs
                    // the certificate the server presented.
                    this.LastServerCertificate = session.LastServerCertificate;
                    // Removing with a new delegate works because delegates are equal when target
                    // and method match.
                    session.ProgressMessage -= new ProgressMessageEventHandler(Session_ProgressMessage);
                }
                // After an abort, Abort itself calls ThreadFinishedHandler once Join returns, and
                // an abort from Dispose needs no completion, so nothing is posted here.
                if (!(this.ThreadException?.GetBaseException() is ThreadAbortException))
                {
                    _syncContext.Post(delegate(object state)
                    {
                        ThreadFinishedHandler();
                    }, null);
                }
            }
        }

        void Session_ProgressMessage(object sender, ProgressMessageEventArgs e)
        {
            // Post is asynchronous, so the worker keeps running while the UI thread raises
            // ProgressMessage.
            _syncContext.Post(delegate(object state)
            {
                OnProgressMessage(e);
            }, null);
        }

        /// <summary>
        /// Runs on the UI thread, either posted by the worker or called directly by Abort.
        /// </summary>
        private void ThreadFinishedHandler()
        {
            bool isSendingAgain = false;
            try
            {
                _workerThread = null;
                // Cleared before the trust-failure handling, because a retry through
                // BeginSendRequest would otherwise throw as already running.
                IsAsyncProcessing = false;
                OnProgressMessage(new ProgressMessageEventArgs(100));

                UserWebException ex = this.ThreadException as UserWebException;
                // Only a UserWebException with status TrustFailure gives the handler a chance to
                // accept the server certificate.
                if (ex != null && ex.Status == WebExceptionStatus.TrustFailure)
                {
                    HttpsCertificateTrustFailureEventArgs args =
                        new HttpsCertificateTrustFailureEventArgs(ex, this.LastServerCertificate, _url);
                    OnHttpsCertificateTrustFailure(args);
                    if (args.IgnoreError)
                    {
                        // Pins the SHA-1 hash of the certificate just seen, so the resent
                        // request's session accepts that server.
                        this.TrustedHttpsCertificateDigest = this.LastServerCertificate.GetCertHashString();
                        this.BeginSendRequest(_request, _url, _responseSignatureCertificateURL);
                        isSendingAgain = true;
                    }
                }
            }
            finally
            {
                // During a retry ThreadFinished is held back, so pending async results complete
                // only when the resent request finishes.
                if (!isSendingAgain)
                    OnThreadFinished(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Completion is driven only by the sender's ThreadFinished event, and the wait handle is
        /// created only when someone asks for it.
        /// </summary>
        private class BackgroundSenderAsyncResult : IAsyncResult, IDisposable
        {
            private volatile bool _isCompleted;
            private volatile ManualResetEvent _resetEvent;
            private object _syncObject = new object();

            public BackgroundSenderAsyncResult(BackgroundSender sender)
            {
                sender.ThreadFinished +=
                    delegate(object s, EventArgs e)
                    {
                        this.Complete();
                    };
                sender.Disposed +=
                    delegate(object s, EventArgs e)
                    {
                        this.Dispose(true);
                    };
            }

            ~BackgroundSenderAsyncResult()
            {
                this.Dispose(false);
            }

            void IDisposable.Dispose()
            {
                this.Dispose(true);
                GC.SuppressFinalize(this);
            }

            /// <summary>
            /// Only the wait handle is released, and only if it was ever created.
            /// </summary>
            private void Dispose(bool disposing)
            {
                if (_resetEvent != null)
                    _resetEvent.Close();
            }

            private void Complete()
            {
                // Shares the lock with AsyncWaitHandle, so a handle created at the same moment is
                // either set here or created already set.
                lock (_syncObject)
                {
                    _isCompleted = true;
                    if (_resetEvent != null)
                        _resetEvent.Set();
                }
            }

            #region IAsyncResult Members

            public object AsyncState
            {
                // BeginSendRequest accepts no state object, so there is none to return.
                get { return null; }
            }

            public WaitHandle AsyncWaitHandle
            {
                get
                {
                    // Double-checked creation: the outer check avoids locking once the handle
                    // exists, and the inner check stops two threads from both creating one.
                    if (_resetEvent == null)
                    {
                        lock (_syncObject)
                        {
                            if (_resetEvent == null)
                            {
                                _resetEvent = new ManualResetEvent(false);
                                // A handle first requested after completion starts signaled, so
                                // waiting on it returns at once.
                                if (_isCompleted)
                                    _resetEvent.Set();
                            }                                
                        }
                    }
                    return _resetEvent;
                }
            }

            public bool CompletedSynchronously
            {
                // The work always runs on a separate thread, so completion is never synchronous.
                get { return false; }
            }

            public bool IsCompleted
            {
                get { return _isCompleted; }
            }

            #endregion
        }
    }
}
