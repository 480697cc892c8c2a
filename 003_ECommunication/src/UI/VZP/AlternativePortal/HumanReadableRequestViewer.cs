/*
 * Displays a portal request in readable form: purpose and proclamation labels, the attached batch
 * files in a SendingDavkaCtr, and a button that opens the raw request text in a dialog. Assigning
 * Request rebuilds the display through UpdateControls, which collects the FDAVKA attachment and
 * the decoded text of a KDAVKA or NDAVKA attachment and passes them to the batch control.
 * ShowRawDataButtonText sets both the button caption and the dialog title. The two checkbox
 * properties are forwarded directly to the batch control.
 */
namespace ECommunication.UI.VZP.AlternativePortal
{
    using ECommunication.VZP.AlternativePortal;
    using ECommunication.PortalZP;
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using VALVIVEX.Tools.UI.Common;
    using ECommunication.HIFileObjects;
    using System.Text;

    internal class HumanReadableRequestViewer : UserControl
    {
        private Request request;
        private ShowRawDataButtonTextEnum _showRawDataButtonText;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox gbPurpose;
        private System.Windows.Forms.Panel pnlPrilozeneSubory;
        private AutoSizeLabel lblPurpose;
        private AutoSizeLabel lblProclamation;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnShowRawData;
        private SendingDavkaCtr davkaCtr;
        private System.Windows.Forms.Label labPrilozeneSubory;

        public enum ShowRawDataButtonTextEnum
        {
            DataBeingSigned = 0,
            RawData = 1
        }

        public HumanReadableRequestViewer()
        {
            InitializeComponent();
            // Set in the constructor so the button caption comes from resources and not from the
            // designer text.
            this.ShowRawDataButtonText = ShowRawDataButtonTextEnum.DataBeingSigned;
        }

        [RefreshProperties(RefreshProperties.Repaint)]
        [DefaultValue(ShowRawDataButtonTextEnum.DataBeingSigned)]
        public ShowRawDataButtonTextEnum ShowRawDataButtonText
        {
            get
            {
                return _showRawDataButtonText;
            }
            set
            {
                _showRawDataButtonText = value;
                // Any value other than DataBeingSigned gets the raw-data caption.
                switch (value)
                {
                    case ShowRawDataButtonTextEnum.DataBeingSigned:
                        this.btnShowRawData.Text = Properties.Resources.DATA_BEING_SIGNED_;
                        break;
                    default:
                        this.btnShowRawData.Text = Properties.Resources.RAW_DATA_TO_SEND_;
                        break;
                }
            }
        }

