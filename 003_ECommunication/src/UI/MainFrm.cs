/*
 * Hosts two viewers on a tab control whose tabs are hidden, a book of submissions and a list of
 * mailbox messages, and switches between them with the radio buttons rbKnihaPodani and rbSpravy.
 * Checking a button selects a tab index, and the resulting tab change sets the help topic for that
 * page. Portal settings are read from bookOfSubmissionsViewer1 and written to both viewers,
 * including after the settings dialog closes. Each viewer's column layout and the mailbox detail
 * height are saved and restored through the base form's preference wrapper. A clickable warning
 * appears when certificates from the settings are expired or expire within a configured number of
 * days.
 */
using System;
using VALVIVEX.Tools.UI.Common;
using System.Windows.Forms;
using VALVIVEX.Tools;
using System.Drawing;
using XmlProps;
using VALVIVEX.Tools.XML;
using VALVIVEX.Tools.Helpers;
using System.ComponentModel;
using VALVIVEX.Tools.Certificates;

namespace ECommunication.UI
{
	internal class MainFrm : WizzardBaseForm2
	{
		#region Private Fields
		private System.Windows.Forms.Panel pnlMain;
		private MultiViewTabControl tabControl1;
		private System.Windows.Forms.TabPage tpBookOfSubmission;
		private System.Windows.Forms.TabPage tpMailboxes;
        private ECommunication.UI.BookOfSubmissions.BookOfSubmissionsViewer bookOfSubmissionsViewer1;
		private ECommunication.UI.Mailboxes.MailboxMessagesViewer mailboxMessagesViewer1;
		private System.Windows.Forms.Panel pnlTabcontrolTabs;
		private System.Windows.Forms.RadioButton rbKnihaPodani;
		private System.Windows.Forms.RadioButton rbSpravy;
        private System.ComponentModel.IContainer components;
        private CertificateExpirationWarningCtl certificateExpirationWarningCtl;

		/// <summary>
		/// Keys under which the column layouts and the mailbox detail height are stored in the form
		/// preferences; changing them orphans values saved earlier.
		/// </summary>
		private string _MESSAGES_COLUMN_INFO_KEY = "MessagesColumnInfoKey";
		private string _MESSAGES_DETAIL_HEIGHT_KEY = "_MESSAGES_DETAIL_HEIGHT_KEY";
		private string _BOOKOFSUBMISSIONS_COLUMN_INFO_KEY = "BookOfSubmissionsColumnInfoKey";
		#endregion

		#region Constructors and destructors
		public MainFrm()
		{
			System.Diagnostics.Trace.WriteLine("Before: Main Frm Initialize component");
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			System.Diagnostics.Trace.WriteLine("Before: Main Frm InitTabEnum.BookOfSubmissionTab");
			// Callers may overwrite InitTab after construction; OnShowing reads it to pick the
			// starting page.
			InitTab = InitTabEnum.BookOfSubmissionTab;
			System.Diagnostics.Trace.WriteLine("Before: Main Frm OnInitBookOfSubmissionTab");
			// Set directly because SelectedIndexChanged does not fire for the initial index 0, so
			// the first page would otherwise have no help topic.
			this.OnInitBookOfSubmissionTab();
			System.Diagnostics.Trace.WriteLine("Before: Main Frm SettingsButtonVisible");
			this.SettingsButtonVisible = true;
			System.Diagnostics.Trace.WriteLine("Before: Main Frm set icon");
			
			//Set the application icon
			this.Icon = UIHelper.GetDefaultIcon();

		}

		#endregion

		#region Properties

		[DefaultValue(InitTabEnum.BookOfSubmissionTab)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public InitTabEnum InitTab { get; set; }

		#region BookOfSubmissionsViewer proxy properties
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string InitBookOfSubmissionUniqueID
		{
			get { return bookOfSubmissionsViewer1.InitUniqueID; }
			set { bookOfSubmissionsViewer1.InitUniqueID = value; }
		}
		
		#endregion

		#region MailboxMessagesViewer proxy properties

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string InitMailboxMessagesUniqueID
		{
			get { return mailboxMessagesViewer1.InitUniqueID; }
			set { mailboxMessagesViewer1.InitUniqueID = value; }
		}

		#endregion

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public PortalSettings Settings
		{
			// Only the book viewer is read, which works because the setter always writes the same
			// value to both viewers.
			get { return bookOfSubmissionsViewer1.Settings; }
			set
			{
				bookOfSubmissionsViewer1.Settings = value;
				mailboxMessagesViewer1.Settings = value;
			}
		}

		#endregion

		#region Events

		#region Form events

		private void MainFrm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
			{
				DialogResult = DialogResult.Cancel;
				Close();
			}
		}


