using System;
using System.ComponentModel;
using System.Drawing;
using System.Security;
using System.Threading;
using System.Windows.Forms;
using VALVIVEX.Tools.Exceptions;
using VALVIVEX.Tools.UI.Common;

namespace ECommunication.UI
{
    /// <summary>
    /// Form supporting waiting for the execution of a method in a worker thread.
    /// The form prevents all user input sent to the parent window of the worker thread.
    /// If cancel is clicked, the thread is unconditionally aborted. To handle the cancellation,
    /// the worker thread should catch the resulting <see cref="System.Threading.ThreadAbortException"/>.
    /// Possible exceptions is re-thrown in the caller thread with prefix <see cref="AsyncException"/>.
    /// </summary>
    internal class WaitingForm : FormBase
    {
        #region Fields
        volatile Delegate asyncInvokeMethod;
        volatile object[] asyncInvokeArguments;
        volatile object asyncInvokeResult;
        volatile Exception asyncInvokeException;

        volatile bool workerThreadFinished;
        volatile Thread workerThread;
        #endregion

        #region Constructors
        public WaitingForm()
        {
            InitializeComponent();

            // Preventing incorrect location on scaled screen.
            AutoPersistBounds = false;
        }
        #endregion

        #region Public Properties
        public string Message
        {
            get { return lblMessage.Text; }
            set { lblMessage.Text = value; }
        }
        #endregion

        #region Public Methods
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            // Prepare worker thread execution.
            if (workerThread != null)
            {
                // The worker is started only once the window handle exists. It finishes with
                // Invoke(Close), which needs that handle.
                workerThread.Start();
            }

            // Start cancel enabling timer.
            timer.Start();
        }

        /// <summary>
        /// Shows this dialog and asynchronously invokes the specified method in a worker thread.
        /// </summary>
        /// <exception cref="UserCancelledException">The user cancelled the the operation of the worker thread.</exception>
        /// <exception cref="AsyncException">An exception ocurred in the worker thread. <see cref="AsyncException.InnerException"/> is an actual exception.</exception>
        /// <exception cref="VALVIVEX.Tools.Exceptions.UserException">The worker thread threw <see cref="VALVIVEX.Tools.Exceptions.UserException"/>.</exception>
        public object InvokeAsyncMethod(IWin32Window owner, Delegate method, params object[] arguments)
        {
            if (method == null)
            {
                throw new ArgumentNullException("method");
            }

            asyncInvokeMethod = method;
            asyncInvokeArguments = arguments;
            asyncInvokeResult = null;
            asyncInvokeException = null;
            workerThreadFinished = false;

            // Initiate worker thread.
            ThreadStart start = new ThreadStart(WorkerThreadStart);
            workerThread = new Thread(start);
            workerThread.Name = "WorkerThread";
            // Publishes the fields set above before the UI thread starts the worker in
            // OnHandleCreated.
            Thread.MemoryBarrier();

            // Show dialog.
            ShowDialog(owner);

            // True only when the worker ran to the end and closed the dialog through Invoke. False
            // means the dialog was closed by the cancel button while the worker was still running.
            if (workerThreadFinished)
            {
                // Worker thread finished. Clean the resources.
                workerThread = null;

                // A UserException is rethrown unwrapped. Any other exception is wrapped in
                // AsyncException, and a null exception means the result is returned.
                if (asyncInvokeException is UserException)
                {
                    throw asyncInvokeException;
                }
                else if (asyncInvokeException != null)
                {
                    throw new AsyncException(asyncInvokeException);
                }
                else
                {
                    return asyncInvokeResult;
                }
            }
            else
            {
                // Abort execution of the worker thread = user cancelled.
                workerThread.Abort();
                // Waits until the aborted worker has unwound its catch blocks, so it no longer
                // writes the shared fields once the caller sees the cancellation.
                workerThread.Join();
                workerThread = null;
                throw new UserCancelledException();
            }
        }
        #endregion

