/*
 * Shows a fixed-size, always-on-top window, centred on screen, with a loading image and two labels
 * while the server is contacted. It has no control box, and CreateParams removes the close button,
 * so the window can't be closed from its title bar and the code that shows it has to close it.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Forms;


namespace valvivex.eRecept
{
    /// <summary>
    /// Okno zobrazovane behem komunikace se serverem SUKL
    /// </summary>
    public class WaitFrm : Form
    {
        /// <summary>
        /// 0x200 is the Win32 class style that disables the window's close button.
        /// </summary>
        const int CP_NOCLOSE_BUTTON = 0x200;
        private IContainer components;
        private PictureBox pictureBox1;
        private Label lblDetail;
        private Label label1;

        private object callback { get; set; }
        private IAsyncResult asyncResult { get; set; }
        private ModulCore core { get; set; }

        /// <summary>
        /// WaitFrm
        /// </summary>
        public WaitFrm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Uvolneni spravovanych zdroju
        /// </summary>
        public new void Dispose()
        {
            // This method hides Component.Dispose, so it runs only through a WaitFrm-typed
            // reference; disposing through IDisposable or a base type skips clearing these fields.
            callback = null;
            core = null;
            asyncResult = null;
            base.Dispose();
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // OR-ing keeps the base class styles and adds the no-close style.
                cp.ClassStyle = cp.ClassStyle | CP_NOCLOSE_BUTTON;
                return cp;
            }
        }

        /// <summary>
        /// WndProc
        /// </summary>
        /// <param name="m">Message</param>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
        }
        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it stays null here and only the
            // base disposal runs.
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
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblDetail = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::valvivex.eRecept.Resource.loader;
            this.pictureBox1.Location = new System.Drawing.Point(-141, -72);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(321, 216);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // lblDetail
            // 
            this.lblDetail.AutoSize = true;
            this.lblDetail.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblDetail.Location = new System.Drawing.Point(237, 48);
            this.lblDetail.Name = "lblDetail";
            this.lblDetail.Size = new System.Drawing.Size(147, 13);
            this.lblDetail.TabIndex = 2;
            this.lblDetail.Text = "Vyčkejte chvilku prosím.\r\n";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(213, 67);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(200, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Probíhá komunikace se serverem SÚKL.";
            // 
            // WaitFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(462, 138);
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblDetail);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WaitFrm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Komunikace se SÚKLem";
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private delegate void PostDataCallback(SuklApi functionId, IStream xmlTam, IStream userXml, IStream returnXml);
    }
}
