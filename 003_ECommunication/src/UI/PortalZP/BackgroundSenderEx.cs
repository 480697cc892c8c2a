using VALVIVEX.Tools.Exceptions;
using VALVIVEX.Tools.UI.Common;
using ECommunication.Properties;
using System;
using System.ComponentModel;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Windows.Forms;
using ECommunication.PortalZP;

namespace ECommunication.UI.PortalZP
{
    /// <summary>
    /// Trida zaobaluje asynchronni odeslani pozadavku na portal ZP a po ukonceni asynchronni operace
    /// vyvola v hlavnim threadu udalost Finished. Pri odmitnuti serveroveho SSL certifikatu, ktery uzivatel
    /// oznaci za duveryhodny, je operace spustena znovu.
    /// </summary>
    internal class BackgroundSenderEx : Component, IProgressProvider
    {
        #region Fields
        // naplni se parametry BeginSendRequest a pouziji se pri pripadnem opakovanem spusteni operace
        private CommunicationSession _session;
        private PortalZpRequest _request;
        private string _url;
        private string _responseSignatureCertificateURL;
        private WindowsFormsSynchronizationContext _syncContext;
        private volatile bool _isAsyncProcessing;
        // data pro session.Abort(...) metodu
        private volatile IAsyncResult _sessionAsyncResult;
        #endregion

        #region IDisposable implementation

        protected override void Dispose(bool disposing)
        {
            if (this.IsAsyncProcessing)
                Abort();

            base.Dispose(disposing);
        }

        #endregion

        #region Properties

        [DefaultValue(null)]
        public string TrustedHttpsCertificateDigest { get; set; }