        #region Design

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Request Request
        {
            get { return this.request; }
            set
            {
                // Compares references, so assigning the same instance again does not refresh the
                // controls.
                if (this.Request != value)
                {
                    this.request = value;
                    this.UpdateControls();
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool SendFDavkaChecked
        {
            get { return this.davkaCtr.SendFDavkaChecked; }
            set { this.davkaCtr.SetSendFDavkaChecked(value); }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool SendKDavkaChecked
        {
            get { return this.davkaCtr.SendKDavkaChecked; }
            set { this.davkaCtr.SetSendKDavkaChecked(value); }
        }

        private void UpdateControls()
        {
            // A null request clears only the two labels; the batch control keeps whatever
            // attachments it showed before.
            if (this.Request == null)
            {
                lblPurpose.Text = string.Empty;
                lblProclamation.Text = string.Empty;
                return;
            }
            lblPurpose.Text = Properties.Resources.PURPOSE_ + " " + this.Request.PurposeDescription;
            lblProclamation.Text = Properties.Resources.PROCLAMATION_ + " " + this.Request.Proclamation;

            string kDavkaContent = null;
            FDavka fDavka = null;
            // If several attachments share a type, the last one in the list wins.
            foreach (RequestAttachment attachment in this.Request.Attachments)
            {
                switch (attachment.FileSource.Type)
                {
                    case FileType.FDAVKA:
                        fDavka = (FDavka)attachment.FileSource;
                        break;
                    case FileType.KDAVKA:
                    case FileType.NDAVKA:
                        // Decoded with code page 852, and null content becomes an empty string
                        // rather than an error.
                        kDavkaContent = Encoding.GetEncoding(852).GetString(attachment.FileSource.Content ?? new byte[0]);
                        break;
                }
            }
            SetAttachedFiles(kDavkaContent, fDavka);
        }

        private void SetAttachedFiles(string kDavkaContent, FDavka fDavka)
        {
            this.davkaCtr.SetAttachments(kDavkaContent, fDavka, null);
            // The KDAVKA name takes the FDAVKA's insurer code as its extension. For example, code
            // 205 gives "KDAVKA.205", and with no FDAVKA attached the name is "KDAVKA.111".
            if (!string.IsNullOrEmpty(kDavkaContent))
                davkaCtr.KDavkaText = "KDAVKA" + ((fDavka != null) ? "." + fDavka.HealthInsuranceCode : ".111");
            if (fDavka != null)
                this.davkaCtr.FDavkaText = SendingDavkaCtr.CreateFDavkaText(fDavka.FullFileName);
        }

        #endregion Design

        #region GUI events

        private void btnShowRawData_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                using (RawTextForm frm = new RawTextForm())
                {
                    // Uses the same mode as the button caption, so the dialog title matches the
                    // caption the user clicked.
                    switch (this.ShowRawDataButtonText)
                    {
                        case ShowRawDataButtonTextEnum.DataBeingSigned:
                            frm.Text = Properties.Resources.DATA_TO_SIGN;
                            break;
                        default:
                            frm.Text = Properties.Resources.DATA_TO_SEND;
                            break;
                    }
                    // A null request shows an empty dialog instead of throwing.
                    frm.DisplayText = this.Request == null ? string.Empty : this.Request.DataString;
                    frm.ShowDialog(this);
                }
            }
            catch (Exception ex)
            {
                // Every exception is caught here, so the wait cursor below is always reset.
                BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, ex);
            }
            Cursor.Current = Cursors.Default;
        }

        #endregion GUI events

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Docked controls are laid out from the last added to the first, so gbPurpose and panel2
        /// take the top and pnlPrilozeneSubory fills the rest. gbPurpose starts with Visible set to
        /// false.
        /// </summary>
        private void InitializeComponent()
        {
            this.labPrilozeneSubory = new System.Windows.Forms.Label();
            this.gbPurpose = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnShowRawData = new System.Windows.Forms.Button();
            this.pnlPrilozeneSubory = new System.Windows.Forms.Panel();
            this.davkaCtr = new SendingDavkaCtr();
            this.lblProclamation = new AutoSizeLabel();
            this.lblPurpose = new AutoSizeLabel();
            this.gbPurpose.SuspendLayout();
            this.panel2.SuspendLayout();
            this.pnlPrilozeneSubory.SuspendLayout();
            this.SuspendLayout();
            // 
            // labPrilozeneSubory
            // 
            this.labPrilozeneSubory.AutoSize = true;
            this.labPrilozeneSubory.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labPrilozeneSubory.ForeColor = System.Drawing.Color.FromArgb(0, 64, 160);
            this.labPrilozeneSubory.Location = new System.Drawing.Point(8, 6);
            this.labPrilozeneSubory.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labPrilozeneSubory.Name = "labPrilozeneSubory";
            this.labPrilozeneSubory.Size = new System.Drawing.Size(133, 16);
            this.labPrilozeneSubory.TabIndex = 3;
            this.labPrilozeneSubory.Text = "Přiložené soubory:";
            // 
            // gbPurpose
            // 
            this.gbPurpose.AutoSize = true;
            this.gbPurpose.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gbPurpose.Controls.Add(this.lblProclamation);
            this.gbPurpose.Controls.Add(this.panel1);
            this.gbPurpose.Controls.Add(this.lblPurpose);
            this.gbPurpose.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbPurpose.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gbPurpose.Location = new System.Drawing.Point(0, 0);
            this.gbPurpose.Margin = new System.Windows.Forms.Padding(2);
            this.gbPurpose.Name = "gbPurpose";
            this.gbPurpose.Padding = new System.Windows.Forms.Padding(7);
            this.gbPurpose.Size = new System.Drawing.Size(605, 57);
            this.gbPurpose.TabIndex = 0;
            this.gbPurpose.TabStop = false;
            this.gbPurpose.Text = "Hlavička";
            this.gbPurpose.Visible = false;
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(7, 33);
            this.panel1.Margin = new System.Windows.Forms.Padding(2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(591, 4);
            this.panel1.TabIndex = 5;
            // 
            // panel2
            // 
            this.panel2.AutoSize = true;
            this.panel2.Controls.Add(this.btnShowRawData);
            this.panel2.Controls.Add(this.labPrilozeneSubory);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 57);
            this.panel2.Margin = new System.Windows.Forms.Padding(2);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(605, 26);
            this.panel2.TabIndex = 1;
            // 
            // btnShowRawData
            // 
            this.btnShowRawData.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnShowRawData.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnShowRawData.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnShowRawData.Location = new System.Drawing.Point(466, 0);
            this.btnShowRawData.Margin = new System.Windows.Forms.Padding(2);
            this.btnShowRawData.Name = "btnShowRawData";
            this.btnShowRawData.Size = new System.Drawing.Size(136, 24);
            this.btnShowRawData.TabIndex = 0;
            this.btnShowRawData.Text = "Podepisovaná &data...";
            this.btnShowRawData.UseVisualStyleBackColor = true;
            this.btnShowRawData.Click += new System.EventHandler(this.btnShowRawData_Click);
            // 
            // pnlPrilozeneSubory
            // 
            this.pnlPrilozeneSubory.AutoScroll = true;
            this.pnlPrilozeneSubory.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlPrilozeneSubory.BackColor = System.Drawing.Color.FromArgb(237, 244, 255);
            this.pnlPrilozeneSubory.Controls.Add(this.davkaCtr);
            this.pnlPrilozeneSubory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlPrilozeneSubory.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.pnlPrilozeneSubory.Location = new System.Drawing.Point(0, 83);
            this.pnlPrilozeneSubory.Margin = new System.Windows.Forms.Padding(2);
            this.pnlPrilozeneSubory.Name = "pnlPrilozeneSubory";
            this.pnlPrilozeneSubory.Padding = new System.Windows.Forms.Padding(8, 0, 6, 6);
            this.pnlPrilozeneSubory.Size = new System.Drawing.Size(605, 227);
            this.pnlPrilozeneSubory.TabIndex = 2;
            this.pnlPrilozeneSubory.Text = "Přiložené soubory";
            // 
            // davkaCtr
            // 
            this.davkaCtr.AutoSize = true;
            this.davkaCtr.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.davkaCtr.BackColor = System.Drawing.Color.FromArgb(237, 244, 255);
            this.davkaCtr.Dock = System.Windows.Forms.DockStyle.Top;
            this.davkaCtr.FDavkaText = "FDAVKA.XXX - elektronická faktura";
            this.davkaCtr.KDavkaText = "KDAVKA.XXX";
            this.davkaCtr.Location = new System.Drawing.Point(8, 0);
            this.davkaCtr.Margin = new System.Windows.Forms.Padding(4);
            this.davkaCtr.Name = "davkaCtr";
            this.davkaCtr.Size = new System.Drawing.Size(591, 157);
            this.davkaCtr.TabIndex = 1;
            this.davkaCtr.TabStop = false;
            this.davkaCtr.Text = "Obsah vyúčtovaní";
            // 
            // lblProclamation
            // 
            this.lblProclamation.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.lblProclamation.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblProclamation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblProclamation.ForeColor = System.Drawing.Color.Black;
            this.lblProclamation.Location = new System.Drawing.Point(7, 37);
            this.lblProclamation.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblProclamation.Name = "lblProclamation";
            this.lblProclamation.Size = new System.Drawing.Size(591, 13);
            this.lblProclamation.TabIndex = 4;
            this.lblProclamation.Text = "Prohlášení:";
            // 
            // lblPurpose
            // 
            this.lblPurpose.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.lblPurpose.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblPurpose.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblPurpose.ForeColor = System.Drawing.Color.Black;
            this.lblPurpose.Location = new System.Drawing.Point(7, 20);
            this.lblPurpose.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblPurpose.Name = "lblPurpose";
            this.lblPurpose.Size = new System.Drawing.Size(591, 13);
            this.lblPurpose.TabIndex = 3;
            this.lblPurpose.Text = "Účel:";
            // 
            // HumanReadableRequestViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(237, 244, 255);
            this.Controls.Add(this.pnlPrilozeneSubory);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.gbPurpose);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "HumanReadableRequestViewer";
            this.Size = new System.Drawing.Size(605, 310);
            this.gbPurpose.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.pnlPrilozeneSubory.ResumeLayout(false);
            this.pnlPrilozeneSubory.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
