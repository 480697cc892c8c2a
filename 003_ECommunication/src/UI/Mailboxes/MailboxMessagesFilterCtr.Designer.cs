using System;
using System.Windows.Forms;

namespace ECommunication.UI.Mailboxes
{
    partial class MailboxMessagesFilterCtr : UserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pnlFilter = new System.Windows.Forms.Panel();
            this.pnlFilterUp = new System.Windows.Forms.Panel();
            this.mailboxFilterCtr1 = new ECommunication.UI.Mailboxes.MailboxFilterCtr();
            this.labOmezujiciParametry = new System.Windows.Forms.Label();
            this.pnlFilterBottom = new System.Windows.Forms.Panel();
            this.btnFilterSave = new System.Windows.Forms.Button();
            this.btnFilterReset = new System.Windows.Forms.Button();
            this.btLoad = new System.Windows.Forms.Button();
            this.label10 = new System.Windows.Forms.Label();
            this.chbzmazane = new System.Windows.Forms.CheckBox();
            this.mailboxMessageFilterCmp1 = new ECommunication.UI.Mailboxes.MailboxMessageFilterCmp();
            this.label5 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.cmpPriloha = new System.Windows.Forms.ComboBox();
            this.cmbRok = new System.Windows.Forms.ComboBox();
            this.cmbStav = new System.Windows.Forms.ComboBox();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pnlFilter.SuspendLayout();
            this.pnlFilterUp.SuspendLayout();
            this.pnlFilterBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlFilter
            // 
            this.pnlFilter.AutoScroll = true;
            this.pnlFilter.Controls.Add(this.pnlFilterUp);
            this.pnlFilter.Controls.Add(this.pnlFilterBottom);
            this.pnlFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlFilter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.pnlFilter.Location = new System.Drawing.Point(0, 0);
            this.pnlFilter.Name = "pnlFilter";
            this.pnlFilter.Size = new System.Drawing.Size(172, 423);
            this.pnlFilter.TabIndex = 0;
            // 
            // pnlFilterUp
            // 
            this.pnlFilterUp.Controls.Add(this.mailboxFilterCtr1);
            this.pnlFilterUp.Controls.Add(this.labOmezujiciParametry);
            this.pnlFilterUp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlFilterUp.Location = new System.Drawing.Point(0, 0);
            this.pnlFilterUp.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.pnlFilterUp.Name = "pnlFilterUp";
            this.pnlFilterUp.Size = new System.Drawing.Size(172, 291);
            this.pnlFilterUp.TabIndex = 0;
            // 
            // mailboxFilterCtr1
            // 
            this.mailboxFilterCtr1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mailboxFilterCtr1.Location = new System.Drawing.Point(0, 20);
            this.mailboxFilterCtr1.Margin = new System.Windows.Forms.Padding(4);
            this.mailboxFilterCtr1.Name = "mailboxFilterCtr1";
            this.mailboxFilterCtr1.Size = new System.Drawing.Size(172, 271);
            this.mailboxFilterCtr1.TabIndex = 1;
            this.mailboxFilterCtr1.FilterChanged += new System.EventHandler(this.mailboxFilterCtr1_FilterChanged);
            // 
            // labOmezujiciParametry
            // 
            this.labOmezujiciParametry.Dock = System.Windows.Forms.DockStyle.Top;
            this.labOmezujiciParametry.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.labOmezujiciParametry.ForeColor = System.Drawing.Color.White;
            this.labOmezujiciParametry.Location = new System.Drawing.Point(0, 0);
            this.labOmezujiciParametry.Name = "labOmezujiciParametry";
            this.labOmezujiciParametry.Size = new System.Drawing.Size(172, 20);
            this.labOmezujiciParametry.TabIndex = 0;
            this.labOmezujiciParametry.Text = "Omezujíci parametry";
            this.labOmezujiciParametry.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pnlFilterBottom
            // 
            this.pnlFilterBottom.Controls.Add(this.btnFilterSave);
            this.pnlFilterBottom.Controls.Add(this.btnFilterReset);
            this.pnlFilterBottom.Controls.Add(this.btLoad);
            this.pnlFilterBottom.Controls.Add(this.label10);
            this.pnlFilterBottom.Controls.Add(this.chbzmazane);
            this.pnlFilterBottom.Controls.Add(this.label5);
            this.pnlFilterBottom.Controls.Add(this.label7);
            this.pnlFilterBottom.Controls.Add(this.cmpPriloha);
            this.pnlFilterBottom.Controls.Add(this.cmbRok);
            this.pnlFilterBottom.Controls.Add(this.cmbStav);
            this.pnlFilterBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlFilterBottom.Location = new System.Drawing.Point(0, 291);
            this.pnlFilterBottom.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.pnlFilterBottom.Name = "pnlFilterBottom";
            this.pnlFilterBottom.Size = new System.Drawing.Size(172, 132);
            this.pnlFilterBottom.TabIndex = 1;
            // 
            // btnFilterSave
            // 
            this.btnFilterSave.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnFilterSave.BackColor = System.Drawing.Color.White;
            this.btnFilterSave.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnFilterSave.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
            this.btnFilterSave.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(61)))), ((int)(((byte)(90)))));
            this.btnFilterSave.Image = global::ECommunication.Properties.Resources.FilterSave;
            this.btnFilterSave.Location = new System.Drawing.Point(110, 105);
            this.btnFilterSave.Name = "btnFilterSave";
            this.btnFilterSave.Size = new System.Drawing.Size(29, 24);
            this.btnFilterSave.TabIndex = 8;
            this.btnFilterSave.UseVisualStyleBackColor = false;
            this.btnFilterSave.Click += new System.EventHandler(this.btnFilterSave_Click);
            // 
            // btnFilterReset
            // 
            this.btnFilterReset.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnFilterReset.BackColor = System.Drawing.Color.White;
            this.btnFilterReset.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnFilterReset.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
            this.btnFilterReset.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(61)))), ((int)(((byte)(90)))));
            this.btnFilterReset.Image = global::ECommunication.Properties.Resources.FilterReset;
            this.btnFilterReset.Location = new System.Drawing.Point(77, 105);
            this.btnFilterReset.Name = "btnFilterReset";
            this.btnFilterReset.Size = new System.Drawing.Size(29, 24);
            this.btnFilterReset.TabIndex = 7;
            this.btnFilterReset.UseVisualStyleBackColor = false;
            this.btnFilterReset.Click += new System.EventHandler(this.btnFilterReset_Click);
            // 
            // btLoad
            // 
            this.btLoad.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btLoad.BackColor = System.Drawing.Color.White;
            this.btLoad.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btLoad.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
            this.btLoad.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(61)))), ((int)(((byte)(90)))));
            this.btLoad.Image = global::ECommunication.Properties.Resources.Refresh;
            this.btLoad.Location = new System.Drawing.Point(143, 105);
            this.btLoad.Name = "btLoad";
            this.btLoad.Size = new System.Drawing.Size(29, 24);
            this.btLoad.TabIndex = 9;
            this.toolTip1.SetToolTip(this.btLoad, "Obnovit");
            this.btLoad.UseVisualStyleBackColor = false;
            this.btLoad.Click += new System.EventHandler(this.btLoad_Click);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(61)))), ((int)(((byte)(90)))));
            this.label10.Location = new System.Drawing.Point(1, 8);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(30, 13);
            this.label10.TabIndex = 0;
            this.label10.Text = "Rok:";
            // 
            // chbzmazane
            // 
            this.chbzmazane.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.chbzmazane.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.mailboxMessageFilterCmp1, "IncludeDeleted", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.chbzmazane.Location = new System.Drawing.Point(3, 87);
            this.chbzmazane.Name = "chbzmazane";
            this.chbzmazane.Size = new System.Drawing.Size(166, 17);
            this.chbzmazane.TabIndex = 6;
            this.chbzmazane.Text = "Zobrazit i smazané zprávy";
            this.chbzmazane.UseVisualStyleBackColor = true;
            this.chbzmazane.CheckedChanged += new System.EventHandler(this.chbzmazane_CheckedChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(61)))), ((int)(((byte)(90)))));
            this.label5.Location = new System.Drawing.Point(1, 34);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(32, 13);
            this.label5.TabIndex = 2;
            this.label5.Text = "Stav:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(61)))), ((int)(((byte)(90)))));
            this.label7.Location = new System.Drawing.Point(1, 62);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(45, 13);
            this.label7.TabIndex = 4;
            this.label7.Text = "Příloha:";
            // 
            // cmpPriloha
            // 
            this.cmpPriloha.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.cmpPriloha.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmpPriloha.FormattingEnabled = true;
            this.cmpPriloha.Location = new System.Drawing.Point(49, 59);
            this.cmpPriloha.Name = "cmpPriloha";
            this.cmpPriloha.Size = new System.Drawing.Size(122, 21);
            this.cmpPriloha.TabIndex = 5;
            this.cmpPriloha.SelectedIndexChanged += new System.EventHandler(this.cmpPriloha_SelectedIndexChanged);
            // 
            // cmbRok
            // 
            this.cmbRok.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.cmbRok.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRok.FormattingEnabled = true;
            this.cmbRok.Location = new System.Drawing.Point(50, 6);
            this.cmbRok.Name = "cmbRok";
            this.cmbRok.Size = new System.Drawing.Size(122, 21);
            this.cmbRok.TabIndex = 1;
            this.cmbRok.SelectedIndexChanged += new System.EventHandler(this.cmbRok_SelectedIndexChanged);
            // 
            // cmbStav
            // 
            this.cmbStav.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.cmbStav.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbStav.FormattingEnabled = true;
            this.cmbStav.Location = new System.Drawing.Point(50, 32);
            this.cmbStav.Name = "cmbStav";
            this.cmbStav.Size = new System.Drawing.Size(122, 21);
            this.cmbStav.TabIndex = 3;
            this.cmbStav.SelectedIndexChanged += new System.EventHandler(this.cmbStav_SelectedIndexChanged);
            // 
            // timer1
            // 
            this.timer1.Interval = 3000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // MailboxMessagesFilterCtr
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
            this.Controls.Add(this.pnlFilter);
            this.Name = "MailboxMessagesFilterCtr";
            this.Size = new System.Drawing.Size(172, 423);
            this.pnlFilter.ResumeLayout(false);
            this.pnlFilterUp.ResumeLayout(false);
            this.pnlFilterBottom.ResumeLayout(false);
            this.pnlFilterBottom.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Panel pnlFilter;
        private System.Windows.Forms.Panel pnlFilterUp;
        private System.Windows.Forms.Label labOmezujiciParametry;
        private System.Windows.Forms.Panel pnlFilterBottom;
        private System.Windows.Forms.ComboBox cmpPriloha;
        private System.Windows.Forms.ComboBox cmbRok;
        private MailboxMessageFilterCmp mailboxMessageFilterCmp1;
        private System.Windows.Forms.ComboBox cmbStav;
        private System.Windows.Forms.CheckBox chbzmazane;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label10;
        private MailboxFilterCtr mailboxFilterCtr1;
        private System.Windows.Forms.Button btLoad;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button btnFilterSave;
        private System.Windows.Forms.Button btnFilterReset;
    }
}