        /// <summary>
        /// Posledni odpoved obdrzena ze serveru.
        /// </summary>
        [DefaultValue(null), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public PortalZpResponse Response { get; private set; }

        /// <summary>
        /// Posledni nacteny certifikat pouzity na podpis ODPOVEDI ze serveru nebo null.
        /// Pokud se cetifikat nepodari stahnout ze serveru, tato promenna se zustane null a
        /// v promenne AsyncException se objevi prislusna technicka vyjimka.
        /// </summary>
        [DefaultValue(null), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public X509Certificate2 ResponseSignatureCertificate { get; private set; }

        /// <summary>
        /// Posledni technicka vyjimka nebo null.
        /// </summary>
        [DefaultValue(null), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Exception AsyncException { get; private set; }

        /// <summary>
        /// Certifikat klicu pouzity k secure komunikaci se serverem.
        /// Certifikat je dostupny az po ukonceni asynchronniho cyklu - volani udalosti Finished.
        /// </summary>
        [DefaultValue(null), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public X509Certificate2 LastServerCertificate { get; private set; }

        public bool IsAsyncProcessing
        {
            get { return _isAsyncProcessing; }
            private set
            {
                if (this.IsAsyncProcessing != value)
                {
                    _isAsyncProcessing = value;
                    OnIsAsyncProcessingChanged(EventArgs.Empty);
                }
            }
        }

        // Vraci true pokud byla minula dokoncena operace zrusena na zadost uzivatele.
        public bool CancelledByUserRequest
        {
            get { return this.AsyncException is UserWebException && ((UserWebException) this.AsyncException).Status == WebExceptionStatus.RequestCanceled; }
        }

        #endregion

        #region Metody

        /// <summary>
        /// BeginSendRequest
        /// </summary>
        /// <param name="request">Pozadavek k odeslani na server.</param>
        /// <param name="url">Url serveru.</param>
        /// <param name="responseSignatureCertificateURL">Url k podpisovemu certifikatu, kterym je podepsana serverova odpoved.</param>
        public IAsyncResult BeginSendRequest(PortalZpRequest request, string url, string responseSignatureCertificateURL)
        {
            #region Kontrola parametru

            // Only one operation may run at a time. The retry after a trust failure passes this
            // check because ThreadFinishedHandler clears IsAsyncProcessing before it restarts.
            if (this.IsAsyncProcessing)
                throw new InvalidOperationException("Background processing is already running");

            if (request == null)
                throw new ArgumentNullException("request");
            if (string.IsNullOrEmpty(url))
                throw new ArgumentNullException("url");
            if (string.IsNullOrEmpty(responseSignatureCertificateURL))
                throw new ArgumentNullException("responseSignatureCertificateURL");

            #endregion

            _request = request;
            _url = url;
            // The response signature certificate is reused across calls to the same URL. A changed
            // URL clears it, so it is downloaded again.
            if (_responseSignatureCertificateURL != responseSignatureCertificateURL)
            {
                _responseSignatureCertificateURL = responseSignatureCertificateURL;
                ResponseSignatureCertificate = null;
            }

            Response = null;
            AsyncException = null;
            LastServerCertificate = null;
            // This is created on the calling thread, so BeginSendRequest must be called from the
            // UI thread. All posted progress, Finished and trust-failure handling then runs there.
            _syncContext = new WindowsFormsSynchronizationContext();

            // vyvolat udalost ProgressMessage
            OnProgressMessage(new ProgressMessageEventArgs(Resources.COMMUNICATING_WITH_SERVER, 0));

            Response = null;
            AsyncException = null;
            LastServerCertificate = null;

            // pokud nebyla v predchozim kroku session vytvorena tak ji nyni vytvorit
            if (_session == null)
            {
                _session = new CommunicationSession();
                _session.ProgressMessage += Session_ProgressMessage;
            }
            // The digest is copied on every start, so a digest accepted in ThreadFinishedHandler
            // applies to the retry.
            _session.TrustedHttpsCertificateDigest = TrustedHttpsCertificateDigest;

            // This is set before the session starts and reset in the catch below if starting
            // throws. Otherwise the component would stay busy and refuse every later call.
            this.IsAsyncProcessing = true;
            // ten vnejsi result se pak vrati strance
            BackgroundSenderExAsyncResult asyncResult = new BackgroundSenderExAsyncResult(this);
            try
            {
                _sessionAsyncResult = _session.BeginSendRequestAndGetResponse(delegate(IAsyncResult ar)
                {
                    // Set once a certificate download has started. That download's callback then
                    // posts ThreadFinishedHandler, so the outer finally must not post it too, and
                    // each cycle gets exactly one post; a download that fails to start leaves it
                    // false, so the outer finally posts.
                    bool synchroActive = false;

                    try
                    {
                        Response = _session.EndSendRequestAndGetResponse(ar);

                        // pokud je odpoved podepsana a nemame certifikat k ODPOVEDI tak jej musime nacist
                        if (Response != null && Response.IsSigned && ResponseSignatureCertificate == null)
                        {
                            Session_ProgressMessage(this, new ProgressMessageEventArgs(Resources.DOWNLOADING_RESPONSE_SIGNATURE_CERTIFICATE, 0));
                            // Replacing the stored async result makes Abort target the download
                            // instead of the finished request.
                            _sessionAsyncResult = _session.BeginDownloadFile(delegate(IAsyncResult arc)
                                {
                                    try
                                    {
                                        // precist cerifikat ODPOVEDI
                                        byte[] content = _session.EndDownloadFile(arc);
                                        ResponseSignatureCertificate = new X509Certificate2(content);
                                    }
                                    catch (Exception exc)
                                    {
                                        // A failed download or certificate parse leaves
                                        // ResponseSignatureCertificate null while Response stays
                                        // set. The caller sees the failure in AsyncException.
                                        AsyncException = exc;
                                    }
                                    finally
                                    {
                                        // This is read on the worker thread before posting, so the
                                        // UI thread sees it when handling the result.
                                        LastServerCertificate = _session.LastServerCertificate;
                                        // zavolat metodu ThreadFinishedHandler v hlavnim threadu
                                        _syncContext.Post(delegate(object state)
                                        {
                                            ThreadFinishedHandler();
                                        }, null);
                                    }
                                }, _responseSignatureCertificateURL);
                            synchroActive = true;
                        }
                    }
                    catch (Exception exc)
                    {
                        // Failures are stored for the UI thread rather than thrown on the worker
                        // thread.
                        AsyncException = exc;
                    }
                    finally
                    {
                        if (!synchroActive)
                        {
                            LastServerCertificate = _session.LastServerCertificate;
                            // zavolat metodu ThreadFinishedHandler v hlavnim threadu
                            _syncContext.Post(delegate(object state)
                            {
                                ThreadFinishedHandler();
                            }, null);
                        }
                    }
                }, url, request);
            }
            catch
            {
                this.IsAsyncProcessing = false;
                throw;
            }
            return asyncResult;
        }

        /// <summary>
        /// Okamzite preruseni probihajici operace.
        /// </summary>
        public void Abort()
        {
            // Does nothing when no operation is running.
            if (this.IsAsyncProcessing)
            {
                OnProgressMessage(new ProgressMessageEventArgs(Resources.CANCELLING_OPERATION, false));
                _session.Abort(_sessionAsyncResult);
            }
        }

        #region Events

        public event EventHandler IsAsyncProcessingChanged;
        protected virtual void OnIsAsyncProcessingChanged(EventArgs e)
        {
            if (this.IsAsyncProcessingChanged != null)
                this.IsAsyncProcessingChanged(this, e);
        }

        public event ProgressMessageEventHandler ProgressMessage;
        protected virtual void OnProgressMessage(ProgressMessageEventArgs e)
        {
            if (this.ProgressMessage != null)
                this.ProgressMessage(this, e);
        }

        public event HttpsCertificateTrustFailureEventHandler HttpsCertificateTrustFailure;
        protected virtual void OnHttpsCertificateTrustFailure(HttpsCertificateTrustFailureEventArgs e)
        {
            if (this.HttpsCertificateTrustFailure != null)
                this.HttpsCertificateTrustFailure(this, e);
        }

        /// <summary>
        /// Probehla operace naposledy zadane operace BeginSend..(...) - muze uspet/neuspet/byt zrusena/atd.
        /// Nastava jen jedenkrat po skonceni metody BeginSend.
        /// </summary>
        public event EventHandler Finished;
        protected virtual void OnFinished(EventArgs e)
        {
            if (this.Finished != null)
                this.Finished(this, e);
        }

        #endregion

        // Tato metoda (event handler) je navazana na udalost ProgressMessage trasportni tridy -
        // je zavolana v threadu po kazdem zavolani www sluzby. Pres onu synchronizacni tridu
        // zabezpecuje presun do hlavniho threadu po zavolani metody _syncContext.Post.
        private void Session_ProgressMessage(object sender, ProgressMessageEventArgs e)
        {
            _syncContext.Post(delegate(object state)
            {
                OnProgressMessage(e);
            }, null);
        }

        private void ThreadFinishedHandler()
        {
            // Set only when the request is resent, so that Finished is held back until the retry
            // ends.
            bool isSessionStarted = false;
            try
            {
                // Cleared first so that BeginSendRequest can restart from inside this handler.
                this.IsAsyncProcessing = false;

                OnProgressMessage(new ProgressMessageEventArgs(100));

                // Potrat serveroveho SSL certifikatu pri pouziti protokolu https
                if (this.AsyncException is UserWebException && ((UserWebException)this.AsyncException).Status == WebExceptionStatus.TrustFailure)
                {
                    // A handler decides through IgnoreError. If it agrees, the server
                    // certificate's hash becomes the trusted digest and the same request, URL and
                    // certificate URL are sent again.
                    HttpsCertificateTrustFailureEventArgs args = new HttpsCertificateTrustFailureEventArgs((UserWebException)this.AsyncException, LastServerCertificate, _url);
                    OnHttpsCertificateTrustFailure(args);
                    if (args.IgnoreError)
                    {
                        //  zapodminit to ze serverovy certifikat je na seznamu dovernych certifikatu a znovu zahajit komunikaci
                        TrustedHttpsCertificateDigest = LastServerCertificate.GetCertHashString();
                        BeginSendRequest(_request, _url, _responseSignatureCertificateURL);
                        isSessionStarted = true;
                    }
                }
            }
            finally
            {
                // Finished is raised once per cycle, even if a handler throws, except when a retry
                // has been started.
                if (!isSessionStarted)
                    OnFinished(EventArgs.Empty);
            }
        }

        #endregion

        #region BackgroundSenderExAsyncResult Implementation

        /// <summary>
        /// IAsyncResult completed by the sender's Finished event. It never completes synchronously,
        /// and its wait handle is created only when first requested.
        /// </summary>
        private class BackgroundSenderExAsyncResult : IAsyncResult, IDisposable
        {
            private volatile bool _isCompleted;
            private volatile ManualResetEvent _resetEvent;
            private object _syncObject = new object();

            public BackgroundSenderExAsyncResult(BackgroundSenderEx sender)
            {
                // navazat se na udalost Finished
                sender.Finished += delegate(object s, EventArgs e) { Complete(); };
                // navazat se na udalost Disposed, aby se uvolnil ManualResetEvent
                sender.Disposed += delegate(object s, EventArgs e) { Dispose(); };
            }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            private void Dispose(bool disposing)
            {
                if (disposing)
                {
                    if (_resetEvent != null)
                        _resetEvent.Close();
                }
            }

            private void Complete()
            {
                // This shares the lock with the AsyncWaitHandle getter, so a handle created during
                // completion is still signalled.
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
                get { return null; }
            }

            public WaitHandle AsyncWaitHandle
            {
                get
                {
                    // instantize "on demand"
                    if (_resetEvent == null)
                    {
                        lock (_syncObject)
                        {
                            if (_resetEvent == null)
                            {
                                _resetEvent = new ManualResetEvent(false);

                                // A handle created after completion is set at once, so waiters do
                                // not block.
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
                get { return false; }
            }

            public bool IsCompleted
            {
                get { return _isCompleted; }
            }

            #endregion
        }

        #endregion
    }
}