		private void bookOfSubmissionsViewer1_CloseButtonClick(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void mailboxMessagesViewer1_CloseButtonClick(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void bookOfSubmissionsViewer1_InvoiceRequestHeaderChanged(object sender, SubmissionRequestHeaderChangedEventArgs e)
		{
			// Re-raised from the form so outside code can subscribe to MainFrm instead of to the
			// inner viewer.
			this.OnSubmissionRequestHeaderChanged(e);
		}

		private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (tabControl1.SelectedTab == tpBookOfSubmission)
			{
				OnInitBookOfSubmissionTab();
			}
			else if (tabControl1.SelectedTab == tpMailboxes)
			{
				OnInitMailboxesTab();
			}
		}
		/// <summary>
		/// Both radio buttons share this handler, and unchecking the old button also raises
		/// CheckedChanged, so this early return limits the work to one pass per switch.
		/// </summary>
		private void RadioButton_CheckedChanged(object sender, EventArgs e)
		{
			// Only react on Checked radiobutton
			if (!(sender as RadioButton).Checked)
				return;


			// The current cursor is saved here and put back at the end, so a caller's cursor
			// survives the switch.
			Cursor cursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;

			if (rbSpravy.Checked)
			{
				SelectTab(InitTabEnum.MailboxMessagesTab);
				// A new Font is built from the existing one, and bold marks the active button,
				// mirroring the Checked state.
				rbKnihaPodani.Font = new Font(rbKnihaPodani.Font, System.Drawing.FontStyle.Regular);
				rbSpravy.Font = new Font(rbSpravy.Font, System.Drawing.FontStyle.Bold);
			}
			else
			{
				SelectTab(InitTabEnum.BookOfSubmissionTab);
				rbKnihaPodani.Font = new Font(rbKnihaPodani.Font, System.Drawing.FontStyle.Bold);
				rbSpravy.Font = new Font(rbSpravy.Font, System.Drawing.FontStyle.Regular);
			}

			Cursor.Current = cursor;
		}
		private void certificateExpirationWarningCtl_Click(object sender, EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				this.ShowSettings();
			}
			catch (Exception ex)
			{
				ShowError(ex);
			}

			Cursor.Current = Cursors.Default;
		}

		private void ShowSettings()
		{
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				// The HIC code comes from the current record of the visible viewer; it stays null
				// when that viewer has no current record.
				string hicCode = null;
				if (tabControl1.SelectedTab == tpBookOfSubmission) 
				{
					var rec = bookOfSubmissionsViewer1.GetCurrentRecord();
					if (rec != null) hicCode = rec.HICCode;
				}
				else
				{
					var rec = mailboxMessagesViewer1.GetCurrentRecord();
					if (rec != null) hicCode = rec.HICCode;
				}
				ECommunication.UI.Settings.SettingsFrm.ShowDialog(this, this.Settings, hicCode);
				// Settings are reassigned after the dialog so both viewers pick up any changes;
				// the download time and the certificate warning are then recomputed from them.
				bookOfSubmissionsViewer1.Settings = this.Settings;
				mailboxMessagesViewer1.Settings = this.Settings;
				mailboxMessagesViewer1.RefreshLastMessageDownloadTime();
                this.RefreshCertificateExpirationWarning();
			}
			catch (Exception ex)
			{
				ShowError(ex);
			}
			Cursor.Current = Cursors.Default;
		}
		#endregion

		#endregion

		#region Delegates and events

		public event SubmissionRequestHeaderChangedEventHandler SubmissionRequestHeaderChanged;

		protected virtual void OnSubmissionRequestHeaderChanged(SubmissionRequestHeaderChangedEventArgs e)
		{
			if (SubmissionRequestHeaderChanged != null)
				SubmissionRequestHeaderChanged(this, e);
		}

		#endregion

		#region Protected Methods

