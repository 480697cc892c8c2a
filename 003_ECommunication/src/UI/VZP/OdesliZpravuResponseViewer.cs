/*
 * Shows the outcome of sending a submission to a server and the state of the response's signature.
 * A caller passes a response and an error message to SetServerSendingResult. RefreshData then
 * picks an icon, a result text, an optional message ID and an optional detail text, and
 * UpdateSignaturePanel shows whether the response was signed and whether its signature verified.
 * The two buttons read that same stored state: one shows the signing certificate and the other
 * shows the detail text. GetHTMLBody renders what the controls currently show as an HTML fragment.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using valvivex.lib;
using valvivex.lib.Certificates;
using ECommunication.VZP;
using static VALVIVEX.Tools.HttpUtility;
using ECommunication.Properties;
using VALVIVEX.Tools.Certificates;
using VALVIVEX.Tools.UI.Common;

namespace ECommunication.UI.VZP
{
    internal class OdesliZpravuResponseViewer : UserControl
    {
        /// <summary>
        /// Holds the caption text set in InitializeComponent, so the designer can tell whether
        /// CaptionText was changed from it.
        /// </summary>
        private string _defaultCaptionText;

        private IContainer components;
        private ImageList imageList;
        private PictureBox pbResult;
        private TextBox txtID;
        private Label lblSubmissionId;
        private AutoSizeLabel lblResult;
        private RoundCornerPanel pnlMain;
        private AutoSizeLabel lblSignatureState;
        private PictureBox pbSignature;
        private Button btnCertificate;
        private Label lblCaption;
        private TableLayoutPanel tableLayoutPanel;
        private Panel pnlResponse;
        private Panel pnlMessageID;
        private Panel pnlSignature;
        private Panel pnlCertificate;
        private Panel pnlResponseDetail;
        private Button btnResponseDetail;

        public OdesliZpravuResponseViewer()
        {
            InitializeComponent();
            // This must run after InitializeComponent, because lblCaption does not exist before
            // then.
            _defaultCaptionText = CaptionText;
        }

        [Bindable(true)]
        public string CaptionText
        {
            get { return lblCaption.Text; }
            set 
            {
                lblCaption.Text = value;
                // A null or empty caption hides the label, so the panel below moves up instead of
                // leaving a blank strip.
                lblCaption.Visible = !string.IsNullOrEmpty(lblCaption.Text);
            }
        }

        /// <summary>
        /// The designer finds this method and ResetCaptionText by name. It writes CaptionText into
        /// form code only when the text differs from the default.
        /// </summary>
        private bool ShouldSerializeCaptionText()
        {
            return CaptionText != this._defaultCaptionText;
        }

        private void ResetCaptionText()
        {
            CaptionText = _defaultCaptionText;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IPortalVzpSubmissionSoapResponse Response { get; private set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ErrorMessage { get; private set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ICertificateInfo SigningCertificate
        {
            // Returns null until a response has been set, and again after SetServerSendingResult
            // is called with a null response.
            get { return (Response != null) ? Response.SigningCertificate : null; }
        }

        /// <summary>
        /// Both values are replaced on every call and the whole display is rebuilt. Calling it with
        /// (null, null) clears the result and hides the signature panel.
        /// </summary>
        public void SetServerSendingResult(IPortalVzpSubmissionSoapResponse serverResponse, string errorMessage)
        {
            Response = serverResponse;
            ErrorMessage = errorMessage;
            RefreshData();
        }

        private void RefreshData()
        {
            Image iResult;
            string textResult, textResultDetail;
            string messageID = null;
            // The branches are checked in priority order. A non-blank error message wins even when
            // a response is also present. A whitespace-only message such as " " counts as no
            // error.
            if (!string.IsNullOrWhiteSpace(ErrorMessage))
            {
                iResult = imageList.Images["Error"];
                textResult = Resources.B2B_COMMUNICATION_ERROR + "\r\n" + 
                             Resources.FOR_MORE_INFO_CONTACT_HIC_OR_AIS;
                textResultDetail = ErrorMessage;
            }
            else if (Response == null)
            {
                // With no response and no error, every text stays null, so the result panel, the
                // ID panel and the detail panel all end up hidden.
                iResult = null;
                textResult = null;
                textResultDetail = null;
            }
            else if (Response.Success)
            {
                iResult = imageList.Images["Success"];
                textResult = Resources.SUBMISSION_WAS_SENT_SUCCESSFULY;
                // Only a successful response supplies a message ID, so the ID row appears only on
                // success.
                messageID = Response.MessageID;
                textResultDetail = null;
            }
            else if (Response.ResultParsingException != null)
            {
                iResult = imageList.Images["Error"];
                textResult = Resources.B2B_RESULT_PARSING_ERROR + "\r\n" +
                             Resources.FOR_MORE_INFO_CONTACT_HIC_OR_AIS;
                textResultDetail = Response.ErrorMessage;
            }
            else if (Response.State == SoapIncomingMessageState.DocumentIsSoapFaultResponse)
            {
                iResult = imageList.Images["Error"];
                // A WS-Security fault whose text mentions "timestamp" is shown as a clock problem.
                // Only this message gets no contact line appended; the other fault texts get the
                // HIC contact line.
                if (Response.FaultCode == "wsse:InvalidSecurity" && Response.FaultString != null && Response.FaultString.Contains("timestamp")) // NON-NLS
                    textResult = Resources.INVALID_SYSTEM_TIME_CHECK_IT;
                else
                    textResult = Resources.B2B_SOAP_FAULT + "\r\n" +
                                 Resources.FOR_MORE_INFO_CONTACT_HIC;
                textResultDetail = Response.ErrorMessage;
            }
            else if (Response.State == SoapIncomingMessageState.DocumentParsingError)
            {
                iResult = imageList.Images["Error"];
                textResult = Resources.EXCEPTION_PARSING_RESPONSE + "\r\n" +
                             Resources.FOR_MORE_INFO_CONTACT_HIC_OR_AIS;
                textResultDetail = Response.ErrorMessage;
            }
            else if (Response.State == SoapIncomingMessageState.DocumentIsHtml)
            {
                iResult = imageList.Images["Error"];
                textResult = Resources.DOCUMENT_IS_HTML + "\r\n" +
                             Resources.FOR_MORE_INFO_CONTACT_HIC_OR_AIS;
                textResultDetail = Response.ErrorMessage;
            }
            else if (Response.State == SoapIncomingMessageState.DocumentIsEmpty)
            {
                iResult = imageList.Images["Error"];
                textResult = Resources.DOCUMENT_IS_EMPTY + "\r\n" +
                             Resources.FOR_MORE_INFO_CONTACT_HIC_OR_AIS;
                textResultDetail = Response.ErrorMessage;
            }
            else
            {
                // Any state not matched above falls through here, so every non-successful response
                // still shows an error icon.
                iResult = imageList.Images["Error"];
                textResult = Resources.B2B_RESPONSE_UNKNOWN_ERROR + "\r\n" +
                             Resources.FOR_MORE_INFO_CONTACT_HIC_OR_AIS;
                textResultDetail = Response.ErrorMessage;
            }

            pbResult.Image = iResult;
            lblResult.Text = (textResult == null) ? string.Empty : textResult;
            txtID.Text = (messageID == null) ? string.Empty : messageID;
            pnlMessageID.Visible = !string.IsNullOrWhiteSpace(messageID);
            // The detail text is kept in the button's Tag. btnResponseDetail_Click and GetHTMLBody
            // read it back from there.
            btnResponseDetail.Tag = textResultDetail;
            pnlResponseDetail.Visible = !string.IsNullOrWhiteSpace(textResultDetail);
            pnlResponse.Visible = !string.IsNullOrWhiteSpace(textResult);
            // The signature panel is refreshed after the result panel on every call, using the
            // same Response.
            UpdateSignaturePanel();
        }

        private void UpdateSignaturePanel()
        {
            // Null text is assigned deliberately; both the label and its container are hidden in
            // this case.
            if (Response == null)
            {
                pbSignature.Image = null;
                lblSignatureState.Text = null;
                pbSignature.Visible = false;
                pnlSignature.Visible = false;
            }
            else if (!Response.IsSigned)
            {
                pbSignature.Image = null;
                lblSignatureState.Text = Resources.RESPONSE_NOT_SIGNED;
                pbSignature.Visible = false;
                // The "not signed" notice is shown only for responses of type odesliZpravu. For
                // any other type an unsigned response hides the signature row entirely.
                if (Response.SoapResponseType == SoapSubmissionResponseType.odesliZpravu)
                    pnlSignature.Visible = true;
                else
                    pnlSignature.Visible = false;
                pnlCertificate.Visible = false;
            }
            else
            {
                string messageSignIsNotValid;
                // The signature is verified again on each refresh. On failure the reason returned
                // through the out parameter is appended after "SIGNATURE_ERROR: ".
                if (Response.VerifySignature(true, out messageSignIsNotValid))
                {
                    pbSignature.Image = imageList.Images["Success"];
                    lblSignatureState.Text = Resources.RESPONSE_SIGNATURE_IS_VALID;
                }
                else
                {
                    pbSignature.Image = imageList.Images["Warning"];
                    lblSignatureState.Text = Resources.SIGNATURE_ERROR + ": " + messageSignIsNotValid;
                }
                pbSignature.Visible = true;
                pnlSignature.Visible = true;
                pnlCertificate.Visible = true;
                // The button is shown for every signed response but is enabled only when the
                // signing certificate is a Certificate, the only type whose inner X509 certificate
                // can be displayed.
                btnCertificate.Enabled = (SigningCertificate is Certificate);
            }
        }

        /// <summary>
        /// Handles btnCertificate clicks. With no displayable certificate it verifies the signature
        /// again and shows the failure reason, but only when one was returned.
        /// </summary>
        private void btnSignature_Click(object sender, EventArgs e)
        {
            // Errors are caught and reported below, so the cursor reset at the end still runs
            // after a failure.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                Certificate cert = SigningCertificate as Certificate;
                if (cert != null)
                {
                    System.Security.Cryptography.X509Certificates.X509Certificate2UI.DisplayCertificate(cert.InnerCertificate, this.Handle);
                }
                else
                {
                    string messageSignIsNotValid;
                    if (!Response.VerifySignature(true, out messageSignIsNotValid) && 
                         !string.IsNullOrEmpty(messageSignIsNotValid))
                    {
                        MessageBox.Show(this, messageSignIsNotValid, Resources.INFORMATION, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from the certificate dialog or from verification,
                // is shown to the user instead of propagating to the form.
                BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, ex);
            }
            Cursor.Current = Cursors.Default;
        }

        private void btnResponseDetail_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // The Tag was set by the last RefreshData. A blank or missing detail shows
                // nothing.
                string response = btnResponseDetail.Tag as string;
                if (!string.IsNullOrWhiteSpace(response))
                    MessageBox.Show(this, response, Resources.INFORMATION, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception ex)
            {
                BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, ex);
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Reads the texts back from the controls, so the HTML matches the last RefreshData. With
        /// an empty ID or detail, the row label becomes empty too and the row stays but is blank.
        /// Values are HTML-encoded; resource labels are inserted as they are.
        /// </summary>
        internal string GetHTMLBody()
        {
            string textResult = lblResult.Text;
            string textResultDetail = btnResponseDetail.Tag as string;
            string submissionId = txtID.Text;
            return String.Format(@"
	<h3>{0}</h3>
	<table style=""width:100%;"">
		<tr>
			<td nowrap=""nowrap"" valign=""top"" style=""width: 1%""><b>{1}</b></td><td>{2}</td>
		</tr>
		<tr>
			<td nowrap=""nowrap"" valign=""top"" style=""width: 1%""><b>{3}</b></td><td>{4}</td>
		</tr>
		<tr>
			<td nowrap=""nowrap"" valign=""top"" style=""width: 1%""><b>{5}</b></td><td>{6}</td>
		</tr>
	</table>",
               HtmlEncode(CaptionText),
               Resources.MESSAGE_TEXT_,
               HtmlEncode(textResult),
               string.IsNullOrWhiteSpace(submissionId) ? string.Empty : Resources.MESSAGE_ID_,
               HtmlEncode(submissionId),
               string.IsNullOrWhiteSpace(textResultDetail) ? string.Empty : Resources.DETAIL_,
               HtmlEncode(textResultDetail ?? string.Empty));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // components owns the image list, so disposing it also releases the icons.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-generated layout: a two-by-two table with the icons in column 0, the result row
        /// on top and the signature row below. The image list keys "Success", "Error" and "Warning"
        /// are the names RefreshData and UpdateSignaturePanel look up.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(OdesliZpravuResponseViewer));
            this.imageList = new ImageList(this.components);
            this.lblCaption = new Label();
            this.pnlMain = new RoundCornerPanel();
            this.tableLayoutPanel = new TableLayoutPanel();
            this.pnlSignature = new Panel();
            this.lblSignatureState = new AutoSizeLabel();
            this.pnlCertificate = new Panel();
            this.btnCertificate = new Button();
            this.pnlResponse = new Panel();
            this.pnlMessageID = new Panel();
            this.lblSubmissionId = new Label();
            this.txtID = new TextBox();
            this.lblResult = new AutoSizeLabel();
            this.pnlResponseDetail = new Panel();
            this.btnResponseDetail = new Button();
            this.pbSignature = new PictureBox();
            this.pbResult = new PictureBox();
            this.pnlMain.SuspendLayout();
            this.tableLayoutPanel.SuspendLayout();
            this.pnlSignature.SuspendLayout();
            this.pnlCertificate.SuspendLayout();
            this.pnlResponse.SuspendLayout();
            this.pnlMessageID.SuspendLayout();
            this.pnlResponseDetail.SuspendLayout();
            ((ISupportInitialize)(this.pbSignature)).BeginInit();
            ((ISupportInitialize)(this.pbResult)).BeginInit();
            this.SuspendLayout();
            // 
            // imageList
            // 
            this.imageList.Images.AddRange(new Image[] { Resources.SendOKIcon.ToBitmap(), Resources.Error16x16, Resources.Warning16x16 });
            this.imageList.TransparentColor = Color.Transparent;
            this.imageList.Images.SetKeyName(0, "Success");
            this.imageList.Images.SetKeyName(1, "Error");
            this.imageList.Images.SetKeyName(2, "Warning");
            // 
            // lblCaption
            // 
            this.lblCaption.AutoEllipsis = true;
            this.lblCaption.Dock = DockStyle.Top;
            this.lblCaption.Font = new Font("Arial", 10F, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Point, ((byte)(238)));
            this.lblCaption.ForeColor = Color.FromArgb(0, 64, 160);
            this.lblCaption.Location = new Point(2, 2);
            this.lblCaption.Name = "lblCaption";
            this.lblCaption.Size = new Size(569, 25);
            this.lblCaption.TabIndex = 0;
            this.lblCaption.Text = "Odpověď serveru:";
            this.lblCaption.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // pnlMain
            // 
            this.pnlMain.AutoSize = true;
            this.pnlMain.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.pnlMain.BackColor = Color.White;
            this.pnlMain.BorderColor = Color.FromArgb(141, 197, 230);
            this.pnlMain.BorderRadius = 8;
            this.pnlMain.Controls.Add(this.tableLayoutPanel);
            this.pnlMain.Dock = DockStyle.Top;
            this.pnlMain.Location = new Point(2, 27);
            this.pnlMain.Margin = new Padding(2);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Padding = new Padding(10);
            this.pnlMain.Size = new Size(569, 113);
            this.pnlMain.TabIndex = 1;
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.AutoSize = true;
            this.tableLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel.ColumnCount = 2;
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel.Controls.Add(this.pnlSignature, 1, 1);
            this.tableLayoutPanel.Controls.Add(this.pnlResponse, 1, 0);
            this.tableLayoutPanel.Controls.Add(this.pbSignature, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.pbResult, 0, 0);
            this.tableLayoutPanel.Dock = DockStyle.Top;
            this.tableLayoutPanel.Location = new Point(10, 10);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 2;
            this.tableLayoutPanel.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel.Size = new Size(549, 93);
            this.tableLayoutPanel.TabIndex = 0;
            // 
            // pnlSignature
            // 
            this.pnlSignature.AutoSize = true;
            this.pnlSignature.Controls.Add(this.lblSignatureState);
            this.pnlSignature.Controls.Add(this.pnlCertificate);
            this.pnlSignature.Dock = DockStyle.Top;
            this.pnlSignature.Location = new Point(45, 53);
            this.pnlSignature.MinimumSize = new Size(0, 37);
            this.pnlSignature.Name = "pnlSignature";
            this.pnlSignature.Padding = new Padding(0, 4, 0, 0);
            this.pnlSignature.Size = new Size(501, 37);
            this.pnlSignature.TabIndex = 1;
            // 
            // lblSignatureState
            // 
            this.lblSignatureState.AutoEllipsis = true;
            this.lblSignatureState.Dock = DockStyle.Top;
            this.lblSignatureState.Font = new Font("Arial", 8.25F);
            this.lblSignatureState.ForeColor = Color.FromArgb(0, 64, 160);
            this.lblSignatureState.Location = new Point(0, 4);
            this.lblSignatureState.Name = "lblSignatureState";
            this.lblSignatureState.Size = new Size(400, 14);
            this.lblSignatureState.TabIndex = 0;
            this.lblSignatureState.Text = "Odpověď serveru není podepsaná";
            // 
            // pnlCertificate
            // 
            this.pnlCertificate.Controls.Add(this.btnCertificate);
            this.pnlCertificate.Dock = DockStyle.Right;
            this.pnlCertificate.Location = new Point(400, 4);
            this.pnlCertificate.Name = "pnlCertificate";
            this.pnlCertificate.Size = new Size(101, 33);
            this.pnlCertificate.TabIndex = 1;
            // 
            // btnCertificate
            // 
            this.btnCertificate.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.btnCertificate.Location = new Point(14, 2);
            this.btnCertificate.Margin = new Padding(2);
            this.btnCertificate.Name = "btnCertificate";
            this.btnCertificate.Size = new Size(75, 24);
            this.btnCertificate.TabIndex = 0;
            this.btnCertificate.Text = "&Certifikát...";
            this.btnCertificate.UseVisualStyleBackColor = true;
            this.btnCertificate.Click += new EventHandler(this.btnSignature_Click);
            // 
            // pnlResponse
            // 
            this.pnlResponse.AutoSize = true;
            this.pnlResponse.Controls.Add(this.pnlMessageID);
            this.pnlResponse.Controls.Add(this.lblResult);
            this.pnlResponse.Controls.Add(this.pnlResponseDetail);
            this.pnlResponse.Dock = DockStyle.Top;
            this.pnlResponse.Location = new Point(45, 3);
            this.pnlResponse.MinimumSize = new Size(0, 37);
            this.pnlResponse.Name = "pnlResponse";
            this.pnlResponse.Padding = new Padding(0, 4, 0, 0);
            this.pnlResponse.Size = new Size(501, 37);
            this.pnlResponse.TabIndex = 0;
            // 
            // pnlMessageID
            // 
            this.pnlMessageID.AutoSize = true;
            this.pnlMessageID.Controls.Add(this.lblSubmissionId);
            this.pnlMessageID.Controls.Add(this.txtID);
            this.pnlMessageID.Dock = DockStyle.Top;
            this.pnlMessageID.Location = new Point(0, 18);
            this.pnlMessageID.Name = "pnlMessageID";
            this.pnlMessageID.Padding = new Padding(0, 10, 0, 0);
            this.pnlMessageID.Size = new Size(400, 15);
            this.pnlMessageID.TabIndex = 0;
            // 
            // lblSubmissionId
            // 
            this.lblSubmissionId.AutoSize = true;
            this.lblSubmissionId.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.lblSubmissionId.ForeColor = Color.FromArgb(0, 64, 160);
            this.lblSubmissionId.Location = new Point(0, 0);
            this.lblSubmissionId.Margin = new Padding(0);
            this.lblSubmissionId.Name = "lblSubmissionId";
            this.lblSubmissionId.Size = new Size(68, 13);
            this.lblSubmissionId.TabIndex = 0;
            this.lblSubmissionId.Text = "ID žádosti:";
            // 
            // txtID
            // 
            this.txtID.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtID.BackColor = SystemColors.Window;
            this.txtID.BorderStyle = BorderStyle.None;
            this.txtID.Font = new Font("Courier New", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtID.ForeColor = Color.FromArgb(0, 64, 160);
            this.txtID.Location = new Point(67, 0);
            this.txtID.Margin = new Padding(2);
            this.txtID.Name = "txtID";
            this.txtID.ReadOnly = true;
            this.txtID.Size = new Size(327, 13);
            this.txtID.TabIndex = 1;
            this.txtID.TabStop = false;
            // 
            // lblResult
            // 
            this.lblResult.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.lblResult.BackColor = SystemColors.Window;
            this.lblResult.Dock = DockStyle.Top;
            this.lblResult.Font = new Font("Arial", 8.25F);
            this.lblResult.ForeColor = Color.FromArgb(0, 64, 160);
            this.lblResult.Location = new Point(0, 4);
            this.lblResult.Name = "lblResult";
            this.lblResult.Size = new Size(400, 14);
            this.lblResult.TabIndex = 1;
            this.lblResult.Text = "Podání bylo úspěšně odesláno";
            // 
            // pnlResponseDetail
            // 
            this.pnlResponseDetail.Controls.Add(this.btnResponseDetail);
            this.pnlResponseDetail.Dock = DockStyle.Right;
            this.pnlResponseDetail.Location = new Point(400, 4);
            this.pnlResponseDetail.Name = "pnlResponseDetail";
            this.pnlResponseDetail.Size = new Size(101, 33);
            this.pnlResponseDetail.TabIndex = 2;
            // 
            // btnResponseDetail
            // 
            this.btnResponseDetail.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.btnResponseDetail.Location = new Point(14, 2);
            this.btnResponseDetail.Margin = new Padding(2);
            this.btnResponseDetail.Name = "btnResponseDetail";
            this.btnResponseDetail.Size = new Size(75, 24);
            this.btnResponseDetail.TabIndex = 0;
            this.btnResponseDetail.Text = "&Detaily...";
            this.btnResponseDetail.UseVisualStyleBackColor = true;
            this.btnResponseDetail.Click += new EventHandler(this.btnResponseDetail_Click);
            // 
            // pbSignature
            // 
            this.pbSignature.Location = new Point(2, 52);
            this.pbSignature.Margin = new Padding(2);
            this.pbSignature.Name = "pbSignature";
            this.pbSignature.Size = new Size(38, 38);
            this.pbSignature.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pbSignature.TabIndex = 2;
            this.pbSignature.TabStop = false;
            // 
            // pbResult
            // 
            this.pbResult.Location = new Point(2, 2);
            this.pbResult.Margin = new Padding(2, 2, 2, 10);
            this.pbResult.Name = "pbResult";
            this.pbResult.Size = new Size(38, 38);
            this.pbResult.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pbResult.TabIndex = 1;
            this.pbResult.TabStop = false;
            // 
            // OdesliZpravuResponseViewer
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.FromArgb(237, 244, 255);
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.lblCaption);
            this.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.Margin = new Padding(2);
            this.MinimumSize = new Size(573, 150);
            this.Name = "OdesliZpravuResponseViewer";
            this.Padding = new Padding(2, 2, 2, 20);
            this.Size = new Size(573, 150);
            this.pnlMain.ResumeLayout(false);
            this.pnlMain.PerformLayout();
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.pnlSignature.ResumeLayout(false);
            this.pnlCertificate.ResumeLayout(false);
            this.pnlResponse.ResumeLayout(false);
            this.pnlResponse.PerformLayout();
            this.pnlMessageID.ResumeLayout(false);
            this.pnlMessageID.PerformLayout();
            this.pnlResponseDetail.ResumeLayout(false);
            ((ISupportInitialize)(this.pbSignature)).EndInit();
            ((ISupportInitialize)(this.pbResult)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
