using System.Windows.Forms;

namespace ECommunication.UI
{
    partial class DavkaEditorCtr
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private GroupBox gb;
        private Panel pnlBody;
        private RichTextBox richTextBox1;
        private Panel pnlFilter;
        private Label labOmezujiciParametry;
        private System.Windows.Forms.Label labCaption;
        private System.Windows.Forms.Panel pnlCaption;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label txtSubor;
        private System.Windows.Forms.Label txtZP;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripStatusLabel txtLine;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel3;
        private System.Windows.Forms.ToolStripStatusLabel txtColumn;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel5;
        private System.Windows.Forms.ToolStripStatusLabel txtItemName;
        private System.Windows.Forms.ToolStripStatusLabel txtItemValue;
        private HIRecordCtr recordCtr;
        private System.Windows.Forms.Panel pnlAnchor;
        private System.Windows.Forms.Panel pnlCancelButton;
        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.Label labParseError;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
        private System.Windows.Forms.ToolStripStatusLabel txtItemDescription;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.gb = new System.Windows.Forms.GroupBox();
            this.pnlBody = new System.Windows.Forms.Panel();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.pnlFilter = new System.Windows.Forms.Panel();
            this.recordCtr = new ECommunication.UI.HIRecordCtr();
            this.labOmezujiciParametry = new System.Windows.Forms.Label();
            this.pnlAnchor = new System.Windows.Forms.Panel();
            this.pnlCaption = new System.Windows.Forms.Panel();
            this.labParseError = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtSubor = new System.Windows.Forms.Label();
            this.txtZP = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.labCaption = new System.Windows.Forms.Label();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.txtLine = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel3 = new System.Windows.Forms.ToolStripStatusLabel();
            this.txtColumn = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel5 = new System.Windows.Forms.ToolStripStatusLabel();
            this.txtItemName = new System.Windows.Forms.ToolStripStatusLabel();
            this.txtItemValue = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.txtItemDescription = new System.Windows.Forms.ToolStripStatusLabel();
            this.pnlCancelButton = new System.Windows.Forms.Panel();
            this.btCancel = new System.Windows.Forms.Button();
            this.gb.SuspendLayout();
            this.pnlBody.SuspendLayout();
            this.pnlFilter.SuspendLayout();
            this.pnlCaption.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.pnlCancelButton.SuspendLayout();
            this.SuspendLayout();
            // 
            // gb
            // 
            this.gb.Controls.Add(this.pnlBody);
            this.gb.Controls.Add(this.pnlCaption);
            this.gb.Controls.Add(this.statusStrip1);
            this.gb.Controls.Add(this.pnlCancelButton);
            this.gb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gb.Font = new System.Drawing.Font("Microsoft Sans Serif", 0.1F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gb.Location = new System.Drawing.Point(0, 0);
            this.gb.Name = "gb";
            this.gb.Padding = new System.Windows.Forms.Padding(10, 3, 10, 3);
            this.gb.Size = new System.Drawing.Size(732, 450);
            this.gb.TabIndex = 0;
            this.gb.TabStop = false;
            // 
            // pnlBody
            // 
            this.pnlBody.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
            this.pnlBody.Controls.Add(this.richTextBox1);
            this.pnlBody.Controls.Add(this.pnlFilter);
            this.pnlBody.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBody.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.pnlBody.Location = new System.Drawing.Point(10, 60);
            this.pnlBody.Name = "pnlBody";
            this.pnlBody.Padding = new System.Windows.Forms.Padding(7);
            this.pnlBody.Size = new System.Drawing.Size(712, 332);
            this.pnlBody.TabIndex = 1;
            // 
            // richTextBox1
            // 
            this.richTextBox1.BackColor = System.Drawing.SystemColors.Info;
            this.richTextBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBox1.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.richTextBox1.HideSelection = false;
            this.richTextBox1.Location = new System.Drawing.Point(7, 7);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.ReadOnly = true;
            this.richTextBox1.Size = new System.Drawing.Size(539, 318);
            this.richTextBox1.TabIndex = 0;
            this.richTextBox1.Text = "";
            this.richTextBox1.WordWrap = false;
            this.richTextBox1.SelectionChanged += new System.EventHandler(this.richTextBox1_SelectionChanged);
            // 
            // pnlFilter
            // 
            this.pnlFilter.Controls.Add(this.recordCtr);
            this.pnlFilter.Controls.Add(this.labOmezujiciParametry);
            this.pnlFilter.Controls.Add(this.pnlAnchor);
            this.pnlFilter.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlFilter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.pnlFilter.Location = new System.Drawing.Point(546, 7);
            this.pnlFilter.Name = "pnlFilter";
            this.pnlFilter.Padding = new System.Windows.Forms.Padding(3);
            this.pnlFilter.Size = new System.Drawing.Size(159, 318);
            this.pnlFilter.TabIndex = 0;
            // 
            // recordCtr
            // 
            this.recordCtr.Dock = System.Windows.Forms.DockStyle.Fill;
            this.recordCtr.Location = new System.Drawing.Point(3, 17);
            this.recordCtr.Name = "recordCtr";
            this.recordCtr.Size = new System.Drawing.Size(153, 298);
            this.recordCtr.TabIndex = 0;
            this.recordCtr.ItemClick += new System.EventHandler(this.recordCtr_ItemClick);
            // 
            // labOmezujiciParametry
            // 
            this.labOmezujiciParametry.Dock = System.Windows.Forms.DockStyle.Top;
            this.labOmezujiciParametry.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.labOmezujiciParametry.ForeColor = System.Drawing.Color.White;
            this.labOmezujiciParametry.Location = new System.Drawing.Point(3, 3);
            this.labOmezujiciParametry.Name = "labOmezujiciParametry";
            this.labOmezujiciParametry.Size = new System.Drawing.Size(153, 14);
            this.labOmezujiciParametry.TabIndex = 0;
            this.labOmezujiciParametry.Text = "Popis položek";
            // 
            // pnlAnchor
            // 
            this.pnlAnchor.Location = new System.Drawing.Point(7, 269);
            this.pnlAnchor.Name = "pnlAnchor";
            this.pnlAnchor.Size = new System.Drawing.Size(1, 1);
            this.pnlAnchor.TabIndex = 2;
            // 
            // pnlCaption
            // 
            this.pnlCaption.Controls.Add(this.labParseError);
            this.pnlCaption.Controls.Add(this.label2);
            this.pnlCaption.Controls.Add(this.txtSubor);
            this.pnlCaption.Controls.Add(this.txtZP);
            this.pnlCaption.Controls.Add(this.label1);
            this.pnlCaption.Controls.Add(this.labCaption);
            this.pnlCaption.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.pnlCaption.Location = new System.Drawing.Point(10, 4);
            this.pnlCaption.Name = "pnlCaption";
            this.pnlCaption.Size = new System.Drawing.Size(712, 56);
            this.pnlCaption.TabIndex = 2;
            // 
            // labParseError
            // 
            this.labParseError.AutoSize = true;
            this.labParseError.Location = new System.Drawing.Point(26, 32);
            this.labParseError.Name = "labParseError";
            this.labParseError.Size = new System.Drawing.Size(0, 13);
            this.labParseError.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.SteelBlue;
            this.label2.Location = new System.Drawing.Point(478, 18);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(44, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Soubor:";
            // 
            // txtSubor
            // 
            this.txtSubor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSubor.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
            this.txtSubor.ForeColor = System.Drawing.Color.SteelBlue;
            this.txtSubor.Location = new System.Drawing.Point(519, 18);
            this.txtSubor.Name = "txtSubor";
            this.txtSubor.Size = new System.Drawing.Size(186, 33);
            this.txtSubor.TabIndex = 1;
            this.txtSubor.Text = "soubor";
            // 
            // txtZP
            // 
            this.txtZP.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtZP.AutoSize = true;
            this.txtZP.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
            this.txtZP.ForeColor = System.Drawing.Color.SteelBlue;
            this.txtZP.Location = new System.Drawing.Point(519, 5);
            this.txtZP.Name = "txtZP";
            this.txtZP.Size = new System.Drawing.Size(20, 13);
            this.txtZP.TabIndex = 1;
            this.txtZP.Text = "zp";
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.SteelBlue;
            this.label1.Location = new System.Drawing.Point(478, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(43, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Zdr.poj:";
            // 
            // labCaption
            // 
            this.labCaption.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labCaption.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labCaption.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(178)))), ((int)(((byte)(216)))));
            this.labCaption.Location = new System.Drawing.Point(3, 3);
            this.labCaption.Name = "labCaption";
            this.labCaption.Padding = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this.labCaption.Size = new System.Drawing.Size(469, 48);
            this.labCaption.TabIndex = 0;
            this.labCaption.Text = "Soubor dávek aaaa";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.txtLine,
            this.toolStripStatusLabel3,
            this.txtColumn,
            this.toolStripStatusLabel5,
            this.txtItemName,
            this.txtItemValue,
            this.toolStripStatusLabel2,
            this.txtItemDescription});
            this.statusStrip1.Location = new System.Drawing.Point(10, 392);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(712, 22);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 3;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.ForeColor = System.Drawing.Color.SteelBlue;
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(36, 17);
            this.toolStripStatusLabel1.Text = "řádek";
            // 
            // txtLine
            // 
            this.txtLine.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.txtLine.ForeColor = System.Drawing.Color.SteelBlue;
            this.txtLine.Name = "txtLine";
            this.txtLine.Size = new System.Drawing.Size(12, 17);
            this.txtLine.Text = "r";
            // 
            // toolStripStatusLabel3
            // 
            this.toolStripStatusLabel3.ForeColor = System.Drawing.Color.SteelBlue;
            this.toolStripStatusLabel3.Name = "toolStripStatusLabel3";
            this.toolStripStatusLabel3.Size = new System.Drawing.Size(48, 17);
            this.toolStripStatusLabel3.Text = "sloupec";
            // 
            // txtColumn
            // 
            this.txtColumn.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.txtColumn.ForeColor = System.Drawing.Color.SteelBlue;
            this.txtColumn.Name = "txtColumn";
            this.txtColumn.Size = new System.Drawing.Size(12, 17);
            this.txtColumn.Text = "s";
            // 
            // toolStripStatusLabel5
            // 
            this.toolStripStatusLabel5.ForeColor = System.Drawing.Color.SteelBlue;
            this.toolStripStatusLabel5.Name = "toolStripStatusLabel5";
            this.toolStripStatusLabel5.Size = new System.Drawing.Size(48, 17);
            this.toolStripStatusLabel5.Text = "položka";
            // 
            // txtItemName
            // 
            this.txtItemName.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.txtItemName.ForeColor = System.Drawing.Color.SteelBlue;
            this.txtItemName.Name = "txtItemName";
            this.txtItemName.Size = new System.Drawing.Size(38, 17);
            this.txtItemName.Text = "name";
            // 
            // txtItemValue
            // 
            this.txtItemValue.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.txtItemValue.ForeColor = System.Drawing.Color.SteelBlue;
            this.txtItemValue.Name = "txtItemValue";
            this.txtItemValue.Size = new System.Drawing.Size(37, 17);
            this.txtItemValue.Text = "value";
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.ForeColor = System.Drawing.Color.SteelBlue;
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Size = new System.Drawing.Size(36, 17);
            this.toolStripStatusLabel2.Text = "popis";
            // 
            // txtItemDescription
            // 
            this.txtItemDescription.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.txtItemDescription.ForeColor = System.Drawing.Color.SteelBlue;
            this.txtItemDescription.Name = "txtItemDescription";
            this.txtItemDescription.Size = new System.Drawing.Size(36, 17);
            this.txtItemDescription.Text = "popis";
            this.txtItemDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlCancelButton
            // 
            this.pnlCancelButton.Controls.Add(this.btCancel);
            this.pnlCancelButton.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlCancelButton.Location = new System.Drawing.Point(10, 414);
            this.pnlCancelButton.Name = "pnlCancelButton";
            this.pnlCancelButton.Size = new System.Drawing.Size(712, 33);
            this.pnlCancelButton.TabIndex = 1;
            // 
            // btCancel
            // 
            this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.btCancel.Location = new System.Drawing.Point(607, 3);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(95, 26);
            this.btCancel.TabIndex = 4;
            this.btCancel.Text = "&Konec";
            this.btCancel.UseVisualStyleBackColor = true;
            // 
            // DavkaEditorCtr
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.gb);
            this.Name = "DavkaEditorCtr";
            this.Size = new System.Drawing.Size(732, 450);
            this.gb.ResumeLayout(false);
            this.gb.PerformLayout();
            this.pnlBody.ResumeLayout(false);
            this.pnlFilter.ResumeLayout(false);
            this.pnlCaption.ResumeLayout(false);
            this.pnlCaption.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.pnlCancelButton.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