		protected override void OnShowing(EventArgs e)
		{
			base.OnShowing(e);

			// Checking a button raises RadioButton_CheckedChanged, which selects the tab. For
			// BookOfSubmissionTab the button is already checked by InitializeComponent, so no
			// event fires, and the default index 0 already matches.
			switch (InitTab)
			{
				case InitTabEnum.BookOfSubmissionTab:
					rbKnihaPodani.Checked = true;
					break;

				case InitTabEnum.MailboxMessagesTab:
					rbSpravy.Checked = true;
					break;

			}
		}

		protected override void AfterLoad()
		{
            // Settings must be assigned before this runs, because the refresh calls a method on
            // this.Settings.
            this.RefreshCertificateExpirationWarning();
		}

        protected override void OnSettingsClick(HandledEventArgs e)
        {
            base.OnSettingsClick(e);
            // Settings open only when the base class has not handled the click; marking it handled
            // keeps later handlers from acting again.
            if (!e.Handled)
            {
                e.Handled = true;
                ShowSettings();
            }
        }

		protected override BaseFormTemplate<ECommunicationGuiParams>.FormPreferencesWrapper SaveUserPreferences()
		{
			FormPreferencesWrapper prefs = base.SaveUserPreferences();

			// With no preference wrapper nothing is stored, and the null is returned unchanged.
			if (prefs != null)
			{
				//
				// Save MailboxMessagesViewer column info
				//
				ColumnInfoCol colInfo = mailboxMessagesViewer1.GetColumnInfo();
				// An empty or null column list is stored as null, which replaces any layout saved
				// earlier under the same key.
				string s = null;

				if (colInfo != null && colInfo.Count > 0)
				{
					s = new VALVIVEX.Tools.Helpers.XmlPersistor<ColumnInfoCol>(colInfo).ToXml();
				}

				prefs[_MESSAGES_COLUMN_INFO_KEY] = s;

                //
				// Save BookOfSubmissionsMessagesViewer column info
				//
				 colInfo = bookOfSubmissionsViewer1.GetColumnInfo();
				 s = null;

				if (colInfo != null && colInfo.Count > 0)
				{
					s = new VALVIVEX.Tools.Helpers.XmlPersistor<ColumnInfoCol>(colInfo).ToXml();
				}

                prefs[_BOOKOFSUBMISSIONS_COLUMN_INFO_KEY] = s;

				//
				// Save MailboxMessagesViewer details size
				//
				prefs[_MESSAGES_DETAIL_HEIGHT_KEY] = ConversionHelper.ToString(mailboxMessagesViewer1.DetailHeight);
				// Saved once, after all three keys are set.
				prefs.Save();
			}

			return prefs;
		}

		protected override BaseFormTemplate<ECommunicationGuiParams>.FormPreferencesWrapper RestoreUserPreferences()
		{
			FormPreferencesWrapper prefs = base.RestoreUserPreferences();

            if (prefs != null)
			{
				//
				// Restore MailboxMessagesViewer column info
				//
				string s = prefs[_MESSAGES_COLUMN_INFO_KEY];

				// Missing or empty values leave the viewer's current layout; a null
				// deserialization result is ignored.
				if (!string.IsNullOrEmpty(s))
				{
					ColumnInfoCol columnInfo = XmlPersistor<ColumnInfoCol>.CreateObjectFromXml(s);

					if (columnInfo != null)
					{
						mailboxMessagesViewer1.ApplyColumnInfo(columnInfo);
					}
				}

                //
                // Restore BookOfSubmissionsViewer column info
                //
                s = prefs[_BOOKOFSUBMISSIONS_COLUMN_INFO_KEY];

				if (!string.IsNullOrEmpty(s))
				{
					ColumnInfoCol columnInfo = XmlPersistor<ColumnInfoCol>.CreateObjectFromXml(s);

					if (columnInfo != null)
					{
						bookOfSubmissionsViewer1.ApplyColumnInfo(columnInfo);
					}
				}
				//
				// Restore MailboxMessagesViewer details size
				//
				s = prefs[_MESSAGES_DETAIL_HEIGHT_KEY];

				if (!string.IsNullOrEmpty(s))
				{
                    // The stored text is the value written by ConversionHelper.ToString in
                    // SaveUserPreferences.
                    mailboxMessagesViewer1.DetailHeight = VALVIVEX.Tools.Helpers.ConversionHelper.ToInt32(s);
				}

			}
			return prefs;
		}

		#endregion

