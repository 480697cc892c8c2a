/*
 * A WinForms control that downloads mailbox messages from a portal, moving the user through the
 * tabs tpAuthentication, tpCommunication and tpErrors. Settings and HicCode together pick a
 * per-code settings record. Its certificate, user ID and protocol values are loaded into
 * portalVzpCertificatesPicker. StartDownload checks those values, copies them onto
 * backgroundMessageDownloader and starts it. Downloader events then drive the progress bar, HTTPS
 * trust prompts and message signing; when its thread ends, errors are bound to the grid, picker
 * values may be written back to the record, and Finished is raised. Initialize resets the control
 * to the authentication tab, which StartDownload requires.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net;
using System.Windows.Forms;
using VALVIVEX.Tools.Exceptions;
using VALVIVEX.Tools.UI.Common;
using ECommunication.Mailboxes;
using ECommunication.Properties;
using ECommunication.VZP;
using ECommunication.VZP.Mailboxes;

namespace ECommunication.UI.VZP.Mailboxes
{
  internal partial class MailboxDownloaderCtr
  {
    /// <summary>
    /// Shared settings store. Assigning it reloads the picker through RefreshSettings, together
    /// with HicCode.
    /// </summary>
    private PortalVzpSettings _settings;
    private string _title;

    public MailboxDownloaderCtr()
    {
      this.InitializeComponent();
      // Keeps the label text set by the designer as the default title, which ShouldSerializeTitle
      // and ResetTitle compare against.
      this._title = this.lblAuthParams.Text;
      // The grid columns are defined up front, so binding the ErrorDescriptor list must not add
      // generated columns.
      this.dataGridViewErrors.AutoGenerateColumns = false;
    }

    [DefaultValue(null)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public PortalVzpSettings Settings
    {
      get => this._settings;
      set
      {
        this._settings = value;
        // RefreshSettings does nothing until both Settings and a non-empty HicCode are set.
        // Whichever of the two is assigned last triggers the load, so their order does not matter.
        this.RefreshSettings();
      }
    }

    [DefaultValue(null)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string HicCode
    {
      get => this.backgroundMessageDownloader.HicCode;
      set
      {
        // Feeds the same per-code lookup as Settings, so changing the code reloads the picker from
        // a different settings record.
        this.backgroundMessageDownloader.HicCode = value;
        this.RefreshSettings();
      }
    }

    [DefaultValue(null)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public IMailboxMessagePersistor Persistor
    {
      get => this.backgroundMessageDownloader.Persistor;
      set => this.backgroundMessageDownloader.Persistor = value;
    }

    [DefaultValue(null)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string UserCreator
    {
      get => this.backgroundMessageDownloader.UserCreator;
      set => this.backgroundMessageDownloader.UserCreator = value;
    }

    public int DownloadedMessagesCount => this.backgroundMessageDownloader.DownloadedMessagesCount;

    public bool IsAsyncProcessing => this.backgroundMessageDownloader.IsAsyncProcessing;

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public ICollection<ErrorDescriptor> Errors => (List<ErrorDescriptor>) this.dataGridViewErrors.DataSource;

    public bool CancelledByUserRequest => this.backgroundMessageDownloader.CancelledByUserRequest;

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public valvivex.lib.Certificates.ICertificateInfo AuthenticationCertificate
    {
      get => this.portalVzpCertificatesPicker.AuthenticationCertificate;
      set => this.portalVzpCertificatesPicker.AuthenticationCertificate = value;
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public valvivex.lib.Certificates.ICertificateInfo SigningCertificate
    {
      get => this.portalVzpCertificatesPicker.SigningCertificate;
      set => this.portalVzpCertificatesPicker.SigningCertificate = value;
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string UserID
    {
      get => this.portalVzpCertificatesPicker.UserID;
      set => this.portalVzpCertificatesPicker.UserID = value;
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public SecurityProtocolType SecurityProtocol
    {
      get => this.portalVzpCertificatesPicker.SecurityProtocol;
      set => this.portalVzpCertificatesPicker.SecurityProtocol = value;
    }

    [DefaultValue(true)]
    public bool RememberCertificate
    {
      get => this.portalVzpCertificatesPicker.RememberCertificate;
      set => this.portalVzpCertificatesPicker.RememberCertificate = value;
    }

    [DefaultValue(true)]
    public bool RememberCertificateVisible
    {
      get => this.portalVzpCertificatesPicker.RememberCertificateVisible;
      set => this.portalVzpCertificatesPicker.RememberCertificateVisible = value;
    }

    public string Title
    {
      get => this.lblAuthParams.Text;
      set => this.lblAuthParams.Text = value;
    }

    /// <summary>
    /// Designer serialization hook: Title is written only when it differs from the text captured in
    /// the constructor.
    /// </summary>
    protected virtual bool ShouldSerializeTitle() => this.Title != this._title;

    protected virtual void ResetTitle() => this.Title = this._title;

    /// <summary>
    /// Derived from the picker's field visibility, which RefreshSettings turns on only for B2B
    /// download version 1.
    /// </summary>
    public bool SigningCertificateRequired => this.portalVzpCertificatesPicker.SigningCertificateVisible;

    public bool UserIDRequired => this.portalVzpCertificatesPicker.UserIDVisible;

    public void Initialize()
    {
      // Refuses to run while a download is active, so the error grid is never cleared under a live
      // run.
      if (this.backgroundMessageDownloader.IsAsyncProcessing)
        throw new InvalidOperationException("Message download is running");
      this.dataGridViewErrors.DataSource = null;
      this.tcSteps.SelectedTab = this.tpAuthentication;
    }

    public void StartDownload()
    {
      if (this.backgroundMessageDownloader.IsAsyncProcessing)
        throw new InvalidOperationException("Message download is already running");
      // After a run, backgroundMessageDownloader_ThreadFinished leaves tpErrors selected, so
      // Initialize must be called before another start.
      if (this.tcSteps.SelectedTab != this.tpAuthentication)
        throw new InvalidOperationException("Invalid step to start");
      if (this.Settings == null)
        throw new InvalidOperationException("Settings was not specified");
      if (this.Persistor == null)
        throw new InvalidOperationException("Persistor was not specified");
      if (string.IsNullOrEmpty(this.HicCode))
        throw new InvalidOperationException("HicCode was not specified");
      PortalVzpSpecificSettings orCreateSpecificPortalSettings = this.Settings.GetOrCreateSpecificPortalSettings(this.HicCode);
      string portalUrl = orCreateSpecificPortalSettings.PortalURL;
      if (string.IsNullOrEmpty(portalUrl))
        throw new InvalidOperationException("PortalURL was not specified");
      if (!portalUrl.StartsWith("https://", StringComparison.OrdinalIgnoreCase) && !portalUrl.StartsWith("http://", StringComparison.OrdinalIgnoreCase))
        throw new InvalidOperationException("PortalURL must start either with https:// or http://");
      this.backgroundMessageDownloader.PortalURL = portalUrl;
      this.backgroundMessageDownloader.B2BVersion = orCreateSpecificPortalSettings.B2BMessageDownloadVersion;
      // The signing certificate is checked only when the picker shows it (B2B version 1).
      // Otherwise the downloader's SigningCertificate is not assigned here.
      if (this.SigningCertificateRequired)
      {
        VALVIVEX.Tools.Certificates.Certificate signingCertificate = this.portalVzpCertificatesPicker.SigningCertificate as VALVIVEX.Tools.Certificates.Certificate;
        if (signingCertificate == null)
          throw new UserException(Resources.SIGNING_CERTIFICATE_IS_REQUIRED);
        if (!signingCertificate.HasPrivateKey)
          throw new UserException(Resources.SIGNING_CERTIFICATE_WITH_VALID_PRIVATE_KEY_IS_REQUIRED);
        // Validity window check against local time. For example, a NotAfter of yesterday throws,
        // and the error carries a help link. The check is skipped when expired client certificates
        // are allowed.
        if (!ECommunication.VZP.Defaults.AllowExpiredClientCertificate)
        {
          DateTime now = DateTime.Now;
          if (now < signingCertificate.NotBefore || now > signingCertificate.NotAfter)
            throw new UserException(Resources.CERTIFICATE_IS_EXPIRED_ERROR, HelpParams.CERTIFICATE_IS_EXPIRED_ERROR)
            {
              HelpLink = ApplicationSettings.Instance.DefaultHelpUrl
            };
        }
        // The downloader receives the wrapped InnerCertificate, not the picker's wrapper object.
        this.backgroundMessageDownloader.SigningCertificate = signingCertificate.InnerCertificate;
      }
      if (this.UserIDRequired)
      {
        string userId = this.portalVzpCertificatesPicker.UserID;
        if (string.IsNullOrEmpty(userId))
          throw new UserException(Resources.VZP_UID_IS_REQUIRED);
        this.backgroundMessageDownloader.UserID = userId;
      }
      // The authentication certificate is required in every case and gets the same private-key and
      // validity checks as the signing certificate.
      VALVIVEX.Tools.Certificates.Certificate authCert = this.portalVzpCertificatesPicker.AuthenticationCertificate as VALVIVEX.Tools.Certificates.Certificate;
      if (authCert == null)
        throw new UserException(Resources.AUTHENTICATION_CERTIFICATE_IS_REQUIRED);
      if (!authCert.HasPrivateKey)
        throw new UserException(Resources.AUTHENTICATION_CERTIFICATE_WITH_VALID_PRIVATE_KEY_IS_REQUIRED);
      if (!ECommunication.VZP.Defaults.AllowExpiredClientCertificate)
      {
        DateTime now = DateTime.Now;
        if (now < authCert.NotBefore || now > authCert.NotAfter)
          throw new UserException(Resources.CERTIFICATE_IS_EXPIRED_ERROR, HelpParams.CERTIFICATE_IS_EXPIRED_ERROR)
          {
            HelpLink = ApplicationSettings.Instance.DefaultHelpUrl
          };
      }
      this.backgroundMessageDownloader.AuthenticationCertificate = authCert.InnerCertificate;
      this.backgroundMessageDownloader.SecurityProtocol = this.portalVzpCertificatesPicker.SecurityProtocol;
      // The tab switches only after BeginDownloadMessages returns. Any earlier throw leaves the
      // control on the authentication tab with nothing started.
      this.backgroundMessageDownloader.BeginDownloadMessages();
      this.tcSteps.SelectedTab = this.tpCommunication;
    }

    public void Abort() => this.backgroundMessageDownloader.Abort();

    /// <summary>
    /// Handles three cases. An entry without an exception shows plain text. A UserException adds
    /// help details only when HelpParam is set. Any other exception first asks a Yes/No question
    /// that defaults to No, and shows the full exception only on Yes.
    /// </summary>
    public void ShowCurrentErrorDetail()
    {
      ErrorDescriptor errorDescriptor = this.GetCurrentErrorDescriptor();
      if (errorDescriptor == null)
        return;
      if (errorDescriptor.Exception == null)
      {
        BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, errorDescriptor.ErrorText);
      }
      else
      {
        if (errorDescriptor.Exception is UserException exception)
        {
          if (string.IsNullOrEmpty(exception.HelpParam))
          {
            BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, errorDescriptor.ErrorText);
            return;
          }
          BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, errorDescriptor.ErrorText, exception.HelpLink, exception.HelpCommand, exception.HelpParam);
          return;
        }
        string str = Resources.CRITICAL_ERROR_DURING_TASK_EXECUTE_DESCRIPTION + "\r\n\r\n" + Resources.WANT_TO_SEND_EXCEPTION_QUESTION + "\r\n\r\n" + Resources.CRITICAL_ERROR_DURING_TASK_EXECUTE_TIP;
        if (MessageBox.Show(this, str, Resources.ERROR, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != System.Windows.Forms.DialogResult.Yes)
          return;
        BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, errorDescriptor.Exception);
      }
    }

    public event EventHandler Started;

    /// <summary>
    /// Raises the event only when there is at least one subscriber.
    /// </summary>
    protected virtual void OnStarted(EventArgs e)
    {
      if (this.Started == null)
        return;
      this.Started(this, e);
    }

    public event EventHandler Finished;

    protected virtual void OnFinished(EventArgs e)
    {
      if (this.Finished == null)
        return;
      this.Finished(this, e);
    }

    public event EventHandler SigningCertificateChanged;

    protected virtual void OnSigningCertificateChanged(EventArgs e)
    {
      if (this.SigningCertificateChanged == null)
        return;
      this.SigningCertificateChanged(this, e);
    }

    public event EventHandler AuthenticationCertificateChanged;

    protected virtual void OnAuthenticationCertificateChanged(EventArgs e)
    {
      if (this.AuthenticationCertificateChanged == null)
        return;
      this.AuthenticationCertificateChanged(this, e);
    }

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
      if (UIHelper.IsDesignMode(this))
        return;
      // The call is posted to the message queue, so RefreshSettings runs after the load processing
      // finishes. It is skipped in design mode.
      this.BeginInvoke((Delegate) new System.Windows.Forms.MethodInvoker(this.AfterLoad));
    }

    private void AfterLoad() => this.RefreshSettings();

    /// <summary>
    /// An empty message keeps the previous label text. Percentages are capped at 100: 130 shows
    /// 100, and -1 leaves the value unchanged while switching to continuous style. With no progress
    /// available, the bar resets to 0 and shows marquee.
    /// </summary>
    private void backgroundMessageDownloader_ProgressMessage(object sender, ProgressMessageEventArgs e)
    {
      if (!string.IsNullOrEmpty(e.Message))
        this.lblProgress.Text = e.Message;
      if (e.ProgressAvailable)
      {
        this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
        if (e.ProgressPercent >= 0)
        {
          this.progressBar.Value = Math.Min(e.ProgressPercent, 100);
        }
      }
      else
      {
        this.progressBar.Value = 0;
        this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
      }
    }

    /// <summary>
    /// Lets the user decide whether to accept an untrusted HTTPS certificate. If the resolver
    /// throws, the error is shown and e.IgnoreError is left as it was.
    /// </summary>
    private void backgroundMessageDownloader_HttpsCertificateTrustFailure(object sender, HttpsCertificateTrustFailureEventArgs e)
    {
      try
      {
        bool ignoreError;
        HttpsCertificateResolverForm.ResolveProblem(this, e.Exception, e.Certificate, e.Url, out ignoreError);
        e.IgnoreError = ignoreError;
      }
      catch (Exception ex)
      {
        BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, ex);
      }
    }

    /// <summary>
    /// Signs the request's message with the requested certificate, passing this control's window
    /// handle.
    /// </summary>
    private void backgroundMessageDownloader_SigningRequest(object sender, SigningRequestEventArgs e) => e.Message.CreateSignature(e.Certificate, this.Handle);

    /// <summary>
    /// Only the change to running raises Started. The change back is reported through
    /// backgroundMessageDownloader_ThreadFinished and Finished.
    /// </summary>
    private void backgroundMessageDownloader_IsAsyncProcessingChanged(object sender, EventArgs e)
    {
      if (!this.backgroundMessageDownloader.IsAsyncProcessing)
        return;
      this.OnStarted(e);
    }

    /// <summary>
    /// Builds a new list for the grid. The downloader's errors are copied first, then at most one
    /// extra entry is added: cancellation takes precedence over a thread exception.
    /// </summary>
    private void backgroundMessageDownloader_ThreadFinished(object sender, EventArgs e)
    {
      this.tcSteps.SelectedTab = this.tpErrors;
      ICollection<ErrorDescriptor> errors = this.backgroundMessageDownloader.Errors;
      List<ErrorDescriptor> errorDescriptorList = new List<ErrorDescriptor>();
      if (errors != null)
      {
        foreach (ErrorDescriptor errorDescriptor in (IEnumerable<ErrorDescriptor>) errors)
          errorDescriptorList.Add(errorDescriptor);
      }
      if (this.backgroundMessageDownloader.CancelledByUserRequest)
        errorDescriptorList.Add(new ErrorDescriptor(Resources.ACTION_CANCELLED_BY_USER));
      else if (this.backgroundMessageDownloader.ThreadException != null)
        errorDescriptorList.Add(new ErrorDescriptor(Resources.CRITICAL_ERROR_OCCURRED, this.backgroundMessageDownloader.ThreadException));
      this.dataGridViewErrors.DataSource = errorDescriptorList;
      // Writes the picker values back to the per-code settings record whether the run succeeded or
      // not. Saving the Settings object is left to its owner.
      if (this.RememberCertificate)
      {
        PortalVzpSpecificSettings orCreateSpecificPortalSettings = this.Settings.GetOrCreateSpecificPortalSettings(this.HicCode);
        orCreateSpecificPortalSettings.SigningCertificateInfo = this.portalVzpCertificatesPicker.SigningCertificate;
        orCreateSpecificPortalSettings.AuthenticationCertificateInfo = this.portalVzpCertificatesPicker.AuthenticationCertificate;
        orCreateSpecificPortalSettings.UserId = this.portalVzpCertificatesPicker.UserID;
        orCreateSpecificPortalSettings.SecurityProtocol = this.portalVzpCertificatesPicker.SecurityProtocol;
      }
      this.OnFinished(EventArgs.Empty);
    }

    /// <summary>
    /// Only data cells in the icon column are custom-painted. Header cells, whose index is -1, and
    /// all other columns use default painting.
    /// </summary>
    private void dataGridViewErrors_CellPainting(object sender, System.Windows.Forms.DataGridViewCellPaintingEventArgs e)
    {
      if (e.RowIndex < 0 || e.ColumnIndex < 0 || this.dataGridViewErrors.Columns[e.ColumnIndex] != this.colErrorIcon)
        return;
      e.Handled = true;
      UIHelper.PaintErrorCell(e);
    }

    /// <summary>
    /// Acts only on a left double-click while no download runs. It moves the binding position to
    /// the clicked row so that GetCurrentErrorDescriptor returns that row's entry.
    /// </summary>
    private void dataGridViewErrors_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
      try
      {
        if (e.Button == System.Windows.Forms.MouseButtons.Left && !this.backgroundMessageDownloader.IsAsyncProcessing)
        {
          System.Windows.Forms.DataGridView.HitTestInfo hitTestInfo = this.dataGridViewErrors.HitTest(e.X, e.Y);
          if (hitTestInfo.RowIndex >= 0)
          {
            this.dataGridViewErrors.BindingContext[this.dataGridViewErrors.DataSource, this.dataGridViewErrors.DataMember].Position = hitTestInfo.RowIndex;
            this.ShowCurrentErrorDetail();
          }
        }
      }
      catch (Exception ex)
      {
        BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, ex);
      }
      // Restores the cursor after any exception has been caught and shown above.
      System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
    }

    private void portalVzpCertificatesPicker_AuthenticationCertificateChanged(object sender, EventArgs e) => this.OnAuthenticationCertificateChanged(e);

    private void portalVzpCertificatesPicker_SigningCertificateChanged(object sender, EventArgs e) => this.OnSigningCertificateChanged(e);

    /// <summary>
    /// Returns silently without Settings or a HicCode. It copies the stored certificate, user ID
    /// and protocol into the picker. Version 1 shows the signing and user ID fields; any other
    /// version hides them, which makes SigningCertificateRequired and UserIDRequired false.
    /// </summary>
    private void RefreshSettings()
    {
      if (this.Settings == null || string.IsNullOrEmpty(this.HicCode))
        return;
      PortalVzpSpecificSettings orCreateSpecificPortalSettings = this.Settings.GetOrCreateSpecificPortalSettings(this.HicCode);
      this.portalVzpCertificatesPicker.SigningCertificate = orCreateSpecificPortalSettings.SigningCertificateInfo;
      this.portalVzpCertificatesPicker.AuthenticationCertificate = orCreateSpecificPortalSettings.AuthenticationCertificateInfo;
      this.portalVzpCertificatesPicker.UserID = orCreateSpecificPortalSettings.UserId;
      this.portalVzpCertificatesPicker.SecurityProtocol = orCreateSpecificPortalSettings.SecurityProtocol;
      this.portalVzpCertificatesPicker.SigningCertificateVisible = orCreateSpecificPortalSettings.B2BMessageDownloadVersion == 1;
      this.portalVzpCertificatesPicker.UserIDVisible = orCreateSpecificPortalSettings.B2BMessageDownloadVersion == 1;
    }

    /// <summary>
    /// Maps the grid's current row index to the bound list item through the CurrencyManager. It
    /// returns null when there is no current row, for example when the grid is empty.
    /// </summary>
    private ErrorDescriptor GetCurrentErrorDescriptor()
    {
      ErrorDescriptor currentErrorDescriptor = null;
      System.Windows.Forms.DataGridViewRow currentRow = this.dataGridViewErrors.CurrentRow;
      if (currentRow != null)
        currentErrorDescriptor = (ErrorDescriptor) ((CurrencyManager) this.dataGridViewErrors.BindingContext[this.dataGridViewErrors.DataSource, this.dataGridViewErrors.DataMember]).List[currentRow.Index];
      return currentErrorDescriptor;
    }
  }
}
