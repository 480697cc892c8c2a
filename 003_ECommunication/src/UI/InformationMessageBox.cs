/*
 * Shows a modal information dialog with a caption, an icon and a message label inside a rounded,
 * bordered panel, plus one OK button. Both Enter and Escape trigger that button. ShowModal builds
 * the form, sets the label text and caption, shows it over the owner, and disposes it before
 * returning the dialog result. The message can be copied to the clipboard from the label's context
 * menu, or with Ctrl+C or Ctrl+Insert anywhere on the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ECommunication.UI
{
    public class InformationMessageBox : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel pnlContent;
        private RoundCornerPanel pnlBatchSettings;
        private System.Windows.Forms.Panel pnlImageMessage;
        private System.Windows.Forms.Label labMessage;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Panel pnlButtons;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem kopirovatZdeleniToolStripMenuItem;

        public InformationMessageBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Возможность отобразить информационную форму
        /// </summary>
        public static DialogResult ShowModal(IWin32Window owner, string informationText, string caption)
        {
            DialogResult result;
            // A form shown with ShowDialog is not disposed when it closes. The using block
            // disposes it, so the result is captured inside the block and returned afterwards.
            using (InformationMessageBox form = new InformationMessageBox())
            {
                form.InformationText = informationText;
                form.Text = caption;
                result = form.ShowDialog(owner);
            }
            return result;
        }

        /// <summary>
        /// Возможность получить доступ к test информации
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string InformationText
        {
            get
            {
                // Reads and writes the label directly, so a change shows at once. The property is
                // hidden from designer serialization, so the designer never writes it into
                // InitializeComponent.
                return this.labMessage.Text;
            }
            set
            {
                labMessage.Text = value;
            }
        }

        /// <summary>
        /// Копировать сообщение в буфер
        /// </summary>
        private void kopirovatZdeleniToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Clipboard.SetText(this.labMessage.Text);
        }

        /// <summary>
        /// Скопировать сообщение в буфер
        /// </summary>
        private void InformationMessageBox_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyData combines the key with its modifiers, so exact equality matches only Ctrl+C
            // or Ctrl+Insert, without Shift or Alt. KeyPreview lets keys pressed on child controls
            // reach this handler.
            if (e.KeyData == (Keys.C | Keys.Control) || e.KeyData == (Keys.Insert | Keys.Control))
            {
                Clipboard.SetText(this.labMessage.Text);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components owns the context menu, so the menu is released together with the form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// pnlButtons docks to the bottom and pnlContent fills the rest. Inside pnlContent, the
        /// rounded pnlBatchSettings holds the icon docked left, with the message label filling the
        /// remaining space.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InformationMessageBox));
            this.pnlContent = new System.Windows.Forms.Panel();
            this.pnlBatchSettings = new RoundCornerPanel();
            this.pnlImageMessage = new System.Windows.Forms.Panel();
            this.labMessage = new System.Windows.Forms.Label();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.kopirovatZdeleniToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.btnOK = new System.Windows.Forms.Button();
            this.pnlContent.SuspendLayout();
            this.pnlBatchSettings.SuspendLayout();
            this.pnlImageMessage.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlContent
            // 
            this.pnlContent.AutoScroll = true;
            this.pnlContent.Controls.Add(this.pnlBatchSettings);
            this.pnlContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlContent.Location = new System.Drawing.Point(12, 12);
            this.pnlContent.Margin = new System.Windows.Forms.Padding(2);
            this.pnlContent.Name = "pnlContent";
            this.pnlContent.Size = new System.Drawing.Size(420, 136);
            this.pnlContent.TabIndex = 4;
            // 
            // pnlBatchSettings
            // 
            this.pnlBatchSettings.AutoScroll = true;
            this.pnlBatchSettings.BackColor = System.Drawing.Color.White;
            this.pnlBatchSettings.BorderColor = System.Drawing.Color.FromArgb(141, 197, 230);
            this.pnlBatchSettings.BorderRadius = 8;
            this.pnlBatchSettings.Controls.Add(this.pnlImageMessage);
            this.pnlBatchSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBatchSettings.Location = new System.Drawing.Point(0, 0);
            this.pnlBatchSettings.Margin = new System.Windows.Forms.Padding(3, 10, 3, 3);
            this.pnlBatchSettings.Name = "pnlBatchSettings";
            this.pnlBatchSettings.Padding = new System.Windows.Forms.Padding(14, 10, 14, 2);
            this.pnlBatchSettings.Size = new System.Drawing.Size(420, 136);
            this.pnlBatchSettings.TabIndex = 0;
            // 
            // pnlImageMessage
            // 
            this.pnlImageMessage.Controls.Add(this.labMessage);
            this.pnlImageMessage.Controls.Add(this.pictureBox1);
            this.pnlImageMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlImageMessage.Location = new System.Drawing.Point(14, 10);
            this.pnlImageMessage.Name = "pnlImageMessage";
            this.pnlImageMessage.Size = new System.Drawing.Size(392, 124);
            this.pnlImageMessage.TabIndex = 0;
            // 
            // labMessage
            // 
            this.labMessage.AutoEllipsis = true;
            this.labMessage.ContextMenuStrip = this.contextMenuStrip1;
            this.labMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labMessage.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labMessage.ForeColor = System.Drawing.Color.FromArgb(0, 64, 160);
            this.labMessage.Location = new System.Drawing.Point(41, 0);
            this.labMessage.Name = "labMessage";
            this.labMessage.Size = new System.Drawing.Size(351, 124);
            this.labMessage.TabIndex = 0;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.kopirovatZdeleniToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(193, 48);
            // 
            // kopirovatZdeleniToolStripMenuItem
            // 
            this.kopirovatZdeleniToolStripMenuItem.Name = "kopirovatZdeleniToolStripMenuItem";
            this.kopirovatZdeleniToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
            this.kopirovatZdeleniToolStripMenuItem.Text = "&Kopírovat do schránky";
            this.kopirovatZdeleniToolStripMenuItem.Click += new System.EventHandler(this.kopirovatZdeleniToolStripMenuItem_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Left;
            this.pictureBox1.Image = global::ECommunication.Properties.Resources.InfoIcon;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(41, 124);
            this.pictureBox1.TabIndex = 5;
            this.pictureBox1.TabStop = false;
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnOK);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.Location = new System.Drawing.Point(12, 148);
            this.pnlButtons.Margin = new System.Windows.Forms.Padding(2);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(420, 44);
            this.pnlButtons.TabIndex = 3;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.ForeColor = System.Drawing.Color.FromArgb(0, 64, 160);
            this.btnOK.Location = new System.Drawing.Point(347, 10);
            this.btnOK.Margin = new System.Windows.Forms.Padding(2);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(72, 24);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // InformationMessageBox
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(237, 244, 255);
            this.CancelButton = this.btnOK;
            this.ClientSize = new System.Drawing.Size(444, 192);
            this.Controls.Add(this.pnlContent);
            this.Controls.Add(this.pnlButtons);
            this.ForeColor = System.Drawing.Color.FromArgb(0, 64, 160);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InformationMessageBox";
            this.Padding = new System.Windows.Forms.Padding(12, 12, 12, 0);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Oznam";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.InformationMessageBox_KeyDown);
            this.pnlContent.ResumeLayout(false);
            this.pnlBatchSettings.ResumeLayout(false);
            this.pnlImageMessage.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
