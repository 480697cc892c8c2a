/*
 * Hosts a PDF viewer in a resizable form and opens the given file once the form is first shown.
 * The caption and footer passed to the constructor drive what the base form's header and footer
 * display. Closing works through Enter or Escape via a zero-size close button. The viewer panel's
 * layout state is stored and restored alongside the base form's own preferences.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using EDokument.Tools.UI.Common;
using EDokument.UI;
using EDokument.Tools;
using EDokument.Properties;
using System.Drawing;
using System.IO;

namespace EDokument
{
    /// <summary>
    /// Formular pro zobrazeni pdf dokumentu.
    /// </summary>
    public class PDFViewFrn: GraphicBaseFrm
    {
        #region Members
        private IContainer components;
        private RoundCornerPanel rCPMain;
        private PanelPDFViewControl panelPDFViewControl;
        /// <summary>
        /// Sized 0x0 so it is never seen, yet serves as both AcceptButton and CancelButton, which
        /// lets Enter or Escape close the form.
        /// </summary>
        private Button btnZavri;

        #endregion

        #region Properties
        public override String Caption {
            get { return caption; }
        }

        /// <summary>
        /// An empty or null caption selects the nahled image; any non-empty caption switches to the
        /// headerColor image.
        /// </summary>
        public override Bitmap HeaderBitmap {
            get { return String.IsNullOrEmpty(caption) ? Resources.nahled : Resources.headerColor; }
        }
  

        /// <summary>
        /// Falls back to the shared resource footer text when the caller passed null or an empty
        /// string.
        /// </summary>
        public override String Footer {
            get { return String.IsNullOrEmpty(footer) ? Resources.FOOTER_TEXT : footer; }
        }

        #endregion

        private String pdfFile = "";
        private String caption = "";
        private String footer = "";

        #region Constructor
        /// <summary>
        /// The path, caption and footer are only stored here; the file is not touched until the
        /// Shown event, so a missing file is not detected during construction.
        /// </summary>
        public PDFViewFrn(string pdfFile_, string caption_, string footer_): base(UIHelper.FormScalingFactor)
        {
            InitializeComponent();

			panelPDFViewControl.pdfViewControl.ViewControl = PDFView.PDFViewControl.ControlView.PDFView;

            pdfFile = pdfFile_;
            caption = caption_;
            footer = footer_;

        }

        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion Constructor

        #region Event Handlers

        #region Button Handlers

        /// <summary>
        /// The exception is thrown from inside the Shown event handler and is not caught in this
        /// form.
        /// </summary>
        private void PDFViewFrn_Shown(object sender, EventArgs e)
        {
            if(!String.IsNullOrEmpty(pdfFile) && File.Exists(pdfFile)) {
                panelPDFViewControl.pdfViewControl.ShowView(pdfFile);
            } else {
                throw new ApplicationException(String.Format("Soubor '{0}' neexistuje.", pdfFile));
            }
        }

        private void btnZavri_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #endregion Button Handlers

        #endregion Event Handlers

        #region UserPreferences

        /// <summary>
        /// Base preferences are collected first, the panel adds its own values to the same wrapper,
        /// and only then is it written. Any exception is traced and swallowed, so the caller may
        /// get null or an unsaved wrapper.
        /// </summary>
        protected override FormPreferencesWrapper SaveUserPreferences()
        {
            TraceHelper.WriteLine(this, "+", "SaveUserPreferences");
            FormPreferencesWrapper form = null;
            try {
                form = base.SaveUserPreferences();
                if(form != null) {
                    panelPDFViewControl.SaveUserPreferences(form);
                    form.Save();
                }
            } catch(Exception e) {
                TraceHelper.WriteLine(this, "x", "SaveUserPreferences", e);
            }
            TraceHelper.WriteLine(this, "-", "SaveUserPreferences");
            return form;
        }

        /// <summary>
        /// Mirrors SaveUserPreferences: the panel is restored only when the base returns a wrapper,
        /// and failures are traced rather than thrown.
        /// </summary>
        protected override FormPreferencesWrapper RestoreUserPreferences()
        {
            TraceHelper.WriteLine(this, "+", "RestoreUserPreferences");
            FormPreferencesWrapper form = null;
            try {
                form = base.RestoreUserPreferences();
                if(form != null) {
                    panelPDFViewControl.RestoreUserPreferences(form);
                }
            } catch(Exception e) {
                TraceHelper.WriteLine(this, "x", "RestoreUserPreferences", e);
            }
            TraceHelper.WriteLine(this, "-", "RestoreUserPreferences");
            return form;
        }
        #endregion UserPreferences

        #region Designer
        private void InitializeComponent()
        {
            this.rCPMain = new EDokument.Tools.UI.Common.RoundCornerPanel();
            this.btnZavri = new System.Windows.Forms.Button();

			this.panelPDFViewControl = new PanelPDFViewControl();

            this.rCPMain.SuspendLayout();

            this.SuspendLayout();

            this.pnlContainer.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.pnlContainer.Enabled = false;
            this.pnlContainer.Location = new System.Drawing.Point(934, 649);
            this.pnlContainer.Size = new System.Drawing.Size(45, 10);
            this.pnlContainer.Visible = false;
			
            // 
            // rCPMain
            // 
            this.rCPMain.BackColor = System.Drawing.Color.FromArgb(237, 244, 255);
            this.rCPMain.BorderColor = System.Drawing.Color.FromArgb(141, 197, 230);
            this.rCPMain.Controls.Add(this.btnZavri);
            this.rCPMain.Controls.Add(this.panelPDFViewControl);
            this.rCPMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rCPMain.Location = new System.Drawing.Point(0, 0);
            this.rCPMain.Name = "rCPMain";
            this.rCPMain.Padding = new System.Windows.Forms.Padding(8);
            this.rCPMain.Size = new System.Drawing.Size(990, 670);
            this.rCPMain.TabIndex = 102;
            // 
            // btnZavri
            // 
            this.btnZavri.Anchor = ((AnchorStyles)((AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnZavri.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnZavri.Location = new System.Drawing.Point(941, 8);
            this.btnZavri.Name = "btnZavri";
            this.btnZavri.Size = new System.Drawing.Size(0, 0);
            this.btnZavri.TabIndex = 103;
            this.btnZavri.TabStop = false;
            this.btnZavri.Text = "Zavri - ale neni videt";
            this.btnZavri.UseVisualStyleBackColor = true;
            this.btnZavri.Click += new System.EventHandler(this.btnZavri_Click);
			// 
            // panelPDFViewControl
            // 
            this.panelPDFViewControl.Dock = DockStyle.Fill;
            this.panelPDFViewControl.Location = new System.Drawing.Point(8, 8);
            this.panelPDFViewControl.Name = "panelPDFViewControl";
            this.panelPDFViewControl.Size = new System.Drawing.Size(974, 654);
            this.panelPDFViewControl.TabIndex = 0;

            // 
            // PDFViewFrn
            // 
            this.AcceptButton = this.btnZavri;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.btnZavri;
            this.ClientSize = new System.Drawing.Size(990, 670);
            this.Controls.Add(this.rCPMain);
            this.MinimumSize = new System.Drawing.Size(600, 400);
            this.Name = "PDFViewFrn";
            this.Text = "PDFView";
            this.Shown += new System.EventHandler(this.PDFViewFrn_Shown);
            this.Controls.SetChildIndex(this.pnlContainer, 0);
            this.Controls.SetChildIndex(this.rCPMain, 0);
            this.rCPMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion Designer
    }
}
