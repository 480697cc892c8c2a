using VALVIVEX.Tools;
using VALVIVEX.Tools.UI.Common;

namespace ECommunication.UI.PortalZP
{
    partial class HumanReadableRequestViewer
    {
        /// <summary>Required designer variable.</summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>Clean up any resources being used.</summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.labPrilozeneSubory = new System.Windows.Forms.Label();
            this.gbPurpose = new System.Windows.Forms.GroupBox();
            this.lblProclamation = new AutoSizeLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblPurpose = new AutoSizeLabel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnShowRawData = new System.Windows.Forms.Button();
            this.pnlPrilozeneSubory = new System.Windows.Forms.Panel();
            this.davkaCtr = new SendingDavkaCtr();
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
            this.labPrilozeneSubory.Location = new System.Drawing.Point(10, 8);
            this.labPrilozeneSubory.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.labPrilozeneSubory.Name = "labPrilozeneSubory";
            this.labPrilozeneSubory.Size = new System.Drawing.Size(157, 19);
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
            this.gbPurpose.Padding = new System.Windows.Forms.Padding(9);
            this.gbPurpose.Size = new System.Drawing.Size(699, 73);
            this.gbPurpose.TabIndex = 0;
            this.gbPurpose.TabStop = false;
            this.gbPurpose.Text = "Hlavička";
            this.gbPurpose.Visible = false;
            // 
            // lblProclamation
            // 
            this.lblProclamation.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.lblProclamation.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblProclamation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblProclamation.ForeColor = System.Drawing.Color.Black;
            this.lblProclamation.Location = new System.Drawing.Point(9, 47);
            this.lblProclamation.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblProclamation.Name = "lblProclamation";
            this.lblProclamation.Size = new System.Drawing.Size(681, 17);
            this.lblProclamation.TabIndex = 4;
            this.lblProclamation.Text = "Prohlášení:";
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(9, 42);
            this.panel1.Margin = new System.Windows.Forms.Padding(2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(681, 5);
            this.panel1.TabIndex = 5;
            // 
            // lblPurpose
            // 
            this.lblPurpose.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.lblPurpose.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblPurpose.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblPurpose.ForeColor = System.Drawing.Color.Black;
            this.lblPurpose.Location = new System.Drawing.Point(9, 25);
            this.lblPurpose.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblPurpose.Name = "lblPurpose";
            this.lblPurpose.Size = new System.Drawing.Size(681, 17);
            this.lblPurpose.TabIndex = 3;
            this.lblPurpose.Text = "Účel:";
            // 
            // panel2
            // 
            this.panel2.AutoSize = true;
            this.panel2.Controls.Add(this.btnShowRawData);
            this.panel2.Controls.Add(this.labPrilozeneSubory);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 73);
            this.panel2.Margin = new System.Windows.Forms.Padding(2);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(699, 32);
            this.panel2.TabIndex = 1;
            // 
            // btnShowRawData
            // 
            this.btnShowRawData.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnShowRawData.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnShowRawData.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnShowRawData.Location = new System.Drawing.Point(525, 0);
            this.btnShowRawData.Margin = new System.Windows.Forms.Padding(2);
            this.btnShowRawData.Name = "btnShowRawData";
            this.btnShowRawData.Size = new System.Drawing.Size(170, 30);
            this.btnShowRawData.TabIndex = 0;
            this.btnShowRawData.Text = "Podepisovaná &data...";
            this.btnShowRawData.UseVisualStyleBackColor = true;
            this.btnShowRawData.Click += new System.EventHandler(this.btnShowRawData_Click);
            // 
            // pnlPrilozeneSubory
            // 
            this.pnlPrilozeneSubory.AutoSize = true;
            this.pnlPrilozeneSubory.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlPrilozeneSubory.BackColor = System.Drawing.Color.FromArgb(237, 244, 255);
            this.pnlPrilozeneSubory.Controls.Add(this.davkaCtr);
            this.pnlPrilozeneSubory.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlPrilozeneSubory.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.pnlPrilozeneSubory.Location = new System.Drawing.Point(0, 105);
            this.pnlPrilozeneSubory.Margin = new System.Windows.Forms.Padding(2);
            this.pnlPrilozeneSubory.Name = "pnlPrilozeneSubory";
            this.pnlPrilozeneSubory.Padding = new System.Windows.Forms.Padding(10, 0, 8, 8);
            this.pnlPrilozeneSubory.Size = new System.Drawing.Size(699, 210);
            this.pnlPrilozeneSubory.TabIndex = 2;
            this.pnlPrilozeneSubory.Text = "Přiložené soubory";
            // 
            // davkaCtr
            // 
            this.davkaCtr.AutoScroll = true;
            this.davkaCtr.AutoSize = true;
            this.davkaCtr.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.davkaCtr.BackColor = System.Drawing.Color.FromArgb(237, 244, 255);
            this.davkaCtr.Dock = System.Windows.Forms.DockStyle.Top;
            this.davkaCtr.FDavkaText = "FDAVKA.XXX - elektronická faktura";
            this.davkaCtr.KDavkaText = "KDAVKA.XXX";
            this.davkaCtr.Location = new System.Drawing.Point(10, 0);
            this.davkaCtr.Margin = new System.Windows.Forms.Padding(5);
            this.davkaCtr.Name = "davkaCtr";
            this.davkaCtr.Size = new System.Drawing.Size(681, 202);
            this.davkaCtr.TabIndex = 1;
            this.davkaCtr.TabStop = false;
            this.davkaCtr.Text = "Obsah vyúčtovaní";
            // 
            // HumanReadableRequestViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(237, 244, 255);
            this.Controls.Add(this.pnlPrilozeneSubory);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.gbPurpose);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "HumanReadableRequestViewer";
            this.Size = new System.Drawing.Size(699, 323);
            this.gbPurpose.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.pnlPrilozeneSubory.ResumeLayout(false);
            this.pnlPrilozeneSubory.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.GroupBox gbPurpose;
        private System.Windows.Forms.Panel pnlPrilozeneSubory;
        private AutoSizeLabel lblPurpose;
        private AutoSizeLabel lblProclamation;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnShowRawData;
        private SendingDavkaCtr davkaCtr;
        private System.Windows.Forms.Label labPrilozeneSubory;
    }
}
