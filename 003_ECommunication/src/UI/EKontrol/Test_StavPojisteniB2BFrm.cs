/*
 * Dialog for testing the insurance-status query. It takes a policyholder number and a date, sends
 * them through the client context, and shows the response in another dialog. The constructor is
 * private, so the form is built only by the static ShowDialog. That method sets the context, the
 * optional server settings, the cache-bypass flag and any initial values before showing it. Enter
 * and the send button both go through SendChecked, which reports errors instead of throwing them.
 */
using VALVIVEX.Tools;
using VALVIVEX.Tools.Exceptions;
using VALVIVEX.Tools.UI.Common;
using ECommunication.Properties;
using ECommunicationServer;
using ECommunicationServer.Configuration;
using ECommunicationServer.Services.StavPojisteniWebReference;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ECommunication.UI.EKontrol
{
    internal class Test_StavPojisteniB2BFrm : EKontrolGraphicForm
    {
        #region Designer
        private System.ComponentModel.IContainer components = null;
        private RoundCornerPanel pnlContent;
        private System.Windows.Forms.DateTimePicker dtpKDatu;
        private System.Windows.Forms.TextBox txtCisloPojistence;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSend;

        private Test_StavPojisteniB2BFrm()
        {
            InitializeComponent();
        }

        #region Format
        /// <summary>
        /// Set by ShowDialog before the form is shown, and hidden from the designer so it is not
        /// serialized.
        /// </summary>
        [Browsable(false),
            DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ClientContext ClntContext { get; set; }

        [Browsable(false),
            DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ServerSettings SrvSettings { get; set; }

        [Browsable(false),
            DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool BypassCacheSearch { get; set; }
        #endregion

        /// <summary>
        /// Enter sends the query unless an earlier handler has already marked the key as handled.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            if (e.KeyData == Keys.Return && !e.Handled) {
                SendChecked();
            }
        }

        private void btnSend_Click(object sender, EventArgs e)
        {
            SendChecked();
        }
        #endregion

        #region Methods
        /// <summary>
        /// A wait cursor is shown during the call. An HTML error response with a body appears in
        /// its own dialog. The when filter passes an HTML error with an empty body, like any other
        /// exception, to ShowError.
        /// </summary>
        private void SendChecked()
        {
            Cursor.Current = Cursors.WaitCursor;
            try {
                Send();
            }
            catch (ECommunicationServer.Services.WebReferences.HtmlResponseException ex) when (!String.IsNullOrWhiteSpace(ex.ResponseBody)) {
                HtmlResponseExceptionFrm.ShowDialog(this, ex.ResponseBody);
            }
            catch (Exception ex) {
                ShowError(ex);
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Trims the number and rejects an empty one with a UserException before any request is
        /// built.
        /// </summary>
        private void Send()
        {
            var cisloPojistence = txtCisloPojistence.Text.Trim();
            if ( string.IsNullOrEmpty( cisloPojistence ) ) {
                throw new UserException( Resources.POLICYHOLDER_NUMBER_IS_REQUIRED );
            }

            var kDatu = dtpKDatu.Value;
            var request = new stavPojisteniB2B {
                cisloPojistence = cisloPojistence,
                kDatu = kDatu
            };
            // SrvSettings is null when ShowDialog was given no override.
            var response = ClntContext.Process_stavPojisteniB2B( request, SrvSettings, BypassCacheSearch );
            Response_StavPojisteniB2BFrm.ShowDialog( this, response );
        }

        /// <summary>
        /// Zobrazí formulář k testování dotazu na odpovědnosti zdravotní pojišťovny k datu.
        /// </summary>
        public static void ShowDialog(IWin32Window dlgOwner, ClientContext ctx, ServerSettings settingsOverride = null, bool bypassCacheSearch = true, string cisloPojistence = null, DateTime? kDatu = null)
        {
            // A missing context fails before the form is created. The using block disposes the
            // form once the dialog closes.
            if ( ctx == null ) throw new ArgumentNullException( "ctx" );
            using ( var frm = new Test_StavPojisteniB2BFrm() ) {
                frm.ClntContext = ctx;
                frm.SrvSettings = settingsOverride;
                frm.BypassCacheSearch = bypassCacheSearch;
                // Initial values are applied only when they are given; otherwise the designer
                // defaults stay.
                if (!string.IsNullOrEmpty(cisloPojistence)) {
                    frm.txtCisloPojistence.Text = cisloPojistence;
                }
                if (kDatu != null) {
                    frm.dtpKDatu.Value = kDatu.Value;
                }
                frm.ShowDialog(dlgOwner);
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pnlContent = new RoundCornerPanel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSend = new System.Windows.Forms.Button();
            this.dtpKDatu = new System.Windows.Forms.DateTimePicker();
            this.txtCisloPojistence = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.pnlContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlContent
            // 
            this.pnlContent.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
            this.pnlContent.Controls.Add(this.btnCancel);
            this.pnlContent.Controls.Add(this.btnSend);
            this.pnlContent.Controls.Add(this.dtpKDatu);
            this.pnlContent.Controls.Add(this.txtCisloPojistence);
            this.pnlContent.Controls.Add(this.label2);
            this.pnlContent.Controls.Add(this.label1);
            this.pnlContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlContent.Location = new System.Drawing.Point(0, 0);
            this.pnlContent.Name = "pnlContent";
            this.pnlContent.Size = new System.Drawing.Size(566, 126);
            this.pnlContent.TabIndex = 0;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(479, 88);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 26);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "&Storno";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnSend
            // 
            this.btnSend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSend.Location = new System.Drawing.Point(398, 88);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(75, 26);
            this.btnSend.TabIndex = 4;
            this.btnSend.Text = "&Odeslat";
            this.btnSend.UseVisualStyleBackColor = true;
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            // 
            // dtpKDatu
            // 
            this.dtpKDatu.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpKDatu.Location = new System.Drawing.Point(126, 49);
            this.dtpKDatu.Name = "dtpKDatu";
            this.dtpKDatu.Size = new System.Drawing.Size(112, 20);
            this.dtpKDatu.TabIndex = 3;
            // 
            // txtCisloPojistence
            // 
            this.txtCisloPojistence.Location = new System.Drawing.Point(126, 23);
            this.txtCisloPojistence.MaxLength = 10;
            this.txtCisloPojistence.Name = "txtCisloPojistence";
            this.txtCisloPojistence.Size = new System.Drawing.Size(112, 20);
            this.txtCisloPojistence.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(35, 52);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Stav k datu:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(35, 26);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(85, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Číslo pojištěnce:";
            // 
            // Test_StavPojisteniB2BFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(566, 126);
            this.Controls.Add(this.pnlContent);
            this.MinimumSize = new System.Drawing.Size(600, 244);
            this.Name = "Test_StavPojisteniB2BFrm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Stav pojištění pacienta";
            this.pnlContent.ResumeLayout(false);
            this.pnlContent.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
