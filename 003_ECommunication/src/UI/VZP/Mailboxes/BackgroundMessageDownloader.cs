using System;
using System.Collections.Generic;
using System.ComponentModel;
using VALVIVEX.Tools;
using VALVIVEX.Tools.UI.Common;
using ECommunication.VZP.Mailboxes;
using System.Threading;
using ECommunication.Mailboxes;
using System.Net;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using ECommunication.Configuration;
using VALVIVEX.Tools.Exceptions;
using System.Reflection;
using ECommunication.Properties;

namespace ECommunication.UI.VZP.Mailboxes
{
  ///<summary>
  ///Represents background (separate thread) downloader of messages from the specified secured mailbox.
  ///</summary>
  class BackgroundMessageDownloader : Component, IProgressProvider
  {
    private volatile bool _isAsyncProcessing;
    private Thread _workerThread;
    private WindowsFormsSynchronizationContext _syncContext;

    public BackgroundMessageDownloader()
      : base()
    {
    }

    public BackgroundMessageDownloader(IContainer container)
      : this()
    {
      container.Add(this);
    }

    #region Component overrides

    protected override void Dispose(bool disposing)
    {
      // A worker still running or waiting is aborted when the component is disposed. Unlike
      // Abort(), this does not join the thread or raise ThreadFinished.
      if (_workerThread != null)
      {
        ThreadState state = _workerThread.ThreadState;
        if (state == ThreadState.Running || state == ThreadState.WaitSleepJoin)
        {
          _workerThread.Abort();
        }
        _workerThread = null;
      }

      base.Dispose(disposing);
    }
    #endregion

