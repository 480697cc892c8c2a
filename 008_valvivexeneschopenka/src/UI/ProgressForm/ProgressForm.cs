using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace valvivex.eneschopenka.UI.ProgressForm
{
    /// <summary>
    /// 
    /// Zobrazuje grafický indikátor základného progresu (priebehu).
    /// 
    /// </summary>
    public class ProgressForm : Form
    {
        private System.ComponentModel.IContainer components;
        private ProgressBar progressBar;
        private Label lblStatus;

        /// <summary>
        /// 
        /// Konštruktor triedy ProgressForm.
        /// 
        /// </summary>
        public ProgressForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 
        /// Indikuje, či dialóg môže byť zatvorený používateľom.
        /// 
        /// </summary>
        public bool CanClose { get; set; }

        /// <summary>
        /// 
        /// Nastaví text popisu stavu práve vykonávanej operácie.
        /// 
        /// </summary>
        /// <param name="status">
        /// The status.
        /// </param>
        public void SetProgress(string status)
        {
            TraceHelper.WriteLine(this, "+", "SetProgress string");
            setProgressBar(null, status);
            TraceHelper.WriteLine(this, "-", "SetProgress string");
        }

        /// <summary>
        /// 
        /// Nastaví percentá odohratej operácie.
        /// 
        /// </summary>
        /// <param name="percent">
        /// The percent.
        /// </param>
        public void SetProgress(int percent)
        {
            TraceHelper.WriteLine(this, "+", "SetProgress int");

            setProgressBar(percent, null);
            TraceHelper.WriteLine(this, "-", "SetProgressBackground int");
        }

        /// <summary>
        /// 
        /// Nastaví percentá odohratej operácie a text popisu stavu práve vykonávanej operácie.
        /// 
        /// </summary>
        /// <param name="percent">
        /// The percent.
        /// </param>
        /// <param name="status">
        /// The status.
        /// </param>
        public void SetProgress(int percent, string status)
        {
            TraceHelper.WriteLine(this, "+", "SetProgress int string");

            setProgressBar(percent, status);
            TraceHelper.WriteLine(this, "-", "SetProgress int string");
        }

        private void setProgressBar(int? percent, string status)
        {
            // A null percent leaves the bar as it is. A value outside Minimum..Maximum (0..100
            // unless changed) is ignored, and the bar keeps its previous value.
            if (percent != null && percent >= progressBar.Minimum && percent <= progressBar.Maximum)
            {
                progressBar.Value = percent.Value;
            }

            // Null keeps the current text; an empty string clears it.
            if (status != null)
            {
                lblStatus.Text = status;
            }
        }

        private void ProgressForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // CanClose starts false, so every close, including Close() from code, is cancelled
            // until the caller sets CanClose to true. ControlBox is off, so there is no close
            // button either.
            if (!CanClose) e.Cancel = true;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.lblStatus = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(6, 24);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(319, 23);
            this.progressBar.TabIndex = 0;
            this.progressBar.UseWaitCursor = true;
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new System.Drawing.Point(8, 6);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(47, 13);
            this.lblStatus.TabIndex = 2;
            this.lblStatus.Text = "lblStatus";
            this.lblStatus.UseWaitCursor = true;
            // 
            // ProgressForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
            this.ClientSize = new System.Drawing.Size(332, 54);
            this.ControlBox = false;
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.progressBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProgressForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.UseWaitCursor = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ProgressForm_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
