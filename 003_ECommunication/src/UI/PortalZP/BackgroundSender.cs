/*
 * Runs one portal request on a dedicated worker thread and hands the outcome back to the thread
 * that called BeginSendRequest. BeginSendRequest validates its input, clears the previous results,
 * captures a WindowsFormsSynchronizationContext and starts AsyncSendRequest. The worker sends
 * through one reused CommunicationSession and downloads the response signature certificate when it
 * is needed. Session progress, and completion, are posted through the captured context.
 * ThreadFinishedHandler then clears the busy state and may raise HttpsCertificateTrustFailure and
 * resend with the server certificate pinned; otherwise it raises Finished, which completes the
 * IAsyncResult handed out.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Timers ;
using System.Windows.Forms;

namespace ECommunication.UI.PortalZP
{
	class BackgroundSender : Component, VALVIVEX.Tools.UI.Common.IProgressProvider
	{
		#region Private data

		/// <summary>
		/// Kept so that a trust-failure retry can resend the same request.
		/// </summary>
		private ECommunication.PortalZP.PortalZpRequest _request;
 
		private string _url;
		/// <summary>
		/// Cached so that a change of URL can be detected and the cached signature certificate
		/// dropped.
		/// </summary>
		private string _responseSignatureCertificateURL;

		/// <summary>
		/// Set while a send is running; ThreadFinishedHandler sets it back to null.
		/// </summary>
		private Thread _workerThread;

		/// <summary>
		/// Recreated on each BeginSendRequest; posts go to the thread that made that call.
		/// </summary>
		private WindowsFormsSynchronizationContext _syncContext;

		private volatile bool _isAsyncProcessing;
		/// <summary>
		/// Created on the first run and reused afterwards, so its ProgressMessage subscription is
		/// added once.
		/// </summary>
		private ECommunication.PortalZP.CommunicationSession _session;
 
		private int? _requestTimeout;

		#endregion

		/// <summary>
		/// Base.Dispose raises Disposed, which closes the wait handle of any outstanding async
		/// result.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (_workerThread != null
				&& _workerThread.IsAlive
				)
			{
				_workerThread.Abort();
			}
			
			base.Dispose(disposing);
		}

		[System.ComponentModel.DefaultValue(null)]
		public string TrustedHttpsCertificateDigest { get; set; }

		[System.ComponentModel.DefaultValue(null)]
		public int? RequestTimeout
		{
			get
			{
				return this._requestTimeout;
			}
			set
			{
				// Null passes because a lifted comparison with null is false; Infinite (-1)
				// passes; -5 throws.
				if (value < 0 && value != System.Threading.Timeout.Infinite)
				{
 throw new ArgumentOutOfRangeException("Timeout can be only be set to 'System.Threading.Timeout.Infinite' or a value >= 0.");
				}
				this._requestTimeout = value;
			}
		}

		#region Response fields

		[DefaultValue(null)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ECommunication.PortalZP.PortalZpResponse Response { get; private set; }

		[DefaultValue(null)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public X509Certificate2 ResponseSignatureCertificate { get; private set; }

		[DefaultValue(null)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Exception AsyncException { get; private set; }

		[DefaultValue(null)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public X509Certificate2 LastServerCertificate { get; private set; }

		#endregion

		#region IsAsyncProcessing

		public bool IsAsyncProcessing
		{
			get
			{
				return this._isAsyncProcessing;
			}
			private set
			{
				// The change event fires only on a real transition.
				if (this.IsAsyncProcessing != value)
				{
					this._isAsyncProcessing = value;
					this.OnIsAsyncProcessingChanged(EventArgs.Empty);
				}
			}
		}
		
		public event EventHandler IsAsyncProcessingChanged;

		protected virtual void OnIsAsyncProcessingChanged(EventArgs e)
		{
			if (this.IsAsyncProcessingChanged != null)
			{
				this.IsAsyncProcessingChanged(this, e);
			}
		}

		#endregion

		#region CancelledByUserRequest
		
		public bool CancelledByUserRequest
		{
			get
			{
				// Abort on the worker thread surfaces as a ThreadAbortException captured in
				// AsyncException, also when the web request wraps it, which is how a user cancel is recognised.
				return this.AsyncException?.GetBaseException() is ThreadAbortException;
			}
		}

		#endregion

		#region BeginSendRequest

		/// <summary>
		/// Precondition: no send is running. The returned result completes when Finished is raised.
		/// </summary>
		public IAsyncResult BeginSendRequest(ECommunication.PortalZP.PortalZpRequest request, string url, string responseSignatureCertificateURL)
		{
			if (this.IsAsyncProcessing == true)
			{
				throw new InvalidOperationException("Background processing is already running");
			}

			if (request == null)
			{
				throw new ArgumentNullException("request");
			}

			if (string.IsNullOrEmpty(url))
			{
				throw new ArgumentNullException("url");
			}
			if (string.IsNullOrEmpty(responseSignatureCertificateURL))
			{
				throw new ArgumentNullException("responseSignatureCertificateURL");
			}

			this._request = request;
			this._url = url;
			// A new certificate URL makes the cached certificate invalid, so it is cleared to
			// force a download.
			if (this._responseSignatureCertificateURL != responseSignatureCertificateURL)
			{
				this._responseSignatureCertificateURL = responseSignatureCertificateURL;
				this.ResponseSignatureCertificate = null;
			}

			this.Response = null;
			this.AsyncException = null;
			this.LastServerCertificate = null;

			// Created on the calling thread, so later posts run back on that thread.
			this._syncContext = new WindowsFormsSynchronizationContext();

			this.OnProgressMessage(new VALVIVEX.Tools.UI.Common.ProgressMessageEventArgs(Properties.Resources.COMMUNICATING_WITH_SERVER, 0));
			
			bool started = false;

			// Created before the worker starts, so its Finished subscription is already in place.
			var ar = new BackgroundSenderAsyncResult(this);
			try
			{
				this.IsAsyncProcessing = true;
				this._workerThread = new Thread(this.AsyncSendRequest);
				this._workerThread.Start();

				started = true;
			}
			finally
			{
				// Reached only when creating or starting the thread throws; busy state and
				// progress text are restored and the exception propagates.
				if (started == false)
				{
					this.IsAsyncProcessing = false;
					this.OnProgressMessage(new VALVIVEX.Tools.UI.Common.ProgressMessageEventArgs(string.Empty));
				}
			}

			return ar;
		}

		private class BackgroundSenderAsyncResult : IAsyncResult, IDisposable
		{
			private volatile bool _isCompleted;
			private volatile System.Threading.ManualResetEvent _resetEvent;
			private object _syncObject = new object();

			public BackgroundSenderAsyncResult(BackgroundSender sender)
			{
				// Finished completes the result; Disposed of the sender closes its handle.
				sender.Finished += (s, e) => this.Complete();
				sender.Disposed += (s, e) => this.Dispose();
			}

			#region IDisposable members

			public void Dispose()
			{
				this.Dispose(true);
				GC.SuppressFinalize(this);
			}

			private void Dispose(bool disposing)
			{
				if (disposing)
				{
					if (this._resetEvent != null)
					{
						this._resetEvent.Close();
					}
				}
			}

			#endregion

			private void Complete()
			{
				// Shares the lock with AsyncWaitHandle, so a handle created at the same moment as
				// completion still ends up set.
				lock (this._syncObject)
				{
					this._isCompleted = true;
					if (this._resetEvent != null)
					{
						this._resetEvent.Set();
					}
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
					// Checked twice, so the handle is created only when first requested, and only
					// once.
					if (this._resetEvent == null)
					{
						lock (this._syncObject)
						{
							if (this._resetEvent == null)
							{
								this._resetEvent = new ManualResetEvent(false);
								// A handle requested after completion starts already signalled.
								if (this._isCompleted)
								{
									this._resetEvent.Set();
								}
							}
						}
					}
					return this._resetEvent;
				}
			}

			public bool CompletedSynchronously
			{
				get { return false; }
			}

			public bool IsCompleted
			{
				get { return this._isCompleted; }
			}

			#endregion
		}

		#endregion

		#region Abort

		/// <summary>
		/// Join waits for the worker's finally block. Because that block skips posting on abort,
		/// ThreadFinishedHandler is called here so that Finished is still raised.
		/// </summary>
		public void Abort()
		{
			if (this._workerThread != null
				&& this._workerThread.IsAlive
				)
			{
				// Abort is a no-op when no worker is active or it has already ended.
				this.OnProgressMessage(new VALVIVEX.Tools.UI.Common.ProgressMessageEventArgs(Properties.Resources.CANCELLING_OPERATION, false));
				
				this._workerThread.Abort();
				this._workerThread.Join();

				this.ThreadFinishedHandler();
			}
		}
		
		#endregion

		#region ProgressMessage event
		
		public event VALVIVEX.Tools.UI.Common.ProgressMessageEventHandler ProgressMessage;

		protected virtual void OnProgressMessage(VALVIVEX.Tools.UI.Common.ProgressMessageEventArgs e)
		{
			if (this.ProgressMessage != null)
			{
				this.ProgressMessage(this, e);
			}
		}
		
		#endregion

		#region HttpsCertificateTrustFailure event

		public event HttpsCertificateTrustFailureEventHandler HttpsCertificateTrustFailure;

		protected virtual void OnHttpsCertificateTrustFailure(HttpsCertificateTrustFailureEventArgs e)
		{
			if (this.HttpsCertificateTrustFailure != null)
			{
				this.HttpsCertificateTrustFailure(this, e);
			}
		}

		#endregion

		#region Finished event
		
		public event EventHandler Finished;

		protected virtual void OnFinished(EventArgs e)
		{
			if (this.Finished != null)
			{
				this.Finished(this, e);
			}
		}
		
		#endregion

		private void AsyncSendRequest()
		{
			try
			{
				// Reset again on the worker, although BeginSendRequest has already cleared these.
				this.Response = null;
				this.AsyncException = null;
				this.LastServerCertificate = null;

				if (this._session == null)
				{
					this._session = new ECommunication.PortalZP.CommunicationSession();
					this._session.ProgressMessage += this.Session_ProgressMessage;
				}
				_session.RequestTimeout = this.RequestTimeout;
				_session.TrustedHttpsCertificateDigest = this.TrustedHttpsCertificateDigest;

				this.Response = this._session.SendRequestAndGetResponse(this._url, this._request);

				// czy potrzebujemy certyfikatu podpisu odpowiedzi

				if (this.Response != null)
				{
					// Example: two signed responses with the same certificate URL cause only one
					// download.
					if (this.Response.IsSigned && this.ResponseSignatureCertificate == null)
					{
						this.Session_ProgressMessage(this, new VALVIVEX.Tools.UI.Common.ProgressMessageEventArgs(Properties.Resources.DOWNLOADING_RESPONSE_SIGNATURE_CERTIFICATE, 0));
						var cerData = this._session.DownloadFile(this._responseSignatureCertificateURL);
						this.ResponseSignatureCertificate = new X509Certificate2(cerData);
					}
				}
			}
			catch (Exception ex)
			{
				// Every failure, including the abort, is stored for the UI side instead of
				// escaping the thread.
				this.AsyncException = ex;
			}
			finally
			{
				// Taken even after a failure, so the trust-failure handler can show the
				// certificate the server presented.
				this.LastServerCertificate = this._session.LastServerCertificate;

				// An aborted run does not post, because Abort itself calls ThreadFinishedHandler.
				if ((this.AsyncException?.GetBaseException() is ThreadAbortException) == false)
				{
					this._syncContext.Post((state) => this.ThreadFinishedHandler(), null);
				}
			}
		}

		private void Session_ProgressMessage(object sender, VALVIVEX.Tools.UI.Common.ProgressMessageEventArgs e)
		{
			// Post does not block, so the worker continues while the UI shows the message.
			this._syncContext.Post((state) => this.OnProgressMessage(e), null);
		}

		/// <summary>
		/// Runs on the BeginSendRequest thread via the post, or directly from Abort.
		/// </summary>
		private void ThreadFinishedHandler()
		{
			var startOver = false;
			try
			{
				// Cleared before any events are raised, so handlers can start a new send.
				this._workerThread = null;
				this.IsAsyncProcessing = false;
				this.OnProgressMessage(new VALVIVEX.Tools.UI.Common.ProgressMessageEventArgs(100));

				var wex = this.AsyncException as VALVIVEX.Tools.Exceptions.UserWebException;
				if (wex != null)
				{
					// Only a trust failure reported as UserWebException offers the retry.
					if (wex.Status == WebExceptionStatus.TrustFailure)
					{
						var ea = new HttpsCertificateTrustFailureEventArgs(
							wex, this.LastServerCertificate, this._url);
						this.OnHttpsCertificateTrustFailure(ea);
						if (ea.IgnoreError == true)
						{
							// Używane do ignorowania błędu trust failure.
							this.TrustedHttpsCertificateDigest = this.LastServerCertificate.GetCertHashString();
							// Possible here because IsAsyncProcessing is already false. The
							// earlier async result remains subscribed to Finished, so it completes
							// when the retry finishes.
							this.BeginSendRequest(this._request, this._url, this._responseSignatureCertificateURL);
							startOver = true;
						}
					}
				}
			}
			finally
			{
				if (startOver == false)
				{
					// In finally, so Finished is still raised when a trust-failure handler throws;
					// a restarted send raises it later instead.
					this.OnFinished(EventArgs.Empty);
				}
			}
		}
	}
}
