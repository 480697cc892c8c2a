/*
 * Shows a one-line message with a small icon beside it. Clicking the panel, the icon or the text
 * raises BeforeWarningClick and, unless a handler cancels, shows the same text in a message box
 * with the WARNING resource as its caption. Text and TextAlign forward to the label, so the text
 * is stored nowhere else. The icon starts as the warning image and can be switched to the info or
 * error image, or to any image the caller supplies. The nested Images helper loads each built-in
 * icon from resources on first request, keeps it, and disposes whatever it holds when the control
 * is disposed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VALVIVEX.Tools.UI.Common;

namespace ECommunication.UI
{
    public class WarningBarCtr : UserControl
    {
        #region Fields
        private Images _images = new Images();
        #endregion

        #region Constructors
        /// <summary>
        /// Creates a new instance of this class.
        /// </summary>
        public WarningBarCtr()
            : base()
        {
            InitializeComponent();
            SetWarningImage();
        }
        #endregion

        #region Public Properties
        [Category("Behavior"), Browsable(true), DefaultValue("")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get { return labWarning.Text; }
            set { labWarning.Text = value; }
        }

        [Category("Behavior"), Browsable(true), DefaultValue(ContentAlignment.MiddleLeft)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public ContentAlignment TextAlign
        {
            get { return labWarning.TextAlign; }
            set { labWarning.TextAlign = value; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Images.Dispose releases only the icons it loaded itself, not an image passed in here.
        /// </summary>
        public void SetImage(Image image)
        {
            pbWarning.Image = image;
        }
        public void SetInfoImage()
        {
            pbWarning.Image = _images.GetInfoImage();
        }
        public void SetWarningImage()
        {
            pbWarning.Image = _images.GetWarningImage();
        }
        public void SetErrorImage()
        {
            pbWarning.Image = _images.GetErorImage();
        }

        public void ShowWarning()
        {
            MessageBox.Show(this, Text, ECommunication.Properties.Resources.WARNING, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
        #endregion

        #region Client Events
        /// <summary>
        /// Occurs before the Warning label is clicked (before error message dialog displaied.
        /// </summary>
        public event CancelEventHandler BeforeWarningClick;

        /// <summary>
        /// Raises the <see cref="BeforeWarningClick"/> event.
        /// </summary>
        protected virtual void OnBeforeWarningClick(CancelEventArgs e)
        {
            if (BeforeWarningClick != null)
            {
                BeforeWarningClick(this, e);
            }
        }
        #endregion

        #region Private Event handlers
        /// <summary>
        /// This handler is shared by the Click events of the panel, the label and the icon. Any
        /// exception from a BeforeWarningClick handler or the message box is shown through
        /// ShowError instead of escaping the click.
        /// </summary>
        private void labWarning_Click(object sender, EventArgs e)
        {
            try
            {
                CancelEventArgs args = new CancelEventArgs();
                OnBeforeWarningClick(args);
                if (!args.Cancel)
                {
                    ShowWarning();
                }
            }
            catch (Exception ex)
            {
                BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, ex);
            }
        }
        #endregion

        #region Dispose, Designer
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Dispose controls which are not contained directly
                if (components != null)
                {
                    components.Dispose();
                }

                // Dispose all previously created images
                if (_images != null)
                {
                    // The cached icons are released with the control, and the field is cleared so
                    // a repeated Dispose does not touch them again.
                    _images.Dispose();
                    _images = null;
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pnlInfo = new System.Windows.Forms.Panel();
            this.labWarning = new GrowLabel();
            this.pbWarning = new System.Windows.Forms.PictureBox();
            this.pnlInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbWarning)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlInfo
            // 
            this.pnlInfo.AutoSize = true;
            this.pnlInfo.Controls.Add(this.labWarning);
            this.pnlInfo.Controls.Add(this.pbWarning);
            this.pnlInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlInfo.Location = new System.Drawing.Point(0, 0);
            this.pnlInfo.Name = "pnlInfo";
            this.pnlInfo.Padding = new System.Windows.Forms.Padding(3);
            this.pnlInfo.Size = new System.Drawing.Size(129, 27);
            this.pnlInfo.TabIndex = 15;
            this.pnlInfo.Click += new System.EventHandler(this.labWarning_Click);
            // 
            // labWarning
            // 
            this.labWarning.Dock = System.Windows.Forms.DockStyle.Top;
            this.labWarning.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labWarning.Location = new System.Drawing.Point(24, 3);
            this.labWarning.MinimumSize = new System.Drawing.Size(100, 21);
            this.labWarning.Name = "labWarning";
            this.labWarning.Size = new System.Drawing.Size(102, 21);
            this.labWarning.TabIndex = 1;
            this.labWarning.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labWarning.Click += new System.EventHandler(this.labWarning_Click);
            // 
            // pbWarning
            // 
            this.pbWarning.Dock = System.Windows.Forms.DockStyle.Left;
            this.pbWarning.Location = new System.Drawing.Point(3, 3);
            this.pbWarning.MinimumSize = new System.Drawing.Size(21, 21);
            this.pbWarning.Name = "pbWarning";
            this.pbWarning.Padding = new System.Windows.Forms.Padding(1, 1, 0, 0);
            this.pbWarning.Size = new System.Drawing.Size(21, 21);
            this.pbWarning.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pbWarning.TabIndex = 0;
            this.pbWarning.TabStop = false;
            this.pbWarning.Click += new System.EventHandler(this.labWarning_Click);
            // 
            // WarningBarCtr
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.pnlInfo);
            this.MinimumSize = new System.Drawing.Size(129, 29);
            this.Name = "WarningBarCtr";
            this.Size = new System.Drawing.Size(129, 29);
            this.pnlInfo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbWarning)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        private System.Windows.Forms.Panel pnlInfo;
        private System.Windows.Forms.PictureBox pbWarning;
        private GrowLabel labWarning;
        #endregion

        #region Images class
        private class Images : IDisposable
        {
            #region Fields
            private Image _info;
            private Image _warning;
            private Image _error;
            #endregion

            #region IDisposable Members

            public void Dispose()
            {
                // Each icon is disposed only if it was ever requested, and its field is cleared so
                // that a later getter call loads it again.
                if (_info != null)
                {
                    _info.Dispose();
                    _info = null;
                }

                if (_warning != null)
                {
                    _warning.Dispose();
                    _warning = null;
                }

                if (_error != null)
                {
                    _error.Dispose();
                    _error = null;
                }
            }

            #endregion

            #region Public Methods
            public Image GetWarningImage()
            {
                // The icon is loaded once and then reused, so later calls return the same cached
                // instance until Dispose clears it.
                if (_warning == null)
                {
                    _warning = ECommunication.Properties.Resources.Warning16x16;
                }

                return _warning;
            }
            public Image GetInfoImage()
            {
                if (_info == null)
                {
                    _info = ECommunication.Properties.Resources.Info16x16;
                }

                return _info;
            }
            public Image GetErorImage()
            {
                if (_error == null)
                {
                    _error = ECommunication.Properties.Resources.Error16x16;
                } 

                return _error;
            }
            #endregion
        }
        #endregion
    }
}