		#region Private Methods

		private void SelectTab(InitTabEnum initTab)
		{
			switch (initTab)
			{
				case InitTabEnum.BookOfSubmissionTab:
					// Indexes 0 and 1 follow the order in which the tab pages are added to
					// tabControl1 in InitializeComponent.
					tabControl1.SelectedIndex = 0;
					break;

				case InitTabEnum.MailboxMessagesTab:
					tabControl1.SelectedIndex = 1;
					break;
			}
		}

		private void OnInitBookOfSubmissionTab()
		{
			this.HelpParam = HelpParams.BOOK_OF_SUBMISSIONS;
		}

		private void OnInitMailboxesTab()
		{
            this.HelpParam = HelpParams.MAILBOX_MESSAGES;
		}

        private void RefreshCertificateExpirationWarning()
        {
            String warningText = null;
            int days = ApplicationSettings.CertificatesExpirationWarningDaysBefore;

            // A negative setting is clamped to 0, so the window ends now and only certificates up
            // to the current moment are queried.
            if (days < 0) days = 0;

            DateTime now = DateTime.Now;
            DateTime soon = now + new TimeSpan(days, 0, 0, 0);

            // The cutoff is now plus the warning window: with 30 days, every certificate returned
            // for a NotAfter up to 30 days ahead counts.
            VALVIVEX.Tools.Certificates.Certificate[] certs = this.Settings.GetExpiringCertificates(soon);
            if (certs.Length > 0)
            {
                // With one certificate the message depends only on whether it is already expired;
                // both messages show its NotAfter.
                if (certs.Length == 1)
                {
                    if (IsExpired(certs[0], now)) warningText = String.Format(Properties.Resources.CERTIFICATE_EXPIRED_DATE_0, certs[0].NotAfter);
                    else warningText = String.Format(Properties.Resources.CERTIFICATE_WILL_EXPIRE_SOON_DATE_0, certs[0].NotAfter);
                }
                else
                {
                    // Counts the certificates already expired, or not yet valid, at now.
                    VALVIVEX.Tools.Certificates.Certificate[] exp = Array.FindAll<Certificate>(certs, 
                        (VALVIVEX.Tools.Certificates.Certificate C) => { return IsExpired(C, now); });

                    // The date shown comes from a position chosen by the expired count. For
                    // example, with 3 certificates and 2 expired, certs[2] is used; with none
                    // expired, certs[0]; with exactly one, certs[1]; with all expired, the last
                    // one.
                    if (exp.Length < 1) warningText = String.Format(Properties.Resources.CERTIFICATES_EXPIRATION_WARING_DATE_0, certs[0].NotAfter);
                    else if (exp.Length == 1) warningText = String.Format(Properties.Resources.CERTIFICATE_EXPIRED_ANOTHER_WILL_EXPIRE_SOON_DATE_0, certs[1].NotAfter);
                    else if (exp.Length < certs.Length) warningText = String.Format(Properties.Resources.CERTIFICATES_EXPIRED_ANOTHER_WILL_EXPIRE_SOON_DATE_0, certs[exp.Length].NotAfter);
                    else warningText = String.Format(Properties.Resources.CERTIFICATES_EXPIRED_DATE_0, certs[(certs.Length - 1)].NotAfter);
                }
            }

            // A null text, when no certificate is returned, hides the warning control.
            if (String.IsNullOrWhiteSpace(warningText))
            {
                certificateExpirationWarningCtl.Visible = false;
            }
            else
            {
                certificateExpirationWarningCtl.Text = warningText;
                certificateExpirationWarningCtl.Visible = true;
            }
        }

        private static Boolean IsExpired(Certificate cert, DateTime time)
        {
            // A certificate whose validity has not yet started is treated the same as one that is
            // past its NotAfter.
            return cert.NotBefore > time || cert.NotAfter < time;
        }

