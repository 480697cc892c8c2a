using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ECommunication.VZP;
using ECommunication.Mailboxes;

namespace ECommunication.UI.VZP.Mailboxes
{
  /// <summary>
  /// Form for downloading of messages from VZP mailbox.
  /// </summary>
  internal class MailboxDownloaderForm : FormBase
  {
    private IContainer components = null;
    private WizzardMessagesDownloadCtr mailboxDownloaderCtr;

    /// <summary>
    /// Create an instance of the <see cref="MailboxDownloaderForm"/>.
    /// </summary>
    public MailboxDownloaderForm()
    {
      InitializeComponent();
    }

    #region Properties

    /// <summary>
    /// Gets or sets the portal VZP settings.
    /// </summary>
    [DefaultValue(null)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public PortalVzpSettings Settings
    {
      // Each property forwards to the embedded wizard control, and the form keeps no state of its
      // own.
      get { return mailboxDownloaderCtr.PortalVzpSettings; }
      set { mailboxDownloaderCtr.PortalVzpSettings = value; }
    }

    /// <summary>
    /// Gets or sets the message persistor.
    /// </summary>
    [DefaultValue(null)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public IMailboxMessagePersistor Persistor
    {
      get { return mailboxDownloaderCtr.Persistor; }
      set { mailboxDownloaderCtr.Persistor = value; }
    }

    /// <summary>
    /// Gets or sets the health insurance company code that should be set when search new messages.
    /// </summary>
    [DefaultValue(null)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string HicCode
    {
      get { return mailboxDownloaderCtr.HicCode; }
      set { mailboxDownloaderCtr.HicCode = value; }
    }

    /// <summary>
    /// Gets or sets the id of user that should be used when new mesages are saved.
    /// </summary>
    [DefaultValue(null)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string User
    {
      get { return mailboxDownloaderCtr.UserCreator; }
      set { mailboxDownloaderCtr.UserCreator = value; }
    }

    /// <summary>
    /// Returns count of messages downloaded to application from domain files server.
    /// </summary>
    public int DownloadedMessagesCount { get { return mailboxDownloaderCtr.DownloadedMessagesCount; } }

    #endregion

    /// <summary>
    /// Opens form <see cref="MailboxDownloaderForm"/> modally.
    /// </summary>
    /// <param name="dlgOwner">Dialog owner reference.</param>
    /// <param name="settings">Portal V.ZP settings.</param>
    /// <param name="persistor">Message persistor.</param>
    /// <param name="hicCode">Heatlh insurance code.</param>
    /// <param name="user">Id of user who is performing download.</param>
    /// <param name="downloadedMessagesCount">Returns count of messages downloaded to application from domain files server.</param>
    public static void ShowDialog(IWin32Window dlgOwner, PortalVzpSettings settings, IMailboxMessagePersistor persistor, string hicCode, string user, out int downloadedMessagesCount)
    {
      // Settings, persistor and a non-empty insurer code are required, but user may be null. An
      // empty insurer code is also rejected with ArgumentNullException.
      if (settings == null)
        throw new ArgumentNullException("settings");
      if (persistor == null)
        throw new ArgumentNullException("persistor");
      if (string.IsNullOrEmpty(hicCode))
        throw new ArgumentNullException("hicCode");

      using (MailboxDownloaderForm frm = new MailboxDownloaderForm())
      {
        // The values are handed to the control before the dialog is shown.
        frm.Settings = settings;
        frm.Persistor = persistor;
        frm.HicCode = hicCode;
        frm.User = user;

        frm.ShowDialog(dlgOwner);
        // The count is read after the dialog closes but before disposal, while the control still
        // holds it.
        downloadedMessagesCount = frm.DownloadedMessagesCount;
      }
    }

    /// <summary>
    /// Handles Closing event.
    /// </summary>
    /// <param name="e">Event parameters.</param>
    protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
    {
      // Closing is raised first. The check below then cancels whenever processing is running,
      // whatever the handlers decided.
      base.OnClosing(e);

      // force to wait until async proces ends; otherwise unhandled exceptions or application crash can occur 
      if (mailboxDownloaderCtr.IsAsyncProcessing)
        e.Cancel = true;
    }

    /// <summary>
    /// Catches the Escape key pressed and closes the window.
    /// </summary>
    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
      // Escape goes through Close, so it is refused like any other close while a download is
      // running.
      if (keyData == Keys.Escape)
      {
        Close();
        return true;
      }
      return base.ProcessCmdKey(ref msg, keyData);
    }

    /// <summary>
    /// Both wizard outcomes close the form, and OnClosing still blocks this during async
    /// processing.
    /// </summary>
    private void mailboxDownloaderCtr_Next(object sender, EventArgs e)
    {
      Close();
    }

    private void mailboxDownloaderCtr_Interrupt(object sender, EventArgs e)
    {
      Close();
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
        components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.mailboxDownloaderCtr = new WizzardMessagesDownloadCtr();
      this.SuspendLayout();
      // 
      // mailboxDownloaderCtr
      // 
      this.mailboxDownloaderCtr.BackColor = System.Drawing.Color.FromArgb(237, 244, 255);
      this.mailboxDownloaderCtr.Dock = System.Windows.Forms.DockStyle.Fill;
      this.mailboxDownloaderCtr.Location = new System.Drawing.Point(0, 5);
      this.mailboxDownloaderCtr.Name = "mailboxDownloaderCtr";
      this.mailboxDownloaderCtr.Size = new System.Drawing.Size(624, 440);
      this.mailboxDownloaderCtr.TabIndex = 3;
      this.mailboxDownloaderCtr.Next += new System.EventHandler(this.mailboxDownloaderCtr_Next);
      this.mailboxDownloaderCtr.Interrupt += new System.EventHandler(this.mailboxDownloaderCtr_Interrupt);
      // 
      // MailboxDownloaderForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.BackColor = System.Drawing.Color.FromArgb(237, 244, 255);
      this.ClientSize = new System.Drawing.Size(624, 445);
      this.Controls.Add(this.mailboxDownloaderCtr);
      this.MinimumSize = new System.Drawing.Size(500, 400);
      this.Name = "MailboxDownloaderForm";
      this.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Stažení zpráv z portálu VZP";
      this.ResumeLayout(false);
    }
  }
}