        #region Event handlers
        /// <summary>
        /// Runs on the worker thread. It stores either the result or the exception and lets nothing
        /// escape except the abort caused by cancelling.
        /// </summary>
        private void WorkerThreadStart()
        {
            try
            {
                // Invoke the method.
                asyncInvokeResult = asyncInvokeMethod.DynamicInvoke(asyncInvokeArguments);
            }
            catch (Exception ex)
            {
                // DynamicInvoke wraps anything the target throws in TargetInvocationException. The
                // inner exception is the one the method actually threw.
                if (ex is System.Reflection.TargetInvocationException
                    && ex.InnerException != null)
                {
                    // Unwrap exception.
                    asyncInvokeException = ex.InnerException;
                }
                else
                {
                    asyncInvokeException = ex;
                }

                Thread.MemoryBarrier();
            }

            // Set only after the result or exception is stored, so a reader that sees true also
            // sees those values.
            workerThreadFinished = true;
            Thread.MemoryBarrier();

            // If the worker thread finished successfully, the join (UI) thread is most probably still executing the base.ShowDialog method.
            // So we need to post a message to it and do not progress further before it processes it.
            MethodInvoker invoker = Close;
            Invoke(invoker);
        }
        #endregion

        #region Client Events
        /// <summary>
        /// Occurs when clicking cancel button - before actual cancellation.
        /// </summary>
        public event EventHandler CancelClick;

        /// <summary>
        /// Raises the <see cref="CancelClick"/> event.
        /// </summary>
        protected virtual void OnCancelClick(EventArgs e)
        {
            if (CancelClick != null)
            {
                CancelClick(this, e);
            }
        }
        #endregion

        #region Private Event handlers
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Raised before the dialog closes. The worker is aborted only after ShowDialog
            // returns.
            OnCancelClick(EventArgs.Empty);
            DialogResult = btnCancel.DialogResult;
            Close();
        }

        /// <summary>
        /// The cancel button starts disabled and is enabled after a single 2000 ms tick. Stopping
        /// the timer keeps it from firing again.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            timer.Stop();
            btnCancel.Enabled = true;
        }
        #endregion

        #region Dispose, Designer
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Dispose controls which are not contained directly
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblMessage = new System.Windows.Forms.Label();
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.timer = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblMessage.ForeColor = System.Drawing.Color.Green;
            this.lblMessage.Location = new System.Drawing.Point(81, 9);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(156, 48);
            this.lblMessage.TabIndex = 3;
            this.lblMessage.Text = "Odesílám data...";
            this.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pictureBox
            // 
            this.pictureBox.Image = global::ECommunication.Properties.Resources.Working48x48;
            this.pictureBox.Location = new System.Drawing.Point(12, 9);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new System.Drawing.Size(48, 48);
            this.pictureBox.TabIndex = 2;
            this.pictureBox.TabStop = false;
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
            this.btnCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Enabled = false;
            this.btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnCancel.ForeColor = System.Drawing.Color.Black;
            this.btnCancel.Location = new System.Drawing.Point(85, 62);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(120, 32);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Přerušit";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // timer
            // 
            this.timer.Interval = 2000;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // WaitingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(271, 106);
            this.ControlBox = false;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.pictureBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WaitingForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Prosím čekejte...";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.PictureBox pictureBox;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Timer timer;
        #endregion
    }

    #region AsyncException
    /// <summary>
    /// Wraps an exception ocurring in <see cref="WaitingForm"/>'s worker thread.
    /// </summary>
    [Serializable]
    public sealed class AsyncException : Exception
    {
        #region Constructors
        /// <summary>
        /// Do not call this constructor.
        /// </summary>
        [Obsolete("You should always specify an error message.", true)]
        public AsyncException()
            : base("An exception ocurred in the worker thread.")
        {
        }

        /// <summary>
        /// Creates new instance of this class.
        /// </summary>
        public AsyncException(Exception innerException)
            : base("An exception ocurred in the worker thread.", innerException)
        {
        }

        /// <summary>
        /// Lets the runtime deserialize this [Serializable] exception.
        /// </summary>
        private AsyncException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets the original exception that ocurred in the WorkerThread and is wrapped by this exception.
        /// </summary>
        /// <returns>First exception in inner exception hierarchy tree that is not of type <see cref="AsyncException"/>.</returns>
        public Exception OriginalException
        {
            get
            {
                Exception current = this;
                // Peels off nested AsyncException wrappers. The result is null if the innermost
                // wrapper has no inner exception.
                while (current is AsyncException)
                {
                    current = current.InnerException;
                }
                return current;
            }
        }
        #endregion
    }
    #endregion
}
