/*
 * Shows one book-of-submissions record in a modal dialog. The static ShowDialog builds the form
 * and pushes the parent message ID and settings into the header control.
 * SetBookOfSubmissionsRecord then fills the record component, chooses between the
 * certificate-request view and the batch view, and enables the action buttons according to which
 * parts of the record are present. The button handlers wrap the viewer methods in a wait cursor
 * and send any exception to ShowError. The viewers and the manual mark-as-sent step all read the
 * record from bookOfSubmissionsRecordCmp1.InternalObject, so SetBookOfSubmissionsRecord must run
 * before any of them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using VALVIVEX.Tools;
using VALVIVEX.Tools.Exceptions;
using VALVIVEX.Tools.UI.Common;
using VALVIVEX.Tools.UI;
using ECommunication.BookOfSubmissions;
using ECommunication.Protocol;
using ECommunication.Properties;
using ECommunication.UI.Html;
using ECommunication.VZP;



namespace ECommunication.UI.BookOfSubmissions
{
    internal partial class BookOfSubmissionsDetailFrm : ECommunication.UI.WizzardBaseForm2
    {
        public BookOfSubmissionsDetailFrm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Opens the detail form modally and returns its dialog result; the form is disposed when
        /// the using block ends. Parent message ID and settings are assigned before
        /// SetBookOfSubmissionsRecord runs.
        /// </summary>
        public static DialogResult ShowDialog(IWin32Window owner, IBookOfSubmissionsRecord record, PortalType? portalType, int? parentMessageID, PortalSettings settings)
        {
            DialogResult result = DialogResult.None;
            using (BookOfSubmissionsDetailFrm frm = new BookOfSubmissionsDetailFrm())
            {
                frm.ParentMessageID = parentMessageID;
                frm.Settings = settings;
                frm.SetBookOfSubmissionsRecord(record, portalType);


                // If the owner is one of the two mailbox message detail forms, the dialog is
                // placed 50 pixels right and down from it, so an owner at (100, 200) puts it at
                // (150, 250). Any other owner, including one that is not a Form, keeps the default
                // start position.
                Form ownerF = owner as Form;
                if (ownerF != null)
                {
                    if ((ownerF is PortalZP.Mailboxes.MailboxMessageDetailFrm) || (ownerF is VZP.Mailboxes.MailboxMessageVZPDetailFrm))
                    {
                        frm.StartPosition = FormStartPosition.Manual;
                        frm.Location = new Point(ownerF.Location.X + 50, ownerF.Location.Y + 50);
                    }
                }

                result = frm.ShowDialog(owner);

            }
            return result;
        }

        /// <summary>
        /// Has no field of its own and reads and writes straight through to the header control.
        /// </summary>
        private int? ParentMessageID
        {
            get
            {
                return this.bookOfSubmissionsDetailHeaderCtr1.ParentMessageID;
            }
            set
            {
                this.bookOfSubmissionsDetailHeaderCtr1.ParentMessageID = value;
            }
        }

        /// <summary>
        /// Null when the caller passes no portal type. In that case the mark-as-sent button stays
        /// disabled and ShowResponse throws a UserException.
        /// </summary>
        private PortalType? PortalType
        {
            get;
            set;
        }

        /// <summary>
        /// Forwarded to the header control in the same way as ParentMessageID.
        /// </summary>
        private PortalSettings Settings
        {
            get
            {
                return this.bookOfSubmissionsDetailHeaderCtr1.Settings;
            }
            set
            {
                this.bookOfSubmissionsDetailHeaderCtr1.Settings = value;
            }
        }

        /// <summary>
        /// Hands the record to the header control and to Fill on the record component's
        /// InternalObject, which is the object the viewer and state-change methods later read. It
        /// then configures the lower view and the buttons.
        /// </summary>
        public void SetBookOfSubmissionsRecord(IBookOfSubmissionsRecord record, PortalType? portalType)
        {
            this.PortalType = portalType;
            this.bookOfSubmissionsDetailHeaderCtr1.BookOfSubmissionsRecord = record;
            this.bookOfSubmissionsRecordCmp1.InternalObject.Fill(record);

            // The request XML is parsed only when it is present. With an empty Request,
            // submissionRequest stays null, and the branches below fall back to null certificates
            // or a null capitation amount.
            SubmissionRequest submissionRequest = null;
            if (!string.IsNullOrEmpty(record.Request))
            {
                submissionRequest = SubmissionRequest.CreateSubmissionRequestFromXML(record.Request, record.KDavkaContent);
            }

            // RequestType is compared as an int against the SubmissionTypeEnum values. B2B
            // registration shows both the authentication and the signing certificate and hides the
            // batch view.
            if (((int)record.RequestType) == ((int)SubmissionTypeEnum.B2BCertificateRegistration))
            {
                this.certRegistrationRequestCtr1.CaptionText = Properties.Resources.CERTIFICATES_REGISTRATION_REQUEST_CONTENT;
                this.certRegistrationRequestCtr1.AuthCertVisible = true;
                this.certRegistrationRequestCtr1.AuthCertificate = submissionRequest == null ? null : submissionRequest.NewAuthenticationCertificate;
                this.certRegistrationRequestCtr1.SignCertificate = submissionRequest == null ? null : submissionRequest.NewSigningCertificate;
                this.davkaCtr1.Visible = false;
                this.certRegistrationRequestCtr1.Visible = true;
            }
            else if (((int)record.RequestType) == ((int)SubmissionTypeEnum.PZPCertificateRegistration))
            {
                // PZP registration shows only the signing certificate; the authentication
                // certificate is cleared and its field is hidden.
                this.certRegistrationRequestCtr1.CaptionText = Properties.Resources.CERTIFICATE_REGISTRATION_REQUEST_CONTENT;
                this.certRegistrationRequestCtr1.AuthCertVisible = false;
                this.certRegistrationRequestCtr1.AuthCertificate = null;
                this.certRegistrationRequestCtr1.SignCertificate = submissionRequest == null ? null : submissionRequest.NewSigningCertificate;
                this.davkaCtr1.Visible = false;
                this.certRegistrationRequestCtr1.Visible = true;
            }
            else
            {
                // Any other request type is treated as a batch. KDAVKA and FDAVKA are labelled
                // with the HIC code as an extension, so code 111 gives "KDAVKA.111" and
                // "FDAVKA.111".
                decimal? finKapitace = submissionRequest == null ? (decimal?)null : submissionRequest.FinKapitace;
                string submissionMessage = BookOfSubmissionsRecordObj.GetAttachmentSendingSuppressedMessage(submissionRequest);
                this.davkaCtr1.SetKDavkaAndFDavkaAndAttachments(record.KDavkaContent, "KDAVKA." + record.HICCode, record.FDavkaContent, "FDAVKA." + record.HICCode, finKapitace, submissionMessage, record.Attachments);
                // Per-attachment errors from the stored server response are looked up only when
                // the record has at least one attachment.
                if (record.Attachments != null && record.Attachments.Count > 0)
                {
                    SetVzpPortalSendingAttachmentsErrors(record.ServerResponse);
                }
                this.certRegistrationRequestCtr1.Visible = false;
                this.davkaCtr1.Visible = true;
            }

            // Each viewer button is enabled only when its source data is non-empty. Mark-as-sent
            // also needs a state other than NotCreated, Deleted or ManuallyMarkedAsSent, and a
            // known portal type.
            this.btKDavka.Enabled = !string.IsNullOrEmpty(record.KDavkaContent);
            this.btFDAVKA.Enabled = !string.IsNullOrEmpty(record.FDavkaContent);
            this.btPrevzatie.Enabled = record.ServerResponse != null && record.ServerResponse.Length > 0;
            this.btSpracovanie.Enabled = !string.IsNullOrEmpty(record.Protocol);
            this.btStateToSent.Enabled = record.State != SubmissionStateEnum.NotCreated && record.State != SubmissionStateEnum.Deleted && record.State != SubmissionStateEnum.ManuallyMarkedAsSent && PortalType != null;
        }

        /// <summary>
        /// Reads per-attachment sending errors from a stored server response and shows them in the
        /// batch view. It acts only for PortalType.VZP. A null or empty response, any other portal
        /// type, or a response that fails to parse leaves the attachments unchanged.
        /// </summary>
        private void SetVzpPortalSendingAttachmentsErrors(byte[] serverResponse)
        {
            if (serverResponse != null && serverResponse.Length > 0)
            {
                if (this.PortalType != null)
                {
                    if (this.PortalType == ECommunication.PortalType.VZP)
                    {
                        PortalVZPResponse portalVZPResponse = null;
                        try
                        {
                            portalVZPResponse = new PortalVZPResponse(serverResponse);
                        }
                        catch (System.IO.InvalidDataException)
                        {
                            // An InvalidDataException while parsing is swallowed, so the
                            // attachments simply show no error text; any other exception
                            // propagates to the caller.
                            return;
                        }
                        // Errors are applied only when the response reports failure. Each key and
                        // value pair is passed to SetAttachmentErrorMessage in key-then-value
                        // order.
                        if (!portalVZPResponse.Success)
                        {
                            foreach (KeyValuePair<String, String> error in portalVZPResponse.GetSendingAttachmentsErrors())
                            {
                                this.davkaCtr1.SetAttachmentErrorMessage(error.Key, error.Value);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Wired to the form's KeyDown in the designer. Escape sets the result to Cancel and closes
        /// the form.
        /// </summary>
        private void DavkaEditorFrm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
        }

        /// <summary>
        /// All five button handlers follow one pattern: show a wait cursor, run the action, report
        /// any exception through ShowError, then restore the default cursor. The cursor reset sits
        /// after the catch, so it runs after both success and a handled failure.
        /// </summary>
        private void btKDavka_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                this.ShowKDavka();
            }
            catch (Exception ex)
            {
                ShowError(this, ex);
            }
            Cursor.Current = Cursors.Default;
        }

        private void btFDAVKA_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                this.ShowFDavka();
            }
            catch (Exception ex)
            {
                ShowError(this, ex);
            }
            Cursor.Current = Cursors.Default;
        }

        private void btSpracovanie_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                this.ShowProtocol();
            }
            catch (Exception ex)
            {
                ShowError(this, ex);
            }
            Cursor.Current = Cursors.Default;
        }

        private void btPrevzatie_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                this.ShowResponse();
            }
            catch (Exception ex)
            {
                ShowError(this, ex);
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Exceptions from saving the changed record in ChangeStateToSent also end up in this
        /// catch.
        /// </summary>
        private void btStateToSent_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                this.ChangeStateToSent();
            }
            catch (Exception ex)
            {
                ShowError(this, ex);
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Reads the record from the record component, not from the header control. It opens the
        /// KDAVKA content in DavkaEditorFrm with the record's HIC code, or shows an information box
        /// when the content is empty.
        /// </summary>
        private void ShowKDavka()
        {
            IBookOfSubmissionsRecord currentEdittedRecord = this.bookOfSubmissionsRecordCmp1.InternalObject;

            if (!string.IsNullOrEmpty(currentEdittedRecord.KDavkaContent))
            {
                using (DavkaEditorFrm frm = new DavkaEditorFrm())
                {
                    frm.SetDavka(currentEdittedRecord.HICCode, null, currentEdittedRecord.KDavkaContent);
                    frm.ShowDialog(this);
                }
            }
            else
            {
                MessageBox.Show(this, Properties.Resources.NO_KDAVKA_FOR_THIS_SUBMISSION, Properties.Resources.INFORMATION, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Works like ShowKDavka, but uses the FDAVKA content and its own empty-content message.
        /// </summary>
        private void ShowFDavka()
        {
            IBookOfSubmissionsRecord currentEdittedRecord = this.bookOfSubmissionsRecordCmp1.InternalObject;

            if (!string.IsNullOrEmpty(currentEdittedRecord.FDavkaContent))
            {
                using (DavkaEditorFrm frm = new DavkaEditorFrm())
                {
                    frm.SetDavka(currentEdittedRecord.HICCode, null, currentEdittedRecord.FDavkaContent);
                    frm.ShowDialog(this);
                }
            }
            else
            {
                MessageBox.Show(this, Properties.Resources.NO_FDAVKA_FOR_THIS_SUBMISSION, Properties.Resources.INFORMATION, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Needs both a non-empty server response and a known portal type, because
        /// ResponseViewerFrm is given PortalType.Value along with the response bytes. With no
        /// portal type, the UserException naming the HIC code reaches ShowError through
        /// btPrevzatie_Click.
        /// </summary>
        private void ShowResponse()
        {
            IBookOfSubmissionsRecord currentEdittedRecord = this.bookOfSubmissionsRecordCmp1.InternalObject;

            if (currentEdittedRecord.ServerResponse == null || currentEdittedRecord.ServerResponse.Length == 0)
            {
                MessageBox.Show(this, Properties.Resources.NO_SERVER_RESPONSE_FOR_THIS_SUBMISSION, Properties.Resources.INFORMATION, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            if (PortalType == null)
            {
                throw new UserException(string.Format(Resources.E_SENDING_BATCHES_TO_HIC_0_IS_NOT_SUPPORTED_YET, currentEdittedRecord.HICCode));
            }

            using (ResponseViewerFrm frm = new ResponseViewerFrm())
            {
                frm.SetResponse(PortalType.Value, currentEdittedRecord.ServerResponse);
                frm.ShowDialog(this);
            }
        }

        /// <summary>
        /// An empty protocol shows an information box instead of opening the viewer.
        /// </summary>
        private void ShowProtocol()
        {
            string protocol = this.bookOfSubmissionsRecordCmp1.InternalObject.Protocol;

            if (string.IsNullOrEmpty(protocol))
            {
                MessageBox.Show(this, Properties.Resources.PROTOCOL_IS_EMPTY, Properties.Resources.INFORMATION, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            using (ProtocolViewerFrm frm = new ProtocolViewerFrm())
            {
                frm.Protocol = protocol;
                frm.ShowDialog(this);                
            }
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                Print();
            }
            catch (Exception ex)
            {
                ShowError(this, ex);
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Renders the single record to HTML through BookOfSubmissionsHelper and prints it with a
        /// preview. The printing goes through the WebBrowserCtrl, which the designer sizes at only
        /// 2 by 4 pixels in the bottom panel.
        /// </summary>
        private void Print()
        {
            string text = BookOfSubmissionsHelper.GetHtmlForPrint(new IBookOfSubmissionsRecord[] { this.bookOfSubmissionsRecordCmp1.InternalObject });
            this.webBrowserCtrl.DocumentText = text;
            this.webBrowserCtrl.PrintWithPreviewUI();
        }

        /// <summary>
        /// Joins the HTML-encoded MessageIDs of the header control's messages with ", ", so IDs 5
        /// and 7 give "5, 7". A null or empty message list gives an empty string.
        /// </summary>
        private string GetSpravyHTML()
        {
            StringBuilder sb = new StringBuilder();

            List<ECommunication.Mailboxes.IMailboxMessageRecord> messages = bookOfSubmissionsDetailHeaderCtr1.Messages;
            if (messages != null)
            {
                foreach (ECommunication.Mailboxes.IMailboxMessageRecord mess in messages)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(", ");
                    }
                    sb.Append(HttpUtility.HtmlEncode(mess.MessageID));
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Lets the user mark the record as sent by hand. The change is written to the record, its
        /// protocol and the persistor, and then the buttons and the header are refreshed.
        /// </summary>
        private void ChangeStateToSent()
        {
            IBookOfSubmissionsRecord record = this.bookOfSubmissionsRecordCmp1.InternalObject;
            if (record != null)
            {
                using (SetToSentFrm frm = new SetToSentFrm())
                {
                    // The second request ID field is enabled only when the HIC code's default
                    // portal type is VZP and the record has FDAVKA content. This uses the default
                    // for the HIC code, not the form's PortalType.
                    PortalType? portalType = ApplicationSettings.GetDefaultPortalTypeForHic(record.HICCode);
                    frm.RequestId2Enabled = portalType != null && portalType.Value == ECommunication.PortalType.VZP && !string.IsNullOrEmpty(record.FDavkaContent);
                    if (DialogResult.OK == frm.ShowDialog(this))
                    {
                        // Runs only on OK. It stores the entered sent date and submission ID
                        // together with the ManuallyMarkedAsSent state.
                        record.SetServerResponse(frm.SentDate, frm.SubmissionId, null, SubmissionStateEnum.ManuallyMarkedAsSent);
                        // An existing protocol is loaded first so that the new entry is appended
                        // to it; an empty protocol starts a new one.
                        SubmissionProtocol prot = new SubmissionProtocol();
                        if (!string.IsNullOrEmpty(record.Protocol))
                        {
                            prot.FromXml(record.Protocol);
                        }
                        // The entry takes record.State as it stands after SetServerResponse.
                        prot.AddRecord(SubmissionAction.SetStateToSentByUser, record.State, Properties.Resources.SET_SUBMISSION_STATE_TO_SENT_BY_USER);
                        record.Protocol = prot.ToXml();
                        // The record is saved before the buttons and the header are refreshed.
                        ApplicationSettings.Instance.BookOfSubmissionsPersistor.Save(record, null);

                        // The buttons are re-evaluated against the changed record. Here the
                        // response button is enabled for any non-null ServerResponse.
                        this.btStateToSent.Enabled = record.State != SubmissionStateEnum.NotCreated && record.State != SubmissionStateEnum.Deleted && record.State != SubmissionStateEnum.ManuallyMarkedAsSent && PortalType != null;
                        this.btSpracovanie.Enabled = !string.IsNullOrEmpty(record.Protocol);
                        this.btPrevzatie.Enabled = record.ServerResponse != null;
                        // Passes the updated record to the header control.
                        this.bookOfSubmissionsDetailHeaderCtr1.BookOfSubmissionsRecord = record;
                    }
                }
            }
        }
    }
}
