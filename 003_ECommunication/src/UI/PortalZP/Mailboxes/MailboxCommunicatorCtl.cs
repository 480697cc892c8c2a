/*
 * Shows a list of mailbox tasks, gets each task's portal request ready (signed with the task's
 * certificate, or stamped with an SMS ticket), then sends the tasks one after another through a
 * background sender, collecting failed ones in a separate error grid. SignAndStartSending is the
 * entry point: it checks preconditions, sets IsProcessing, prepares the tasks and starts sending
 * at index 0. Each Finished event from the sender records the outcome on the current task and
 * starts the next, so CurrentTaskIndex is the cursor shared by the whole sequence. When it returns
 * to -1, processing ends and the tab control is enabled again. A warning panel reports
 * hash-algorithm and certificate-expiry problems and is refreshed whenever the authentication type
 * or the certificates change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using VALVIVEX.Tools;
using VALVIVEX.Tools.Exceptions;
using VALVIVEX.Tools.UI;
using VALVIVEX.Tools.UI.Common;
using ECommunication.PortalZP;
using ECommunication.Properties;
using VALVIVEX.Tools.Helpers;

namespace ECommunication.UI.PortalZP.Mailboxes
{
    internal partial class MailboxCommunicatorCtl : UserControl
    {
        public MailboxCommunicatorCtl()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Design mode is skipped so the designer never runs the OS check or the certificate
            // scan. BeginInvoke queues AfterLoad on the message loop, so it runs after the load
            // sequence has finished rather than inside it.
            if (!UIHelper.IsDesignMode(this))
            {
                BeginInvoke(new MethodInvoker(this.AfterLoad));
            }
        }

        private void AfterLoad()
        {
            ActivateSigning();
        }

        /// <summary>
        /// Acts on whichever tab is selected. On the task tab it opens the task dialog. On the
        /// error tab it shows the stored error. It refuses to run while a send or sign run is in
        /// progress.
        /// </summary>
        public void ShowDetail()
        {
            if (IsProcessing)
                throw new InvalidOperationException("The control is currently processing.");

            if (tabControl.SelectedTab == tpTasks)
            {
                MailboxTask t = this.GetCurrentTask();
                if (t != null)
                {
                    using (MailboxTaskForm frm = new MailboxTaskForm())
                    {
                        frm.Task = t;
                        frm.ShowDialog(this);
                    }
                }
                // The expiry warnings are recalculated after the dialog closes, so the panel
                // matches the task's certificate as it stands now.
                if (AuthenticationType == PortalZPAuthenticationType.Certificate)
                {
                    CheckCertificatesExpiration(false);
                }
            }
            else
            {
                MailboxTask t = this.GetCurrentErrorTask();
                if (t != null)
                {
                    // A missing exception or a UserException carries a message meant for the user,
                    // so only ErrorString is shown. Any other exception first asks Yes/No with No
                    // as the default, and shows the full exception only after a Yes.
                    if (t.Exception == null || t.Exception is UserException)
                    {
                        BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, t.ErrorString);
                    }
                    else
                    {
                        string message = Resources.CRITICAL_ERROR_DURING_TASK_EXECUTE_DESCRIPTION;
                        message += "\r\n\r\n";
                        message += Resources.WANT_TO_SEND_EXCEPTION_QUESTION;
                        message += "\r\n\r\n";
                        message += Resources.CRITICAL_ERROR_DURING_TASK_EXECUTE_TIP;

                        if (MessageBox.Show(this, message,
                            Resources.ERROR, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                        {
                            BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, t.Exception);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Works only on the task tab; on the error tab the call does nothing. The error collection
        /// also has AllowRemove off.
        /// </summary>
        public void DeleteCurrentTask()
        {
            if (IsProcessing)
                throw new InvalidOperationException("The control is currently processing.");

            if (tabControl.SelectedTab == tpTasks)
            {
                MailboxTask t = this.GetCurrentTask();
                if (t != null)
                {
                    Tasks.Remove(t);

                    // After a removal the grid can be left with a current row that is not
                    // highlighted; selecting it again keeps a visible selection for the next
                    // delete or detail call.
                    if (dataGridViewTasks.SelectedRows.Count < 1 && dataGridViewTasks.CurrentRow != null)
                    {
                        dataGridViewTasks.CurrentRow.Selected = true;
                    }
                }
            }
        }

        /// <summary>
        /// Returns false when the user cancels during signing or a task could not be signed.
        /// Returns true once the first asynchronous send has begun; results arrive later through
        /// BackgroundSender_Finished. Throws when already processing, when SMS mode has no ticket,
        /// or when the list is empty.
        /// </summary>
        public bool SignAndStartSending()
        {
            if (IsProcessing)
                throw new InvalidOperationException("The processing is already running.");

            if (AuthenticationType == PortalZPAuthenticationType.SMS && AuthenticationTicket == null)
            {
                throw new InvalidOperationException("No authentication ticket.");
            }
            if (mailboxTaskCollection.Count < 1)
                throw new UserException(Resources.NO_TASKS_IN_THE_LIST);

            // processingStarted stays false on every early return or exception, so the finally
            // block resets IsProcessing. Only a successful hand-off to the sender leaves it true
            // for BackgroundSender_Finished to clear.
            bool processingStarted = false;
            try
            {
                IsProcessing = true;

                if (AuthenticationType == PortalZPAuthenticationType.Certificate)
                {
                    // SignTasks can show dialogs and remove tasks, and IsProcessing is already set
                    // so the grids stay disabled meanwhile.
                    if (!SignTasks())
                        return false;
                }
                else if (AuthenticationType == PortalZPAuthenticationType.SMS)
                {
                    Tasks.ForEach(delegate(MailboxTask T)
                    {
                        T.SetSmsAuthenticationTicket(AuthenticationTicket.Login,
                            AuthenticationTicket.SmsCode);
                    });
                }
                else
                {
                    throw new InvalidOperationException(string.Format(
                        "Invalid authentication type '{0}'", AuthenticationType));
                }

                // Checked again because SignTasks may have removed every task that lacked a
                // certificate or had an expired one.
                if (mailboxTaskCollection.Count < 1)
                    throw new UserException(Resources.NO_TASKS_IN_THE_LIST);

                // Start async communication
                this.StartSendingTask(0);

                processingStarted = true;
            }
            finally
            {
                if (!processingStarted)
                {
                    IsProcessing = false;
                }
            }
            return true;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public MailboxTaskCollection Tasks
        {
            get { return mailboxTaskCollection; }
        }

        [DefaultValue(PortalZPAuthenticationType.Certificate)]
        public PortalZPAuthenticationType AuthenticationType
        {
            get { return _authenticationType; }
            // Setting the same value does nothing. A new value is copied to every task, shows the
            // certificate column only in Certificate mode, and reruns ActivateSigning, which
            // clears all warnings first.
            set
            {
                if (this.AuthenticationType != value)
                {
                    _authenticationType = value;

                    Tasks.ForEach(delegate(MailboxTask T)
                    {
                        T.AuthenticationType = value;
                    });

                    colSigningCertificateString.Visible = (value == PortalZPAuthenticationType.Certificate);

                    ActivateSigning();
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SmsAuthenticationTicket AuthenticationTicket { get; set; }

        /// <summary>
        /// True only for the length of one SignTask call; it blocks a nested signing.
        /// </summary>
        public bool IsSigning { get; private set; }

        /// <summary>
        /// Set by ActivateSigning from OS support. SignTasks may switch it if signing fell back to
        /// another algorithm and the user accepted that.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DigestAlgorithm HashAlgorithm { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool SuppressCngProviderWarning { get; set; }


        /// <summary>
        /// Assigns the same certificate, which may be null, to every task in the list. The expiry
        /// warnings are then refreshed in Certificate mode.
        /// </summary>
        public void SetCertificateForAllTasks(X509Certificate2 certificate)
        {
            Tasks.ForEach(delegate(MailboxTask T)
            {
                T.SigningCertificate = certificate;
            });

            if (AuthenticationType == PortalZPAuthenticationType.Certificate)
            {
                CheckCertificatesExpiration(false);
            }
        }

        /// <summary>
        /// Looks at tasks in list order and returns the first assigned certificate, or null when no
        /// task has one.
        /// </summary>
        public X509Certificate2 GetFirstNonNullCertificate()
        {
            MailboxTask task = Tasks.FirstOrDefault(delegate(MailboxTask T)
            {
                return (T.SigningCertificate != null);
            });

            return (task != null) ? task.SigningCertificate : null;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int? RequestTimeout
        {
            get
            {
                return backgroundSender.RequestTimeout;
            }
            set
            {
                backgroundSender.RequestTimeout = value;
            }
        }

        /// <summary>
        /// Derived from CurrentTaskIndex, where -1 means that no task is being sent.
        /// </summary>
        public bool IsSending
        {
            get { return (CurrentTaskIndex >= 0); }
        }

        public event EventHandler IsSendingChanged;
        protected virtual void OnIsSendingChanged(EventArgs e)
        {
            if (IsSendingChanged != null) IsSendingChanged(this, e);
        }

        public bool IsProcessing
        {
            get
            {
                return _isProcessing;
            }
            // Raises IsProcessingChanged only on a real change, so setting the same value twice
            // does not raise it twice.
            private set
            {
                if (this.IsProcessing != value)
                {
                    _isProcessing = value;
                    this.OnIsProcessingChanged(EventArgs.Empty);
                }
            }
        }

        public event EventHandler IsProcessingChanged;

        protected virtual void OnIsProcessingChanged(EventArgs e)
        {
            // The tab control is disabled while processing, which blocks grid clicks and tab
            // switching until the run ends.
            if (IsProcessing)
                tabControl.Enabled = false;
            else
                tabControl.Enabled = true;

            if (IsProcessingChanged != null) IsProcessingChanged(this, e);
        }

        public bool HasAnyResponse
        {
            get { return Tasks.Exists(delegate(MailboxTask t) { return (t.PortalResponse != null); }); }
        }

        /// <summary>
        /// Counts the tasks that BackgroundSender_Finished has added to the error collection.
        /// </summary>
        public bool HasAnyError
        {
            get { return (errorMailboxTaskCollection.Count > 0); }
        }

        public event EventHandler<MailboxTaskEventArgs> MailboxTaskProcessingFinished;
        protected virtual void OnMailboxTaskProcessingFinished(MailboxTaskEventArgs e)
        {
            if (MailboxTaskProcessingFinished != null) MailboxTaskProcessingFinished(this, e);
        }


        private MailboxTask GetCurrentTask()
        {
            MailboxTask t = null;
            DataGridViewRow row = dataGridViewTasks.CurrentRow;
            if (row != null)
            {
                // The grid row index is mapped to the bound item through the CurrencyManager of
                // the grid's data source, so the task comes from the bound list and not from the
                // cells.
                CurrencyManager cm = (CurrencyManager)this.dataGridViewTasks.BindingContext[this.dataGridViewTasks.DataSource, this.dataGridViewTasks.DataMember];
                t = (MailboxTask)cm.List[row.Index];
            }
            return t;
        }

        private MailboxTask GetCurrentErrorTask()
        {
            MailboxTask t = null;
            DataGridViewRow row = dataGridViewErrors.CurrentRow;
            if (row != null)
            {
                CurrencyManager cm = (CurrencyManager)this.dataGridViewErrors.BindingContext[this.dataGridViewErrors.DataSource, this.dataGridViewErrors.DataMember];
                t = (MailboxTask)cm.List[row.Index];
            }
            return t;
        }

        /// <summary>
        /// Clears all warnings first, so in SMS mode the panel ends up empty. In Certificate mode
        /// it picks SHA256 when the OS supports SHA-2, and otherwise SHA1 along with an OS warning.
        /// It then adds any certificate-expiry warning.
        /// </summary>
        private void ActivateSigning()
        {
            ClearAllWarnings();

            if (AuthenticationType == PortalZPAuthenticationType.Certificate)
            {
                if(CryptoHelper.CurrentOsSupportsSha2())
                {
                    HashAlgorithm = DigestAlgorithm.SHA256;
                }else
                {
                    AddWarning("OS_SHA256", Resources.CNG_OS_WARNING, HelpParams.CNG_OS_WARNING);
                    HashAlgorithm = DigestAlgorithm.SHA1;
                }
                CheckCertificatesExpiration(false);
            }
        }

        /// <summary>
        /// Only warnings of type "CERTIFICATE" are replaced, so the OS warning stays. Tasks without
        /// a certificate are ignored. At most one warning is added, and an expired or not-yet-valid
        /// certificate takes priority over one that expires soon.
        /// </summary>
        private void CheckCertificatesExpiration(bool showWarningMessageBox)
        {
            ClearWarningsOfType("CERTIFICATE");

            int days = ApplicationSettings.CertificatesExpirationWarningDaysBefore;

            string warning = null;
            string help = null;
            DateTime now = DateTime.Now;

            if (Tasks.Exists(delegate(MailboxTask t)
            {
                return (t.SigningCertificate != null && (now < t.SigningCertificate.NotBefore || now > t.SigningCertificate.NotAfter));
            }))
            {
                warning = Resources.AT_LEAST_ONE_CERTIFICATE_IS_EXPIRED_WARNING;
                help = HelpParams.AT_LEAST_ONE_CERTIFICATE_IS_EXPIRED_WARNING;
            }
            else if (days > 0 && Tasks.Exists(delegate(MailboxTask t)
            {
                return (t.SigningCertificate != null && (DateTime.Now + new TimeSpan(days, 0, 0, 0)) > t.SigningCertificate.NotAfter);
            }))
            {
                warning = Resources.AT_LEAST_ONE_CERTIFICATE_WILL_EXPIRE_SOON_WARNING;
                help = HelpParams.AT_LEAST_ONE_CERTIFICATE_WILL_EXPIRE_SOON_WARNING;
            }

            if (warning != null)
            {
                AddWarning("CERTIFICATE", warning, help);

                // Every call shown here passes false, so the warning appears only in the panel.
                if (showWarningMessageBox)
                {
                    UIHelper.ShowMessageBox(this, warning,
                        ECommunication.Properties.Resources.WARNING, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, help);
                }
            }
        }

        /// <summary>
        /// Runs three phases in order: tasks with no certificate, then tasks with expired
        /// certificates, then signing. In the first two phases the user may confirm removing the
        /// listed tasks; Cancel, the default button, returns false and leaves the list as it was.
        /// Any false result leaves the run unstarted.
        /// </summary>
        private bool SignTasks()
        {
            List<MailboxTask> tasksWithNoCertificate = Tasks.FindAll(delegate(MailboxTask T)
            {
                return (T.SigningCertificate == null);
            });
            if (tasksWithNoCertificate.Count > 0)
            {
                string message;
                if (tasksWithNoCertificate.Count == 1)
                {
                    message = string.Format(Resources.HIC_REQUEST_HAS_NO_CERTIFICATE_SELECTED,
                        tasksWithNoCertificate[0].HicCode);
                }
                else
                {
                    // With several tasks the HIC codes are joined with ", ", so codes 111 and 205
                    // become "111, 205". A single task uses the singular message with its code.
                    message = string.Format(Resources.HIC_REQUESTS_0_HAVE_NO_CERTIFICATES_SELECTED,
                        string.Join(", ", tasksWithNoCertificate.ConvertAll(delegate(MailboxTask T) { return T.HicCode; }).ToArray()));
                }

                message += "\r\n\r\n";
                message += Resources.REALLY_WANT_TO_CONTINUE_QUESTION;
                message += "\r\n\r\n";

                if (tasksWithNoCertificate.Count == 1)
                    message += Resources.HIC_REQUEST_WILL_BE_REMOVED_FROM_LIST;
                else
                    message += Resources.HIC_REQUESTS_WILL_BE_REMOVED_FROM_LIST;

                message += "\r\n";
                message += Resources.CLICK_CANCEL_TO_RETURN_AND_FIX_ERROR;

                if (MessageBox.Show(this, message, Resources.ERROR,
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2) != DialogResult.OK)
                {
                    return false;
                }

                foreach (MailboxTask i in tasksWithNoCertificate)
                {
                    mailboxTaskCollection.Remove(i);
                }
            }

            // After the first phase every remaining task has a certificate, so NotBefore and
            // NotAfter can be read without a null check.
            if (!Defaults.AllowExpiredClientCertificate)
            {
                DateTime now = DateTime.Now;
                List<MailboxTask> tasksWithExpiredCertificate = Tasks.FindAll(delegate(MailboxTask T)
                {
                    return (now < T.SigningCertificate.NotBefore || now > T.SigningCertificate.NotAfter);
                });
                if (tasksWithExpiredCertificate.Count > 0)
                {
                    string message;
                    if (tasksWithExpiredCertificate.Count == 1)
                    {
                        message = string.Format(Resources.HIC_REQUEST_HAS_EXPIRED_CERTIFICATE,
                            tasksWithExpiredCertificate[0].HicCode);
                    }
                    else
                    {
                        message = string.Format(Resources.HIC_REQUESTS_0_HAVE_EXPIRED_CERTIFICATES,
                            string.Join(", ", tasksWithExpiredCertificate.ConvertAll(delegate(MailboxTask T) { return T.HicCode; }).ToArray()));
                    }

                    message += "\r\n\r\n";
                    message += Resources.REALLY_WANT_TO_CONTINUE_QUESTION;
                    message += "\r\n\r\n";

                    if (tasksWithExpiredCertificate.Count == 1)
                        message += Resources.HIC_REQUEST_WILL_BE_REMOVED_FROM_LIST;
                    else
                        message += Resources.HIC_REQUESTS_WILL_BE_REMOVED_FROM_LIST;

                    message += "\r\n";
                    message += Resources.CLICK_CANCEL_TO_RETURN_AND_FIX_ERROR;

                    if (MessageBox.Show(this, message, Resources.ERROR,
                        MessageBoxButtons.OKCancel, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2) != DialogResult.OK)
                    {
                        return false;
                    }

                    foreach (MailboxTask i in tasksWithExpiredCertificate)
                    {
                        mailboxTaskCollection.Remove(i);
                    }
                }
            }

            // The digest algorithm is passed by ref, so the signing call can change it. The
            // changed value is kept for the tasks that follow.
            DigestAlgorithm currentDigestAlgorithm = this.HashAlgorithm;
            foreach (MailboxTask t in mailboxTaskCollection)
            {
                // Tasks that are already signed are skipped. A later call after an abort only
                // signs what is still unsigned.
                if (!t.PortalRequestIsSigned)
                {
                    this.SignTask(t, ref currentDigestAlgorithm);
                    if (t.PortalRequestIsSigned)
                    {
                        // A changed algorithm means signing used something other than
                        // HashAlgorithm. On Yes the new algorithm becomes the default and the
                        // "don't ask again" choice is stored. On No this task's signature is
                        // removed and the run stops, so no task is left signed with an unapproved
                        // algorithm.
                        if (currentDigestAlgorithm != this.HashAlgorithm && !this.SuppressCngProviderWarning)
                        {
                            bool checkBoxChecked = false;

                            if (ShowCngProviderWarningMessageBox(out checkBoxChecked) == DialogResult.Yes)
                            {
                                this.HashAlgorithm = currentDigestAlgorithm;
                                this.SuppressCngProviderWarning = checkBoxChecked;
                            }
                            else
                            {
                                t.RemoveRequestSignature();

                                return false;
                            }
                        }
                    }
                    else
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The checkbox starts unchecked. Its final state comes back through the ref argument and
        /// reaches the caller as the out value.
        /// </summary>
        private DialogResult ShowCngProviderWarningMessageBox(out bool checkBoxChecked)
        {
            checkBoxChecked = false;
            return SuppressibleMessageBox.ShowModal(this,
                Resources.CNG_PROVIDER_WARNING + "\r\n\r\n" + Resources.CONTINUE_QUESTION,
                Resources.WARNING, null, SuppressibleMessageBoxButtons.YesNo, SuppressibleMessageBoxIcon.Warning,
                SuppressibleMessageBoxDefaultButton.Button1, HelpParams.CNG_PROVIDER_WARNING, ref checkBoxChecked);
        }

        /// <summary>
        /// Marks the task as Signing for the grid while the request is signed and resets it to
        /// NoAction afterwards. The control's window handle is passed to the signing call.
        /// IsSigning is cleared in finally even if signing throws.
        /// </summary>
        private void SignTask(MailboxTask task, ref DigestAlgorithm digestAlgorithm)
        {
            if (IsSigning) throw new InvalidOperationException("Already signing");
            try
            {
                IsSigning = true;

                task.CurrentAction = MailboxTaskActionEnum.Signing;

                task.SignPortalRequest(ref digestAlgorithm, true, Handle);

                task.CurrentAction = MailboxTaskActionEnum.NoAction;
            }
            finally
            {
                IsSigning = false;
            }
        }

        /// <summary>
        /// -1 is the idle value of the sending cursor. Indexes from 0 up point into
        /// mailboxTaskCollection.
        /// </summary>
        private int _currentTaskIndex = -1;
        private PortalZPAuthenticationType _authenticationType = PortalZPAuthenticationType.Certificate;
        private bool _isProcessing;
        private int CurrentTaskIndex
        {
            get { return _currentTaskIndex; }
            // Accepts -1 through Count inclusive. IsSendingChanged is raised only when the value
            // crosses between negative and non-negative: -1 to 0 raises it, 0 to 1 does not, and 2
            // to -1 raises it again.
            set
            {
                if (value < -1 || value > mailboxTaskCollection.Count)
                    throw new ArgumentOutOfRangeException("value");

                bool oldSendingState = (this._currentTaskIndex < 0 && value >= 0) || (this._currentTaskIndex >= 0 && value < 0);
                _currentTaskIndex = value;

                if (oldSendingState)
                {
                    OnIsSendingChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// The cursor is set before BeginSendRequest, so the Finished handler can look up this
        /// task. If any step throws, the cursor goes back to -1 and the task is marked as an error
        /// before the exception propagates.
        /// </summary>
        private void StartSendingTask(int taskIndex)
        {
            bool started = false;
            MailboxTask currentTask = null;
            try
            {
                currentTask = mailboxTaskCollection[taskIndex];
                lblTaskDescription.Text = string.Format(Resources.COMMUNICATING_WITH_PORTAL_0_, currentTask.HicCode);
                currentTask.CurrentAction = MailboxTaskActionEnum.Sending;
                this.CurrentTaskIndex = taskIndex;
                backgroundSender.BeginSendRequest(currentTask.PortalRequest, currentTask.PortalUrl,  currentTask.ResponseSignatureCertificateUrl);

                started = true;
            }
            finally
            {
                if (!started)
                {
                    CurrentTaskIndex = -1;
                    if (currentTask != null)
                        currentTask.CurrentAction = MailboxTaskActionEnum.SendFinishedWithError;
                }
            }
        }

        /// <summary>
        /// Lets the user decide whether to accept the failing HTTPS certificate; the answer goes
        /// back to the sender through IgnoreError. Exceptions from the dialog are shown here rather
        /// than thrown into the sender.
        /// </summary>
        private void BackgroundSender_HttpsCertificateTrustFailure(object sender, HttpsCertificateTrustFailureEventArgs e)
        {
            try
            {
                bool ignore;
                HttpsCertificateResolverForm.ResolveProblem(this, e.Exception, e.Certificate, e.Url, out ignore);
                e.IgnoreError = ignore;
            }
            catch (Exception ex)
            {
                BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, ex);
            }
        }

        private void BackgroundSender_IsAsyncProcessingChanged(object sender, EventArgs e)
        {
        }

        private void BackgroundSender_ProgressMessage(object sender, ProgressMessageEventArgs e)
        {
            // Empty messages keep the previous text, so updates that carry only progress do not
            // blank the label.
            if (!string.IsNullOrEmpty(e.Message))
                lblActionDescription.Text = e.Message;

            // A known percent sets a continuous bar, capped at 100 (130 shows as 100); a negative
            // percent leaves the value unchanged. With no progress available the bar is reset to 0
            // and switched to marquee.
            if (e.ProgressAvailable)
            {
                progressBar.Style = ProgressBarStyle.Continuous;
                if (e.ProgressPercent >= 0)
                    progressBar.Value = Math.Min(e.ProgressPercent, 100);
            }
            else
            {
                progressBar.Value = 0;
                progressBar.Style = ProgressBarStyle.Marquee;
            }
        }

        /// <summary>
        /// Records the outcome of the task at CurrentTaskIndex, then chains to the next task. The
        /// outer finally ends the run once the cursor is back at -1.
        /// </summary>
        private void BackgroundSender_Finished(object sender, EventArgs e)
        {
            try
            {
                try
                {
                    lblActionDescription.Text = Resources.COMMUNICATION_FINISHED;

                    MailboxTask currentTask = mailboxTaskCollection[CurrentTaskIndex];

                    // Process response

                    if (backgroundSender.CancelledByUserRequest)
                    {
                        currentTask.CurrentAction = MailboxTaskActionEnum.SendFinishedWithError;
                        currentTask.Exception = new UserException(Resources.CANCELLED_ON_USER_REQUEST);
                    }
                    else if (backgroundSender.AsyncException != null)
                    {
                        currentTask.CurrentAction = MailboxTaskActionEnum.SendFinishedWithError;
                        currentTask.Exception = backgroundSender.AsyncException;
                    }
                    else
                    {
                        currentTask.PortalResponse = backgroundSender.Response;
                        // A response that arrived but reports failure is still an error and goes
                        // to the error tab.
                        if (currentTask.PortalResponse.Success)
                            currentTask.CurrentAction = MailboxTaskActionEnum.SendFinishedSuccessfuly;
                        else
                            currentTask.CurrentAction = MailboxTaskActionEnum.SendFinishedWithError;
                    }

                    if (currentTask.CurrentAction == MailboxTaskActionEnum.SendFinishedWithError)
                    {
                        errorMailboxTaskCollection.Add(currentTask);
                    }

                    this.OnMailboxTaskProcessingFinished(new MailboxTaskEventArgs(currentTask));
                }
                finally
                {
                    // Next task
                    if (!backgroundSender.CancelledByUserRequest && CurrentTaskIndex >= 0 && CurrentTaskIndex < mailboxTaskCollection.Count - 1)
                    {
                        this.StartSendingTask(CurrentTaskIndex + 1);
                    }
                    else
                    {
                        CurrentTaskIndex = -1;
                    }
                }
            }
            finally
            {
                // A failed StartSendingTask sets the cursor to -1 before throwing, so this block
                // still ends the run. While a next task is being sent, the cursor is non-negative
                // and nothing is finalised here.
                if (CurrentTaskIndex < 0)
                {
                    lblTaskDescription.Text = Resources.COMMUNICATION_FINISHED;
                    IsProcessing = false;
                    if (this.HasAnyError)
                    {
                        lblActionDescription.Text = Resources.COMMUNICATION_FINISHED_WITH_ERRORS;
                        // With errors the error tab is shown automatically, so the user sees the
                        // failed tasks.
                        tabControl.SelectedTab = tpErrors;
                    }
                    else
                    {
                        lblActionDescription.Text = Resources.COMMUNICATION_FINISHED_SUCCESSFULY;
                    }
                }
            }
        }

        private void ClearAllWarnings()
        {
            pnlWarning.ClearAllWarnings();
        }

        private void ClearWarningsOfType(string warningType)
        {
            // Warning types are keys for grouped clearing, so an empty type is rejected.
            if (string.IsNullOrEmpty(warningType)) throw new ArgumentNullException("warningType");

            pnlWarning.ClearWarningsOfType(warningType);
        }

        private void AddWarning(string warningType, string warningText, string warningHelpParam)
        {
            if (string.IsNullOrEmpty(warningType)) throw new ArgumentNullException("warningType");
            if (string.IsNullOrEmpty(warningText)) throw new ArgumentNullException("warningText");

            pnlWarning.AddWarning(warningType, warningText, warningHelpParam);
        }

        /// <summary>
        /// Left double-clicks on a data row open the detail, except while processing. Hit-test rows
        /// below 0, such as headers, are ignored. Errors are shown, not thrown.
        /// </summary>
        private void dataGridViewTasks_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                if (e.Button == MouseButtons.Left)
                {
                    if (!this.IsProcessing)
                    {
                        DataGridView.HitTestInfo hit = dataGridViewTasks.HitTest(e.X, e.Y);
                        if (hit.RowIndex >= 0)
                        {
                            CurrencyManager cm = (CurrencyManager)this.dataGridViewTasks.BindingContext[this.dataGridViewTasks.DataSource, this.dataGridViewTasks.DataMember];
                            // Moving the CurrencyManager position makes the clicked row current,
                            // which ShowDetail reads through GetCurrentTask.
                            cm.Position = hit.RowIndex;
                            this.ShowDetail();
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, exc);
            }
            Cursor.Current = Cursors.Default;
        }

        private void dataGridViewErrors_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                if (e.Button == MouseButtons.Left)
                {
                    if (!IsProcessing)
                    {
                        DataGridView.HitTestInfo hit = dataGridViewErrors.HitTest(e.X, e.Y);
                        if (hit.RowIndex >= 0)
                        {
                            // Same as the task grid: the clicked row becomes current, and since
                            // this tab is selected ShowDetail takes its error branch.
                            CurrencyManager cm = (CurrencyManager)dataGridViewErrors.BindingContext[dataGridViewErrors.DataSource, dataGridViewErrors.DataMember];
                            cm.Position = hit.RowIndex;
                            this.ShowDetail();
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, exc);
            }
            Cursor.Current = Cursors.Default;
        }

        private void dataGridViewTasks_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Only cells of the action column are painted by UIHelper. Setting Handled stops the
            // default painting, which would otherwise draw over the custom cell.
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && dataGridViewTasks.Columns[e.ColumnIndex] == colCurrentAction)
            {
                e.Handled = true;
                UIHelper.PaintCurrentActionCell(e);
            }
        }

        private void dataGridViewTasks_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Turns the enum value into its display form. FormattingApplied stops the grid from
            // formatting the value again.
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && dataGridViewTasks.Columns[e.ColumnIndex] == colCurrentAction && e.Value is MailboxTaskActionEnum)
            {
                e.Value = UIHelper.FormatTaskAction((MailboxTaskActionEnum)e.Value);
                e.FormattingApplied = true;
            }
        }

        private void dataGridViewErrors_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // The error grid's icon column is bound to CurrentAction too, so it is formatted the
            // same way as the task grid's action column.
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && dataGridViewErrors.Columns[e.ColumnIndex] == colErrorIcon && e.Value is MailboxTaskActionEnum)
            {
                e.Value = UIHelper.FormatTaskAction((MailboxTaskActionEnum)e.Value);
                e.FormattingApplied = true;
            }
        }

        private void dataGridViewErrors_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && dataGridViewErrors.Columns[e.ColumnIndex] == colErrorIcon)
            {
                e.Handled = true;
                UIHelper.PaintCurrentActionCell(e);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container when it exists; child controls are
            // disposed by the base class.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private RoundCornerPanel pnlHeader;
        private ProgressBar progressBar;
        private Label lblActionDescription;
        private Label lblTaskDescription;
        private RoundCornerPanel pnlContent;
        private TabControl tabControl;
        private TabPage tpTasks;
        private TabPage tpErrors;
        private DataGridView dataGridViewTasks;
        /// <summary>
        /// Bound to the task grid; Tasks exposes this list and all signing and sending work on it.
        /// </summary>
        private MailboxTaskCollection mailboxTaskCollection;
        private BackgroundSender backgroundSender;
        private Warnings pnlWarning;
        private DataGridView dataGridViewErrors;
        /// <summary>
        /// Bound to the error grid; it receives failed tasks and HasAnyError counts its entries.
        /// </summary>
        private MailboxTaskCollection errorMailboxTaskCollection;
        private DataGridViewTextBoxColumn colErrorIcon;
        private DataGridViewTextBoxColumn colErrorHicCode;
        private DataGridViewTextBoxColumn colErrorString;
        private Label lblHeader;
        private Label lblActions;
        private DataGridViewTextBoxColumn colCurrentAction;
        private DataGridViewTextBoxColumn colHicCode;
        private DataGridViewTextBoxColumn colTaskString;
        private DataGridViewTextBoxColumn colPortalUrl;
        private DataGridViewTextBoxColumn colSigningCertificateString;
        private DataGridViewCheckBoxColumn colRememberCertificate;
    }
}
