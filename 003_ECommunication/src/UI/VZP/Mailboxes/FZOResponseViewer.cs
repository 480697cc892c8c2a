/*
 * Displays one FakturaZaObdobiB2BOdpovedTyp response, with the same layout and logic as
 * FZDResponseViewer but using the types from the FakturaZaObdobiB2B namespace. Setting Response
 * calls RefreshControls, which writes the state text, korelaceZpravy and textOdpovedi into
 * read-only boxes and shows a link for dokument when one is present. The view changes only when
 * Response is reassigned, not when the object it points to is edited. The link handler opens the
 * current response's document through ShellHelper.OpenDocumentWithAssociatedProgram and reports
 * any exception in the shared error dialog.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using VALVIVEX.Tools.Helpers;
using VALVIVEX.Tools.UI.Common;

using ECommunication.VZP.XSD.FakturaZaObdobiB2B;

namespace ECommunication.UI.VZP.Mailboxes
{
    internal class FZOResponseViewer : UserControl
    {
        /// <summary>
        /// Holds the displayed response; null leaves every field blank and the link hidden.
        /// </summary>
        FakturaZaObdobiB2BOdpovedTyp _response;

        #region Designer stuff
        #region Construction
        public FZOResponseViewer()
        {
            InitializeComponent();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the current Response.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public FakturaZaObdobiB2BOdpovedTyp Response
        {
            set 
            { 
                _response = value;
                // Every assignment, including null or the same object again, rebuilds the
                // displayed values.
                RefreshControls();
            }
            get { return _response; }
        }
        #endregion
        #region Helper functions
        /// <summary>
        /// Displays the content of the response in the controls of this response viewer.
        /// </summary>
        private void RefreshControls()
        {
            // A null response clears the text boxes and hides the link, so the control can be
            // reset by assigning null.
            if (Response == null)
            {
                txtStav.Text = string.Empty;
                txtKorelace.Text = string.Empty;
                txtResponseText.Text = string.Empty;
                lblDocumentHyperlink.Visible = false;
            }
            else
            {
                // The state is translated case by case into a resource string; each case ends in
                // break, so exactly one text is written.
                switch (Response.stavVyrizeniPozadavku)
                {
                    case StavVyrizeniPozadavkuTyp.Item0:
                        txtStav.Text = Properties.Resources.DATA_NOT_FOUND;
                    break;
                    case StavVyrizeniPozadavkuTyp.Item1:
                        txtStav.Text = Properties.Resources.FOUND_ONE_RECORD_OR_GENERAL_RETURN_VALUE_OK;
                    break;
                    case StavVyrizeniPozadavkuTyp.Item2:
                        txtStav.Text = Properties.Resources.REQUEST_SUCCESSFULY_RECEIVED_PROCESSING_WILL_CONTINUE_EXPECT_FURTHER_RESPONSE;
                    break;
                    case StavVyrizeniPozadavkuTyp.Item9:
                        txtStav.Text = Properties.Resources.MORE_RECORDS_FOUND;
                    break;
                    case StavVyrizeniPozadavkuTyp.ItemM1:
                        txtStav.Text = Properties.Resources.TECHNICAL_ERROR;
                    break;
                    case StavVyrizeniPozadavkuTyp.ItemM2:
                        txtStav.Text = Properties.Resources.DATA_ENTRY_ERROR;
                    break;
                    case StavVyrizeniPozadavkuTyp.ItemM3:
                        txtStav.Text = Properties.Resources.ROLE_HAS_NO_PERMISSION_TO_SEND_DATA;
                    break;
                    case StavVyrizeniPozadavkuTyp.ItemM4:
                        txtStav.Text = Properties.Resources.DUPLICATE_REQUEST_IDENTIFIED;
                    break;
                    case StavVyrizeniPozadavkuTyp.ItemM8:
                        txtStav.Text = Properties.Resources.NON_DOWNLOADED_MESSAGES_LIMIT_EXCEEDED;
                    break;
                    case StavVyrizeniPozadavkuTyp.ItemM9:
                        txtStav.Text = Properties.Resources.SERVICE_RECEIVED_REQUEST_THAT_WILL_BE_PROCESSED_LATER;
                    break;
                    case StavVyrizeniPozadavkuTyp.ItemM10:
                        txtStav.Text = Properties.Resources.MESSAGE_IS_INTENDED_FOR_ANOTHER_ENVIRONMENT;
                    break;
                    default:
                        // States without a dedicated case fall back to the enum member's integer
                        // value, so the box is never left empty for a non-null response.
                        txtStav.Text = ((int)Response.stavVyrizeniPozadavku).ToString();
                    break;
                }
                
                // Null strings from the response show as empty boxes, since TextBox treats a null
                // Text as empty.
                txtKorelace.Text = Response.korelaceZpravy;
                txtResponseText.Text = Response.textOdpovedi;

                // Hiding the link when dokument is null keeps the click handler from reaching a
                // null document, because a hidden link cannot be clicked.
                if (Response.dokument == null)
                {
                    lblDocumentHyperlink.Visible = false;
                }
                else
                {
                    // The link caption becomes the document's nazev, replacing the designer
                    // placeholder.
                    lblDocumentHyperlink.Text = Response.dokument.nazev;
                    lblDocumentHyperlink.Visible = true;
                }
            }
        }
        #endregion

        #region Event handlers
        /// <summary>
        /// Handles the LinkClicked event of the lblDocumentHyperlink control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">LinkLabelLinkClickedEventArgs instance containing the event data.</param>
        private void lblDocumentHyperlink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The wait cursor is shown while the document is opened and restored afterwards,
            // whether the call succeeded or its error was displayed.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // The document is taken from Response when the link is clicked, so it matches the
                // most recent assignment.
                dokumentTyp requestDocument = Response.dokument;
                ShellHelper.OpenDocumentWithAssociatedProgram(requestDocument.nazev, requestDocument.mime, requestDocument.obsah);
            }
            catch (Exception exc)
            {
                // Exceptions while opening the document are shown in the shared error dialog, with
                // this control as owner, rather than propagating out of the event.
                BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, exc);
            }
            Cursor.Current = Cursors.Default;
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            // The container is disposed only if it exists. base.Dispose then disposes the child
            // controls created in InitializeComponent.
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }


        #region !!!! Windows form designer generated code !!!!

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
        	this.lblStav = new System.Windows.Forms.Label();
        	this.txtStav = new System.Windows.Forms.TextBox();
        	this.lblKorelace = new System.Windows.Forms.Label();
        	this.txtKorelace = new System.Windows.Forms.TextBox();
        	this.txtResponseText = new System.Windows.Forms.TextBox();
        	this.lblResponseText = new System.Windows.Forms.Label();
        	this.lblDocument = new System.Windows.Forms.Label();
        	this.lblDocumentHyperlink = new System.Windows.Forms.LinkLabel();
        	this.SuspendLayout();
        	// 
        	// lblStav
        	// 
        	this.lblStav.AutoSize = true;
        	this.lblStav.Location = new System.Drawing.Point(3, 11);
        	this.lblStav.Name = "lblStav";
        	this.lblStav.Size = new System.Drawing.Size(131, 13);
        	this.lblStav.TabIndex = 0;
        	this.lblStav.Text = "Stav vyřízení požadavku:";
        	// 
        	// txtStav
        	// 
        	this.txtStav.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
        	this.txtStav.BackColor = System.Drawing.SystemColors.Window;
        	this.txtStav.Location = new System.Drawing.Point(140, 8);
        	this.txtStav.Name = "txtStav";
        	this.txtStav.ReadOnly = true;
        	this.txtStav.Size = new System.Drawing.Size(94, 20);
        	this.txtStav.TabIndex = 1;
        	// 
        	// lblKorelace
        	// 
        	this.lblKorelace.AutoSize = true;
        	this.lblKorelace.Location = new System.Drawing.Point(3, 37);
        	this.lblKorelace.Name = "lblKorelace";
        	this.lblKorelace.Size = new System.Drawing.Size(86, 13);
        	this.lblKorelace.TabIndex = 2;
        	this.lblKorelace.Text = "Korelace zprávy:";
        	// 
        	// txtKorelace
        	// 
        	this.txtKorelace.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
        	this.txtKorelace.BackColor = System.Drawing.SystemColors.Window;
        	this.txtKorelace.Location = new System.Drawing.Point(140, 34);
        	this.txtKorelace.Name = "txtKorelace";
        	this.txtKorelace.ReadOnly = true;
        	this.txtKorelace.Size = new System.Drawing.Size(94, 20);
        	this.txtKorelace.TabIndex = 3;
        	// 
        	// txtResponseText
        	// 
        	this.txtResponseText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
        	this.txtResponseText.BackColor = System.Drawing.SystemColors.Window;
        	this.txtResponseText.Location = new System.Drawing.Point(140, 60);
        	this.txtResponseText.Multiline = true;
        	this.txtResponseText.Name = "txtResponseText";
        	this.txtResponseText.ReadOnly = true;
        	this.txtResponseText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
        	this.txtResponseText.Size = new System.Drawing.Size(94, 20);
        	this.txtResponseText.TabIndex = 5;
        	// 
        	// lblResponseText
        	// 
        	this.lblResponseText.AutoSize = true;
        	this.lblResponseText.Location = new System.Drawing.Point(3, 63);
        	this.lblResponseText.Name = "lblResponseText";
        	this.lblResponseText.Size = new System.Drawing.Size(78, 13);
        	this.lblResponseText.TabIndex = 4;
        	this.lblResponseText.Text = "Text odpovědi:";
        	// 
        	// lblDocument
        	// 
        	this.lblDocument.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        	this.lblDocument.AutoSize = true;
        	this.lblDocument.Location = new System.Drawing.Point(3, 89);
        	this.lblDocument.Name = "lblDocument";
        	this.lblDocument.Size = new System.Drawing.Size(45, 13);
        	this.lblDocument.TabIndex = 6;
        	this.lblDocument.Text = "Příloha:";
        	// 
        	// lblDocumentHyperlink
        	// 
        	this.lblDocumentHyperlink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        	this.lblDocumentHyperlink.AutoSize = true;
        	this.lblDocumentHyperlink.Location = new System.Drawing.Point(137, 89);
        	this.lblDocumentHyperlink.Name = "lblDocumentHyperlink";
        	this.lblDocumentHyperlink.Size = new System.Drawing.Size(91, 13);
        	this.lblDocumentHyperlink.TabIndex = 7;
        	this.lblDocumentHyperlink.TabStop = true;
        	this.lblDocumentHyperlink.Text = "PlaceholderName";
        	this.lblDocumentHyperlink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblDocumentHyperlink_LinkClicked);
        	// 
        	// FZOResponseViewer
        	// 
        	this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        	this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        	this.AutoScroll = true;
        	this.Controls.Add(this.lblDocumentHyperlink);
        	this.Controls.Add(this.lblDocument);
        	this.Controls.Add(this.txtResponseText);
        	this.Controls.Add(this.lblResponseText);
        	this.Controls.Add(this.txtKorelace);
        	this.Controls.Add(this.lblKorelace);
        	this.Controls.Add(this.txtStav);
        	this.Controls.Add(this.lblStav);
        	this.MinimumSize = new System.Drawing.Size(250, 126);
        	this.Name = "FZOResponseViewer";
        	this.Size = new System.Drawing.Size(250, 126);
        	this.ResumeLayout(false);
        	this.PerformLayout();
        }

        #endregion

        #region Control members

        private System.ComponentModel.IContainer components;
        private Label lblStav;
        private TextBox txtStav;
        private Label lblKorelace;
        private TextBox txtKorelace;
        private TextBox txtResponseText;
        private Label lblResponseText;
        private Label lblDocument;
        private LinkLabel lblDocumentHyperlink;
        #endregion
        #endregion

        #endregion
    }
}