        #endregion

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components are disposed only on an explicit Dispose, not when called from a
            // finalizer.
            if (disposing)
            {
                if (this.components != null)
                    this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion    
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlMain = new System.Windows.Forms.Panel();
            this.tabControl1 = new VALVIVEX.Tools.UI.Common.MultiViewTabControl();
            this.tpBookOfSubmission = new System.Windows.Forms.TabPage();
            this.bookOfSubmissionsViewer1 = new ECommunication.UI.BookOfSubmissions.BookOfSubmissionsViewer();
            this.tpMailboxes = new System.Windows.Forms.TabPage();
            this.mailboxMessagesViewer1 = new ECommunication.UI.Mailboxes.MailboxMessagesViewer();
            this.pnlTabcontrolTabs = new System.Windows.Forms.Panel();
            this.certificateExpirationWarningCtl = new ECommunication.UI.CertificateExpirationWarningCtl();
            this.rbSpravy = new System.Windows.Forms.RadioButton();
            this.rbKnihaPodani = new System.Windows.Forms.RadioButton();
            this.pnlContainer.SuspendLayout();
            this.pnlMain.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tpBookOfSubmission.SuspendLayout();
            this.tpMailboxes.SuspendLayout();
            this.pnlTabcontrolTabs.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlContainer
            // 
            this.pnlContainer.Controls.Add(this.pnlMain);
            this.pnlContainer.Margin = new System.Windows.Forms.Padding(3);
            this.pnlContainer.Size = new System.Drawing.Size(896, 548);
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.tabControl1);
            this.pnlMain.Controls.Add(this.pnlTabcontrolTabs);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(896, 548);
            this.pnlMain.TabIndex = 0;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tpBookOfSubmission);
            this.tabControl1.Controls.Add(this.tpMailboxes);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Font = new System.Drawing.Font("Arial", 9.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.tabControl1.HideTabs = true;
            this.tabControl1.ItemSize = new System.Drawing.Size(0, 1);
            this.tabControl1.Location = new System.Drawing.Point(0, 30);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.Padding = new System.Drawing.Point(0, 0);
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(896, 518);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.TabStop = false;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tpBookOfSubmission
            // 
            this.tpBookOfSubmission.Controls.Add(this.bookOfSubmissionsViewer1);
            this.tpBookOfSubmission.Location = new System.Drawing.Point(0, 0);
            this.tpBookOfSubmission.Margin = new System.Windows.Forms.Padding(0);
            this.tpBookOfSubmission.Name = "tpBookOfSubmission";
            this.tpBookOfSubmission.Size = new System.Drawing.Size(896, 518);
            this.tpBookOfSubmission.TabIndex = 0;
            this.tpBookOfSubmission.UseVisualStyleBackColor = true;
            // 
            // bookOfSubmissionsViewer1
            // 
            this.bookOfSubmissionsViewer1.CaptionVisible = false;
            this.bookOfSubmissionsViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bookOfSubmissionsViewer1.Location = new System.Drawing.Point(0, 0);
            this.bookOfSubmissionsViewer1.Margin = new System.Windows.Forms.Padding(4);
            this.bookOfSubmissionsViewer1.Name = "bookOfSubmissionsViewer1";
            this.bookOfSubmissionsViewer1.Size = new System.Drawing.Size(896, 518);
            this.bookOfSubmissionsViewer1.TabIndex = 1;
            this.bookOfSubmissionsViewer1.CloseButtonClick += new System.EventHandler(this.bookOfSubmissionsViewer1_CloseButtonClick);
            this.bookOfSubmissionsViewer1.SubmissionRequestHeaderChanged += new SubmissionRequestHeaderChangedEventHandler(this.bookOfSubmissionsViewer1_InvoiceRequestHeaderChanged);
            // 
            // tpMailboxes
            // 
            this.tpMailboxes.Controls.Add(this.mailboxMessagesViewer1);
            this.tpMailboxes.Location = new System.Drawing.Point(0, 0);
            this.tpMailboxes.Margin = new System.Windows.Forms.Padding(0);
            this.tpMailboxes.Name = "tpMailboxes";
            this.tpMailboxes.Size = new System.Drawing.Size(896, 477);
            this.tpMailboxes.TabIndex = 1;
            this.tpMailboxes.UseVisualStyleBackColor = true;
            // 
            // mailboxMessagesViewer1
            // 
            this.mailboxMessagesViewer1.CaptionVisible = false;
            this.mailboxMessagesViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mailboxMessagesViewer1.Location = new System.Drawing.Point(0, 0);
            this.mailboxMessagesViewer1.Margin = new System.Windows.Forms.Padding(4);
            this.mailboxMessagesViewer1.Name = "mailboxMessagesViewer1";
            this.mailboxMessagesViewer1.Size = new System.Drawing.Size(896, 477);
            this.mailboxMessagesViewer1.TabIndex = 1;
            this.mailboxMessagesViewer1.CloseButtonClick += new System.EventHandler(this.mailboxMessagesViewer1_CloseButtonClick);
            // 
            // pnlTabcontrolTabs
            // 
            this.pnlTabcontrolTabs.Controls.Add(this.certificateExpirationWarningCtl);
            this.pnlTabcontrolTabs.Controls.Add(this.rbSpravy);
            this.pnlTabcontrolTabs.Controls.Add(this.rbKnihaPodani);
            this.pnlTabcontrolTabs.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTabcontrolTabs.Location = new System.Drawing.Point(0, 0);
            this.pnlTabcontrolTabs.Name = "pnlTabcontrolTabs";
            this.pnlTabcontrolTabs.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.pnlTabcontrolTabs.Size = new System.Drawing.Size(896, 30);
            this.pnlTabcontrolTabs.TabIndex = 1;
            // 
            // certificateExpirationWarningCtl
            // 
            this.certificateExpirationWarningCtl.AutoSize = true;
            this.certificateExpirationWarningCtl.Cursor = System.Windows.Forms.Cursors.Hand;
            this.certificateExpirationWarningCtl.Dock = System.Windows.Forms.DockStyle.Right;
            this.certificateExpirationWarningCtl.Location = new System.Drawing.Point(668, 0);
            this.certificateExpirationWarningCtl.Name = "certificateExpirationWarningCtl";
            this.certificateExpirationWarningCtl.Size = new System.Drawing.Size(228, 30);
            this.certificateExpirationWarningCtl.TabIndex = 2;
            this.certificateExpirationWarningCtl.TabStop = false;
            this.certificateExpirationWarningCtl.Visible = false;
            this.certificateExpirationWarningCtl.Click += new System.EventHandler(this.certificateExpirationWarningCtl_Click);
            // 
            // rbSpravy
            // 
            this.rbSpravy.Appearance = System.Windows.Forms.Appearance.Button;
            this.rbSpravy.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
            this.rbSpravy.Dock = System.Windows.Forms.DockStyle.Left;
            this.rbSpravy.FlatAppearance.BorderSize = 0;
            this.rbSpravy.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
            this.rbSpravy.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbSpravy.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.rbSpravy.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rbSpravy.Location = new System.Drawing.Point(130, 0);
            this.rbSpravy.Name = "rbSpravy";
            this.rbSpravy.Size = new System.Drawing.Size(120, 30);
            this.rbSpravy.TabIndex = 1;
            this.rbSpravy.Text = "&Seznam zpráv";
            this.rbSpravy.UseVisualStyleBackColor = false;
            this.rbSpravy.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
            // 
            // rbKnihaPodani
            // 
            this.rbKnihaPodani.Appearance = System.Windows.Forms.Appearance.Button;
            this.rbKnihaPodani.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
            this.rbKnihaPodani.Checked = true;
            this.rbKnihaPodani.Dock = System.Windows.Forms.DockStyle.Left;
            this.rbKnihaPodani.FlatAppearance.BorderSize = 0;
            this.rbKnihaPodani.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
            this.rbKnihaPodani.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbKnihaPodani.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.rbKnihaPodani.Location = new System.Drawing.Point(10, 0);
            this.rbKnihaPodani.Name = "rbKnihaPodani";
            this.rbKnihaPodani.Size = new System.Drawing.Size(120, 30);
            this.rbKnihaPodani.TabIndex = 0;
            this.rbKnihaPodani.TabStop = true;
            this.rbKnihaPodani.Text = "&Kniha podání";
            this.rbKnihaPodani.UseVisualStyleBackColor = false;
            this.rbKnihaPodani.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
            // 
            // MainFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(896, 548);
            this.Margin = new System.Windows.Forms.Padding(3);
            this.MinimumSize = new System.Drawing.Size(890, 560);
            this.Name = "MainFrm";
            this.Text = "eDávky - hlavní formulář";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainFrm_KeyDown);
            this.pnlContainer.ResumeLayout(false);
            this.pnlMain.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tpBookOfSubmission.ResumeLayout(false);
            this.tpMailboxes.ResumeLayout(false);
            this.pnlTabcontrolTabs.ResumeLayout(false);
            this.pnlTabcontrolTabs.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

    }
}
