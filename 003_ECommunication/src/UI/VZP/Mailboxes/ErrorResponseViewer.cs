/*
 * Shows a response that failed to decode: the error message goes into a read-only multiline text
 * box, and a button opens the raw, undecoded text in a modal RawTextForm. The host sets
 * ErrorMessage and RawContent. The RawContent setter also decides whether the button can be
 * pressed, so the button only becomes usable once the raw text has been handed over.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using VALVIVEX.Tools.UI.Common;

namespace ECommunication.UI.VZP.Mailboxes
{
    internal class ErrorResponseViewer : UserControl
    {
        /// <summary>
        /// Backing store for RawContent. The raw text is kept here rather than in a control because
        /// it is only shown on demand, when the button is clicked.
        /// </summary>
        private string _rawContent;

        #region Designer stuff

        #region Construction
        public ErrorResponseViewer()
        {
            InitializeComponent();
        }
        #endregion

        #region Properties
        
        /// <summary>
        /// Obtains or sets value of error message, which appears in the text box <see cref="txtErrorMessage"/>.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ErrorMessage
        {
            get { return txtErrorMessage.Text; }
            // Passes straight through to the text box, so reading ErrorMessage returns whatever
            // the box currently holds.
            set { txtErrorMessage.Text = value; }
        }

        /// <summary>
        /// Obtains original, unparsed content of invalid message.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string RawContent
        {
            get { return _rawContent; }
            set 
            { 
                _rawContent = value;
                // Null and empty text both disable the button. Until RawContent is first assigned,
                // the button keeps the enabled state it got from the designer.
                btnShowRawContent.Enabled = !string.IsNullOrEmpty(value);
            }
        }
        #endregion

        #region Event handlers

        /// <summary>
        /// Handles the Click event of the <see cref="btnShowRawContent"/> control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void btnShowRawContent_Click(object sender, EventArgs e)
        {
            // The wait cursor is set before the modal form is built. It is reset to the default
            // both after the form closes and after an error has been shown.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // The using block disposes the form once ShowDialog returns, because a form shown
                // modally is not disposed when it closes.
                using (RawTextForm frm = new RawTextForm())
                {
                    frm.DisplayText = RawContent;
                    frm.ShowDialog(this);
                }
            }
            catch (Exception exc)
            {
                // An exception from creating or showing the form is reported through the shared
                // error dialog, with this control as its owner, instead of leaving the click
                // handler.
                BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, exc);
            }
            Cursor.Current = Cursors.Default;
        }
        #endregion

        #region From Windows Forms Designer

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            // components is released only when disposing is true and it is non-null. base.Dispose
            // then disposes the child controls added in InitializeComponent.
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
        #region Component Designer generated code
        
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
        	this.lblStav = new System.Windows.Forms.Label();
        	this.txtErrorMessage = new System.Windows.Forms.TextBox();
        	this.btnShowRawContent = new System.Windows.Forms.Button();
        	this.SuspendLayout();
        	// 
        	// lblStav
        	// 
        	this.lblStav.AutoSize = true;
        	this.lblStav.Location = new System.Drawing.Point(3, 11);
        	this.lblStav.Name = "lblStav";
        	this.lblStav.Size = new System.Drawing.Size(200, 13);
        	this.lblStav.TabIndex = 0;
        	this.lblStav.Text = "Při dekódování odpovědi došlo k chybě:";
        	// 
        	// txtErrorMessage
        	// 
        	this.txtErrorMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
        	this.txtErrorMessage.BackColor = System.Drawing.SystemColors.Window;
        	this.txtErrorMessage.Location = new System.Drawing.Point(6, 39);
        	this.txtErrorMessage.Multiline = true;
        	this.txtErrorMessage.Name = "txtErrorMessage";
        	this.txtErrorMessage.ReadOnly = true;
        	this.txtErrorMessage.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
        	this.txtErrorMessage.Size = new System.Drawing.Size(232, 45);
        	this.txtErrorMessage.TabIndex = 1;
        	// 
        	// btnShowRawContent
        	// 
        	this.btnShowRawContent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        	this.btnShowRawContent.Location = new System.Drawing.Point(6, 90);
        	this.btnShowRawContent.Name = "btnShowRawContent";
        	this.btnShowRawContent.Size = new System.Drawing.Size(115, 23);
        	this.btnShowRawContent.TabIndex = 2;
        	this.btnShowRawContent.Text = "Zobrazit obsah";
        	this.btnShowRawContent.UseVisualStyleBackColor = true;
        	this.btnShowRawContent.Click += new System.EventHandler(this.btnShowRawContent_Click);
        	// 
        	// ErrorResponseViewer
        	// 
        	this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        	this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        	this.AutoScroll = true;
        	this.Controls.Add(this.btnShowRawContent);
        	this.Controls.Add(this.txtErrorMessage);
        	this.Controls.Add(this.lblStav);
        	this.MinimumSize = new System.Drawing.Size(245, 116);
        	this.Name = "ErrorResponseViewer";
        	this.Size = new System.Drawing.Size(245, 116);
        	this.ResumeLayout(false);
        	this.PerformLayout();
        }
        #endregion

        private System.Windows.Forms.Label lblStav;
        private System.Windows.Forms.TextBox txtErrorMessage;
        private System.Windows.Forms.Button btnShowRawContent;
        private System.ComponentModel.IContainer components;
        #endregion
        #endregion
    }
}
