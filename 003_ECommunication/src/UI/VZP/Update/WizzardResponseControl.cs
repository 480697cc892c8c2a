/*
 * Final wizard step that shows the server's answer to a submission and lets the user print it or
 * finish. A response or a bare error message is handed to the embedded viewer, after which
 * RefreshControls shows the info note only for a successful response. Printing renders the
 * viewer's HTML into a report template and prints it through the small embedded browser control.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using VALVIVEX.Tools.UI.Common;
using ECommunication.UI.Html;
using ECommunication.VZP;

namespace ECommunication.UI.VZP.Update
{
    internal partial class WizzardResponseControl : WizzardBaseContentControl
    {
        private IPortalVzpSubmissionSoapResponse _response;
        private string _defaultCaptionText;
        private Boolean _buttonsVisible = true;
        private Boolean _finishButtonVisible = true;

        public WizzardResponseControl()
        {
            InitializeComponent();
            // Captured after InitializeComponent so it holds the design-time caption;
            // ShouldSerializeCaptionText and ResetCaptionText compare against and restore this
            // value.
            _defaultCaptionText = CaptionText;
        }

        public string CaptionText
        {
            get { return responseViewer.CaptionText; }
            set { responseViewer.CaptionText = value; }
        }

        private bool ShouldSerializeCaptionText()
        {
            return CaptionText != _defaultCaptionText;
        }

        private void ResetCaptionText()
        {
            this.CaptionText = _defaultCaptionText;
        }

        [DefaultValue(true)]
        [RefreshProperties(RefreshProperties.All)]
        public bool ButtonsVisible
        {
            // Returns the stored flag rather than pnlButtons.Visible, which reads false whenever
            // this control itself is hidden.
            get { return _buttonsVisible; }
            set
            {
                _buttonsVisible = value;
                this.pnlButtons.Visible = value;
                // Forces the docked panels to lay out again, so pnlScroll fills or gives back the
                // space the button panel uses.
                this.PerformLayout(this.pnlButtons, "Visible");
            }
        }

        [DefaultValue(true)]
        [RefreshProperties(RefreshProperties.All)]
        public bool FinishButtonVisible
        {
            get { return _finishButtonVisible; }
            set
            {
                _finishButtonVisible = value;
                this.pnlDokoncitButton.Visible = value;
                this.PerformLayout(this.pnlDokoncitButton, "Visible");
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IPortalVzpSubmissionSoapResponse Response
        {
            get { return _response; }
            set
            {
                _response = value;
                if (value == null) {
                    responseViewer.SetServerSendingResult(null, null);
                }
                else {
                    // The response's own ErrorMessage goes to the viewer alongside it; for null
                    // both arguments are cleared.
                    responseViewer.SetServerSendingResult(value, value.ErrorMessage);
                }

                RefreshControls();
            }
        }
        

        private void btnEnd_Click(object sender, EventArgs e)
        {
            OnNext(EventArgs.Empty);
        }

        private void btPrint_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            try {
                Print();
            }
            catch (Exception ex) {
                BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, ex);
            }
            // Reached after both success and a shown error, since the catch handles every
            // exception.
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Shows only an error and leaves Response untouched, so lblInfo still follows whichever
        /// Response was stored last.
        /// </summary>
        public void SetErrorResult(string errorMessage)
        {
            responseViewer.SetServerSendingResult(null, errorMessage);
            RefreshControls();
        }

        private void RefreshControls()
        {
            lblInfo.Visible = Response != null && Response.Success;
        }

        private void Print()
        {
            string bodyHtml = responseViewer.GetHTMLBody();
            // The template receives the viewer's HTML body as argument 0 and null as argument 1,
            // which string.Format writes as an empty string.
            string html = string.Format(
                Properties.Resources.VZPResponseReport,
                bodyHtml,
                null);

            this.webBrowserCtrl.DocumentText = html;
            this.webBrowserCtrl.PrintWithPreviewUI();
        }
    }
}