    ///<summary>
    ///Gets/sets messages persistor which provides digest of the already downloaded messages.
    ///</summary>
    [DefaultValue(null)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public IMailboxMessagePersistor Persistor { get; set; }

    ///<summary>
    ///Public certificate which is utilized for signing the request. It is used for encrypting the symmetric password.
    ///</summary>
    [DefaultValue(null)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public X509Certificate2 SigningCertificate { get; set; }

    ///<summary>
    ///Public certificate which is used for HTTP challenge/response authentication.
    ///</summary>
    [DefaultValue(null)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public X509Certificate2 AuthenticationCertificate { get; set; }

    ///<summary>
    ///SecurityProtocol setting which should be used to connect to the B2B server over HTTPs.
    ///</summary>
    [DefaultValue(0)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public SecurityProtocolType SecurityProtocol { get; set; }

    ///<summary>
    ///The user ID (login).
    ///</summary>
    [DefaultValue(null)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string UserID { get; set; }

    ///<summary>
    ///Remote server (portal) address.
    ///Must start with HTTP:// or HTTPS://
    ///</summary>
    [DefaultValue(null)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string PortalURL { get; set; }

    ///<summary>
    ///Health care institution (subject) Hic code. Either directly specified Hic code of a subject or a code of a mailbox owner
    ///which inbox or outbox is being processed or _DISTRIBUTOR_ which contains more than a single subject. In such case instead
    ///of walking through it instance by instance an optimized call is given directly.
    ///</summary>
    [DefaultValue(null)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string HicCode { get; set; }

    /// <summary>
    /// Gets/sets digest of HTTPs certificate which was explicitly allowed by the user
    /// despite some error occurred while trying to establish a trusted over HTTPs.
    /// </summary>
    [DefaultValue(null)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string TrustedHttpsCertificateDigest { get; set; }

    /// <summary>
    /// Gets/sets creator user GUID.
    /// </summary>
    [DefaultValue(null)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string UserCreator { get; set; }

    /// <summary>
    /// Gets/sets wishful B2B protocol version to be used interacting with the Server.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public int B2BVersion { get; set; }

    ///<summary>
    ///Gets total count of downloaded messages.
    ///</summary>
    public int DownloadedMessagesCount { get; private set; }

    ///<summary>
    ///Gets unparsed errors.
    ///</summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public ICollection<ErrorDescriptor> Errors { get; private set; }

    ///<summary>
    ///Gets exception thrown during the last async processing.
    ///</summary>
    [DefaultValue(null)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public Exception ThreadException { get; private set; }
    
    ///<summary>
    ///Gets indicator if the downloads is running in background at this moment.
    ///</summary>
    public bool IsAsyncProcessing { get { return _isAsyncProcessing; } 
      private set
      {
        // IsAsyncProcessingChanged is raised only on a real change, so repeated resets raise no
        // duplicate notifications.
        if (IsAsyncProcessing != value)
        {
          _isAsyncProcessing = value;
          OnIsAsyncProcessingChanged(EventArgs.Empty);
        }
      }
    }

    /// <summary>
    /// A cancelled run is recognised only by the ThreadAbortException stored by the worker's catch
    /// block. Any other exception means the download itself failed.
    /// </summary>
    public bool CancelledByUserRequest { get { return ThreadException is ThreadAbortException; } }

    ///<summary>
    ///Starts asynchronous (separate thread) process of Downloading messages (automated synchronizing of Inbox and OutBox).
    ///Retrieving messages consists of communication with remote server (portal) (sending messages from the Outbox and downloading new messages to the Inbox).
    ///Runs in background (separate thread) which allows to process messages on the portal in parallel without blocking of GUI.
    ///</summary>
    ///<returns>Result of the requested downloading operation.</returns>
    public IAsyncResult BeginDownloadMessages()
    {
      if (IsAsyncProcessing)
      {
        throw new InvalidOperationException("Background processing is already running");
      }
      if (Persistor == null)
      {
        throw new InvalidOperationException("Persistor was not specified");
      }
      if (AuthenticationCertificate == null)
      {
        throw new InvalidOperationException("AuthenticationCertificate was not specified");
      }
      // The range is checked before the version-specific checks. Only version 1 needs a signing
      // certificate and a user ID; version 2 is validated with the common fields alone.
      if (B2BVersion < PortalVzpSpecificDefaults.MIN_B2B_VERSION || B2BVersion > PortalVzpSpecificDefaults.MAX_B2B_VERSION)
      {
        throw new ArgumentOutOfRangeException("value", string.Format("B2B version {0} is out of valid values range {1} to {2}.",
          B2BVersion, PortalVzpSpecificDefaults.MIN_B2B_VERSION, PortalVzpSpecificDefaults.MAX_B2B_VERSION));
      }
      if (B2BVersion == 1)
      {
        if (SigningCertificate == null)
        {
          throw new InvalidOperationException("SigningCertificate was not specified");
        }
        if (string.IsNullOrEmpty(UserID))
        {
          throw new InvalidOperationException("UserID was not specified");
        }
      }
      if (string.IsNullOrEmpty(PortalURL))
      {
        throw new InvalidOperationException("PortalURL was not specified");
      }
      if (string.IsNullOrEmpty(HicCode))
      {
        throw new InvalidOperationException("HicCode was not specified");
      }
      if (!PortalURL.StartsWith("https://", StringComparison.OrdinalIgnoreCase) &&
        !PortalURL.StartsWith("http://", StringComparison.OrdinalIgnoreCase))
      {
        throw new InvalidOperationException("PortalURL must start either with https:// or http://");
      }
      ThreadException = null;
      // The context is captured on the calling thread, which must be the UI thread. Every event
      // the worker raises is marshalled through it, including ThreadFinished.
      _syncContext = new WindowsFormsSynchronizationContext();

      OnProgressMessage(new ProgressMessageEventArgs(Resources.COMMUNICATING_WITH_SERVER, 0));

      bool success = false;
      BackgroundMessagesDownloaderAsyncResult result = new BackgroundMessagesDownloaderAsyncResult(this);
      // If starting the thread throws, the finally block resets the processing flag and clears the
      // progress text. That leaves the component able to start again.
      try
      {
        // The flag is set before the thread starts. A second call made while the new thread is
        // still starting then fails the IsAsyncProcessing check.
        IsAsyncProcessing = true;
        _workerThread = new Thread(AsyncDownloadMessages);
        _workerThread.Start();
        success = true;
        return result;
      }
      finally
      {
        if (!success)
        {
          IsAsyncProcessing = false;
          OnProgressMessage(new ProgressMessageEventArgs(string.Empty));
        }
      }
    }

    public void Abort()
    {
      if (_workerThread != null)
      {
        ThreadState state = _workerThread.ThreadState;
        if (state == ThreadState.Running || state == ThreadState.WaitSleepJoin)
        {
          OnProgressMessage(new ProgressMessageEventArgs(Resources.CANCELLING_OPERATION, false));
          _workerThread.Abort();
          // Join waits until the abort has unwound the worker and its finally block has run. Only
          // then is it safe to clear state and raise ThreadFinished from this thread.
          _workerThread.Join();
          ThreadFinishedHandler();
        }
      }
    }

    #region Events

    public event EventHandler IsAsyncProcessingChanged;

    protected virtual void OnIsAsyncProcessingChanged(EventArgs e)
    {
      if (IsAsyncProcessingChanged != null)
      {
        IsAsyncProcessingChanged(this, e);
      }
    }

    public event ProgressMessageEventHandler ProgressMessage;

    protected virtual void OnProgressMessage(ProgressMessageEventArgs e)
    {
      if (ProgressMessage != null)
      {
        ProgressMessage(this, e);
      }
    }

    ///<summary>
    ///Occurs when certificate specified in the SigningCertificate is about to be utilized.
    ///GUI should react appropriately to give user a chance to be sure the intended certificate is in use (for instance request PIN for signing certificate).
    ///</summary>
    public event SigningRequestEventHandler SigningRequest;

    protected virtual void OnSigningRequest(SigningRequestEventArgs e)
    {
      if (SigningRequest != null)
      {
        SigningRequest(this, e);
      }
    }
    
    /// <summary>
    /// Raised when a certificate of HTTPs server cannot be validated.
    /// </summary>
    public event HttpsCertificateTrustFailureEventHandler HttpsCertificateTrustFailure;

    protected virtual void OnHttpsCertificateTrustFailure(HttpsCertificateTrustFailureEventArgs e)
    {
      if (HttpsCertificateTrustFailure != null)
      {
        HttpsCertificateTrustFailure(this, e);
      }
    }

    public event EventHandler ThreadFinished;

    protected virtual void OnThreadFinished(EventArgs e)
    {
      if (ThreadFinished != null)
      {
        ThreadFinished(this, e);
      }
    }

    #endregion

    private class BackgroundMessagesDownloaderAsyncResult : IAsyncResult, IDisposable
    {
      private volatile bool _isCompleted;
      private volatile ManualResetEvent _resetEvent;

      private object _syncObject = new object();

      public BackgroundMessagesDownloaderAsyncResult(BackgroundMessageDownloader downloader)
      {
        // Completion is driven by the downloader's ThreadFinished event. A subscription is added
        // on every BeginDownloadMessages call and is never removed.
        downloader.ThreadFinished += delegate { Complete(); };
        downloader.Disposed += delegate { Dispose(true); };
      }

      ~BackgroundMessagesDownloaderAsyncResult()
      {
        Dispose(false);
      }

      void IDisposable.Dispose()
      {
        Dispose(true);
        GC.SuppressFinalize(this);
      }

      private void Dispose(bool disposing)
      {
        if (_resetEvent != null)
        {
          _resetEvent.Close();
        }
      }

      private void Complete()
      {
        lock (_syncObject)
        {
          _isCompleted = true;
          if (_resetEvent != null)
          {
            _resetEvent.Set();
          }
        }
      }

      public Object AsyncState { get { return null; } }

      public WaitHandle AsyncWaitHandle
      {
        get
        {
          // The wait handle is created lazily, with double-checked locking. If the run already
          // finished, it is created signalled, so a late waiter does not block forever. Complete()
          // takes the same lock, so a completion cannot slip in between creating the handle and
          // checking _isCompleted.
          if (_resetEvent == null)
          {
            lock (_syncObject)
            {
              if (_resetEvent == null)
              {
                _resetEvent = new ManualResetEvent(false);
                if (_isCompleted)
                {
                  _resetEvent.Set();
                }
              }
            }
          }
          return _resetEvent;
        }
      }

      public Boolean CompletedSynchronously { get { return false; } }

      public Boolean IsCompleted { get { return _isCompleted; } }
    }

    private void AsyncDownloadMessages()
    {
      IMessageDownloader downloader = null;
      try
      {
        // Results from a previous run are cleared first, so a failed run never reports stale
        // counts or errors.
        DownloadedMessagesCount = 0;
        Errors = null;
        ThreadException = null;
        if (B2BVersion == 2)
        {
          downloader = new ECommunication.VZP.B2BWSS2.Mailboxes.MessageDownloader();
        }
        else if (B2BVersion == 1)
        {
          downloader = new ECommunication.VZP.Mailboxes.MessageDownloader();
        }
        else
        {
          throw new InvalidOperationException(string.Format("Invalid value '{0}' for B2B version.", B2BVersion));
        }
        downloader.Persistor = Persistor;
        downloader.SigningCertificate = SigningCertificate;
        downloader.AuthenticationCertificate = AuthenticationCertificate;
        downloader.SecurityProtocol = SecurityProtocol;
        downloader.UserID = UserID;
        downloader.PortalURL = PortalURL;
        downloader.HicCode = HicCode;
        downloader.TrustedHttpsCertificateDigest = TrustedHttpsCertificateDigest;
        // UserCreator is filled from the UserCreator property.
        downloader.UserCreator = UserCreator;

        downloader.ProgressMessage += Downloader_ProgressMessage;
        downloader.HttpsCertificateTrustFailure += Downloader_HttpsCertificateTrustFailure;
        downloader.SigningRequest += Downloader_SigningRequest;
        downloader.DownloadMessages();
        DownloadedMessagesCount = downloader.DownloadedMessagesCount;
        Errors = downloader.Errors;
        // A digest the user accepted during this run is kept for the next run. A null digest never
        // overwrites one that was stored earlier.
        if (downloader.TrustedHttpsCertificateDigest != null)
        {
          TrustedHttpsCertificateDigest = downloader.TrustedHttpsCertificateDigest;
        }
      }
      catch (Exception ex)
      {
        ThreadException = ex;
      }
      finally
      {
        // The handlers are detached even on failure or abort, so a downloader instance never holds
        // references back to this component.
        if (downloader != null)
        {
          downloader.ProgressMessage -= Downloader_ProgressMessage;
          downloader.HttpsCertificateTrustFailure -= Downloader_HttpsCertificateTrustFailure;
          downloader.SigningRequest -= Downloader_SigningRequest;
        }
        // An aborted worker posts nothing, because Abort() already ran ThreadFinishedHandler on
        // the UI thread after Join. Posting here as well would finish the run twice and raise
        // ThreadFinished twice.
        if (!(ThreadException is ThreadAbortException))
        {
          _syncContext.Post(delegate { ThreadFinishedHandler(); }, null);
        }
      }
    }

    private void Downloader_ProgressMessage(object sender, ProgressMessageEventArgs e)
    {
      // call this in the main thread context
      _syncContext.Post(delegate { OnProgressMessage(e); }, null);
    }

    private void Downloader_SigningRequest(object sender, SigningRequestEventArgs e)
    {
      // call this in the main thread context
      ExecuteOnUiThread(delegate { OnSigningRequest(e); });
    }

    private void Downloader_HttpsCertificateTrustFailure(object sender, HttpsCertificateTrustFailureEventArgs e)
    {
      // call this in the main thread context
      ExecuteOnUiThread(delegate { OnHttpsCertificateTrustFailure(e); });
    }
    
    private void ExecuteOnUiThread(MethodInvoker func)
    {
      Exception exceptionOnUiThread = null;
      SendOrPostCallback callback = delegate
      {
        try
        {
          func();
        }
        catch (Exception ex)
        {
          exceptionOnUiThread = ex;
        }
      };
      // Send blocks the worker until the UI handler returns, so the handler can answer the prompt
      // (PIN, trust decision) before the download continues. Exceptions are captured on the UI
      // thread and rethrown here on the worker, so they end the download instead of reaching the
      // message loop.
      _syncContext.Send(callback, null);
      if (exceptionOnUiThread != null)
      {
        // A UserException anywhere in the inner-exception chain is rethrown as it is, so the
        // message meant for the user survives. Any other exception is rethrown as a
        // TargetInvocationException, and one that already is such is not wrapped twice.
        UserException userEx = GetBaseUserException(exceptionOnUiThread);
        if (userEx != null)
        {
          throw userEx;
        }
        if (exceptionOnUiThread is TargetInvocationException)
        {
          throw exceptionOnUiThread;
        }
        throw new TargetInvocationException(exceptionOnUiThread);
      }
    }

    private UserException GetBaseUserException(Exception ex)
    {
      UserException userEx = null;
      // Walks InnerException links from the outermost exception inward and returns the first
      // UserException found. It returns null if the chain holds none or ex is null.
      while (ex != null && (userEx = ex as UserException) == null)
      {
        ex = ex.InnerException;
      }
      return userEx;
    }

    private void ThreadFinishedHandler()
    {
      try
      {
        // The worker reference is cleared and processing is marked finished before 100% is
        // reported. ThreadFinished is raised in finally, so waiters on the async result are
        // released even if a progress handler throws.
        _workerThread = null;
        IsAsyncProcessing = false;
        OnProgressMessage(new ProgressMessageEventArgs(100));
      }
      finally
      {
        OnThreadFinished(EventArgs.Empty);
      }
    }
  }
}
