// ReSharper disable once CheckNamespace

namespace valvivex.etransaction.support
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;

    /// <summary>
    /// The document viewer.
    /// </summary>
    public class DocumentViewer : VALVIVEX.Tools.UI.Common.BaseFormTemplate<valvivex.etransaction.support.DocumentViewerBase.DocumentViewerBaseGuiParams>
    {
        /// <summary>
        /// The components.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// The web browser 1.
        /// </summary>
        private Control webBrowser1;

        /// <summary>
        /// Closes the form: its DialogResult is Cancel and it is set as the form's CancelButton, so
        /// a click or the Esc key ends the dialog with Cancel.
        /// </summary>
        private Button btEsc;

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentViewer"/> class.
        /// </summary>
        public DocumentViewer()
        {
            // Must run first, because it creates webBrowser1; the constructor that takes a file
            // chains here before navigating.
            this.InitializeComponent();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentViewer"/> class.
        /// </summary>
        /// <param name="file">
        /// The file.
        /// </param>
        public DocumentViewer(string file)
            : this()
        {
            // Navigates only after the controls exist, so the file is shown as soon as the form
            // opens.
            this.ShowDokument(file);
        }

        #endregion Constructors and Destructors

        #region Public Methods and Operators

        /// <summary>
        /// The show dokument.
        /// </summary>
        /// <param name="file">
        /// The file.
        /// </param>
        public void ShowDokument(string file)
        {
            // Gives the browser control focus so keyboard input goes to the displayed document
            // rather than to the button.
            this.webBrowser1.Select();
            this.ActiveControl = this.webBrowser1;

            try
            {
                // webBrowser1 is typed only as Control because its type is created at run time
                // from a loaded assembly. Navigate is therefore called late-bound by name, with
                // the file path as its single argument.
                this.webBrowser1.GetType().InvokeMember("Navigate", BindingFlags.InvokeMethod, null, this.webBrowser1, new object[] { file });
            }
            catch (Exception ex)
            {
                // A missing method or a navigation failure is only traced. The form stays open,
                // showing whatever the control holds.
                System.Diagnostics.Trace.WriteLine(ex.ToString());
            }
        }

        #endregion Public Methods and Operators

        #region Methods

        /// <summary>
        /// The dispose.
        /// </summary>
        /// <param name="disposing">
        /// The disposing.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Only an explicit dispose releases the designer container; base.Dispose then releases
            // the form and its child controls.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The initialize component.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DocumentViewer));
            this.webBrowser1 = Activator.CreateInstance(System.Reflection.Assembly.LoadWithPartialName("WebView, PublicKeyToken=78e00a37dbb6a03f").GetType("Dialog.Webview.WebviewControl")) as Control;
            this.btEsc = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // webBrowser1
            // 
            this.webBrowser1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.webBrowser1.Location = new System.Drawing.Point(0, 0);
            this.webBrowser1.MinimumSize = new Size(200, 100);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new System.Drawing.Size(882, 530);
            this.webBrowser1.TabIndex = 0;
            // 
            // btEsc
            // 
            this.btEsc.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btEsc.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btEsc.Font = new System.Drawing.Font("Verdana", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.btEsc.ForeColor = System.Drawing.Color.RoyalBlue;
            this.btEsc.Location = new System.Drawing.Point(758, 535);
            this.btEsc.Name = "btEsc";
            this.btEsc.Size = new System.Drawing.Size(100, 27);
            this.btEsc.TabIndex = 1;
            this.btEsc.Text = "Zpět";
            this.btEsc.UseVisualStyleBackColor = true;
            // 
            // DocumentViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightSteelBlue;
            this.CancelButton = this.btEsc;
            this.ClientSize = new System.Drawing.Size(882, 566);
            this.Controls.Add(this.btEsc);
            this.Controls.Add(this.webBrowser1);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "DocumentViewer";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Dokument z externího systému";
            this.WindowState = System.Windows.Forms.FormWindowState.Normal;
            this.ResumeLayout(false);
        }

        #endregion Methods
    }
}
