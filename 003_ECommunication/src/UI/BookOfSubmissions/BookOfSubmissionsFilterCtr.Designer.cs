namespace ECommunication.UI.BookOfSubmissions {
    partial class BookOfSubmissionsFilterCtr {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.stateFilterInfo = new System.Windows.Forms.ToolTip(this.components);
            this.btLoad = new System.Windows.Forms.Button();
            this.btnFilterReset = new System.Windows.Forms.Button();
            this.btnFilterSave = new System.Windows.Forms.Button();
            this.pnlFilter = new System.Windows.Forms.Panel();
            this.chbManuallyMarkedAsSend = new System.Windows.Forms.CheckBox();
            this.filterCmp1 = new BookOfSubmissionsFilterCmp();
            this.chbSavedToDisk = new System.Windows.Forms.CheckBox();
            this.chbCancelByUserFilter = new System.Windows.Forms.CheckBox();
            this.chbPartiallySuccess = new System.Windows.Forms.CheckBox();
            this.chbDeletedFilter = new System.Windows.Forms.CheckBox();
            this.chbSendingFailed = new System.Windows.Forms.CheckBox();
            this.chbErrorFilter = new System.Windows.Forms.CheckBox();
            this.chbReadyToSendFilter = new System.Windows.Forms.CheckBox();
            this.chbSentOKFilter = new System.Windows.Forms.CheckBox();
            this.cmbRok = new System.Windows.Forms.ComboBox();
            this.cmbZP = new System.Windows.Forms.ComboBox();
            this.cmbICZ = new System.Windows.Forms.ComboBox();
            this.cmbAutor = new System.Windows.Forms.ComboBox();
            this.labOmezujiciParametry = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.pnlCombo = new System.Windows.Forms.Panel();
            this.pnlCheckboxes = new System.Windows.Forms.Panel();
            this.cmbTypPodani = new System.Windows.Forms.ComboBox();
            this.labTyp = new System.Windows.Forms.Label();
            this.pnlFilter.SuspendLayout();
            this.pnlCombo.SuspendLayout();
            this.pnlCheckboxes.SuspendLayout();
            this.SuspendLayout();
            // 
            // btLoad
            // 
            this.btLoad.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btLoad.BackColor = System.Drawing.Color.White;
            this.btLoad.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btLoad.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
            this.btLoad.ForeColor = System.Drawing.Color.FromArgb(20, 61, 90);
            this.btLoad.Image = global::ECommunication.Properties.Resources.Refresh;
            this.btLoad.Location = new System.Drawing.Point(147, 170);
            this.btLoad.Name = "btLoad";
            this.btLoad.Size = new System.Drawing.Size(29, 24);
            this.btLoad.TabIndex = 20;
            this.stateFilterInfo.SetToolTip(this.btLoad, "Obnovit");
            this.btLoad.UseVisualStyleBackColor = false;
            this.btLoad.Click += new System.EventHandler(this.btLoad_Click);
            // 
            // btnFilterReset
            // 
            this.btnFilterReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFilterReset.BackColor = System.Drawing.Color.White;
            this.btnFilterReset.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnFilterReset.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
            this.btnFilterReset.ForeColor = System.Drawing.Color.FromArgb(20, 61, 90);
            this.btnFilterReset.Image = global::ECommunication.Properties.Resources.FilterReset;
            this.btnFilterReset.Location = new System.Drawing.Point(82, 170);
            this.btnFilterReset.Name = "btnFilterReset";
            this.btnFilterReset.Size = new System.Drawing.Size(29, 24);
            this.btnFilterReset.TabIndex = 18;
            this.stateFilterInfo.SetToolTip(this.btnFilterReset, "Smazat filtr");
            this.btnFilterReset.UseVisualStyleBackColor = false;
            this.btnFilterReset.Click += new System.EventHandler(this.btnFilterReset_Click);
            // 
            // btnFilterSave
            // 
            this.btnFilterSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFilterSave.BackColor = System.Drawing.Color.White;
            this.btnFilterSave.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnFilterSave.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
            this.btnFilterSave.ForeColor = System.Drawing.Color.FromArgb(20, 61, 90);
            this.btnFilterSave.Image = global::ECommunication.Properties.Resources.FilterSave;
            this.btnFilterSave.Location = new System.Drawing.Point(115, 170);
            this.btnFilterSave.Name = "btnFilterSave";
            this.btnFilterSave.Size = new System.Drawing.Size(29, 24);
            this.btnFilterSave.TabIndex = 19;
            this.stateFilterInfo.SetToolTip(this.btnFilterSave, "Uložit filtr");
            this.btnFilterSave.UseVisualStyleBackColor = false;
            this.btnFilterSave.Click += new System.EventHandler(this.btnFilterSave_Click);
            // 
            // pnlFilter
            // 
            this.pnlFilter.AutoScroll = true;
            this.pnlFilter.AutoScrollMinSize = new System.Drawing.Size(160, 350);
            this.pnlFilter.Controls.Add(this.pnlCheckboxes);
            this.pnlFilter.Controls.Add(this.pnlCombo);
            this.pnlFilter.Controls.Add(this.labOmezujiciParametry);
            this.pnlFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlFilter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.pnlFilter.Location = new System.Drawing.Point(0, 0);
            this.pnlFilter.Name = "pnlFilter";
            this.pnlFilter.Size = new System.Drawing.Size(178, 372);
            this.pnlFilter.TabIndex = 0;
            // 
            // chbManuallyMarkedAsSend
            // 
            this.chbManuallyMarkedAsSend.AutoSize = true;
            this.chbManuallyMarkedAsSend.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.filterCmp1, "StateManuallyMarkedAsSent", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.chbManuallyMarkedAsSend.Location = new System.Drawing.Point(6, 149);
            this.chbManuallyMarkedAsSend.Name = "chbManuallyMarkedAsSend";
            this.chbManuallyMarkedAsSend.Size = new System.Drawing.Size(114, 17);
            this.chbManuallyMarkedAsSend.TabIndex = 21;
            this.chbManuallyMarkedAsSend.Text = "ručně na odesláno";
            this.chbManuallyMarkedAsSend.UseVisualStyleBackColor = true;
            this.chbManuallyMarkedAsSend.CheckedChanged += new System.EventHandler(this.chbManuallyMarkedAsSend_CheckedChanged);
            // 
            // chbSavedToDisk
            // 
            this.chbSavedToDisk.AutoSize = true;
            this.chbSavedToDisk.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.filterCmp1, "StateSavedToDisk", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.chbSavedToDisk.Location = new System.Drawing.Point(6, 85);
            this.chbSavedToDisk.Name = "chbSavedToDisk";
            this.chbSavedToDisk.Size = new System.Drawing.Size(100, 17);
            this.chbSavedToDisk.TabIndex = 14;
            this.chbSavedToDisk.Text = "uložené na disk";
            this.chbSavedToDisk.UseVisualStyleBackColor = true;
            this.chbSavedToDisk.CheckedChanged += new System.EventHandler(this.chbSavedToDisk_CheckedChanged);
            // 
            // chbCancelByUserFilter
            // 
            this.chbCancelByUserFilter.AutoSize = true;
            this.chbCancelByUserFilter.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.filterCmp1, "StateCancelledByUser", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.chbCancelByUserFilter.Location = new System.Drawing.Point(6, 101);
            this.chbCancelByUserFilter.Name = "chbCancelByUserFilter";
            this.chbCancelByUserFilter.Size = new System.Drawing.Size(116, 17);
            this.chbCancelByUserFilter.TabIndex = 15;
            this.chbCancelByUserFilter.Text = "zrušené uživatelem";
            this.chbCancelByUserFilter.UseVisualStyleBackColor = true;
            this.chbCancelByUserFilter.CheckedChanged += new System.EventHandler(this.chbCancelByUserFilter_CheckedChanged);
            // 
            // chbPartiallySuccess
            // 
            this.chbPartiallySuccess.AutoSize = true;
            this.chbPartiallySuccess.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.filterCmp1, "StatePartiallySentOK", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.chbPartiallySuccess.Location = new System.Drawing.Point(6, 133);
            this.chbPartiallySuccess.Name = "chbPartiallySuccess";
            this.chbPartiallySuccess.Size = new System.Drawing.Size(139, 17);
            this.chbPartiallySuccess.TabIndex = 17;
            this.chbPartiallySuccess.Text = "částečně přijaté podání";
            this.chbPartiallySuccess.UseVisualStyleBackColor = true;
            this.chbPartiallySuccess.CheckedChanged += new System.EventHandler(this.chbPartiallySuccess_CheckedChanged);
            // 
            // chbDeletedFilter
            // 
            this.chbDeletedFilter.AutoSize = true;
            this.chbDeletedFilter.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.filterCmp1, "StateDeleted", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.chbDeletedFilter.Location = new System.Drawing.Point(6, 117);
            this.chbDeletedFilter.Name = "chbDeletedFilter";
            this.chbDeletedFilter.Size = new System.Drawing.Size(105, 17);
            this.chbDeletedFilter.TabIndex = 16;
            this.chbDeletedFilter.Text = "smazané podání";
            this.chbDeletedFilter.UseVisualStyleBackColor = true;
            this.chbDeletedFilter.CheckedChanged += new System.EventHandler(this.chbDeletedFilter_CheckedChanged);
            // 
            // chbSendingFailed
            // 
            this.chbSendingFailed.AutoSize = true;
            this.chbSendingFailed.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.filterCmp1, "StateSendingFailed", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.chbSendingFailed.Location = new System.Drawing.Point(6, 69);
            this.chbSendingFailed.Name = "chbSendingFailed";
            this.chbSendingFailed.Size = new System.Drawing.Size(114, 17);
            this.chbSendingFailed.TabIndex = 13;
            this.chbSendingFailed.Text = "chyba při odeslání";
            this.chbSendingFailed.UseVisualStyleBackColor = true;
            this.chbSendingFailed.CheckedChanged += new System.EventHandler(this.chbSendingFailed_CheckedChanged);
            // 
            // chbErrorFilter
            // 
            this.chbErrorFilter.AutoSize = true;
            this.chbErrorFilter.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.filterCmp1, "StateServerReturnedError", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.chbErrorFilter.Location = new System.Drawing.Point(6, 53);
            this.chbErrorFilter.Name = "chbErrorFilter";
            this.chbErrorFilter.Size = new System.Drawing.Size(109, 17);
            this.chbErrorFilter.TabIndex = 12;
            this.chbErrorFilter.Text = "portál vrátil chybu";
            this.chbErrorFilter.UseVisualStyleBackColor = true;
            this.chbErrorFilter.CheckedChanged += new System.EventHandler(this.chbErrorFilter_CheckedChanged);
            // 
            // chbReadyToSendFilter
            // 
            this.chbReadyToSendFilter.AutoSize = true;
            this.chbReadyToSendFilter.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.filterCmp1, "StateReadyToSend", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.chbReadyToSendFilter.Location = new System.Drawing.Point(6, 37);
            this.chbReadyToSendFilter.Name = "chbReadyToSendFilter";
            this.chbReadyToSendFilter.Size = new System.Drawing.Size(130, 17);
            this.chbReadyToSendFilter.TabIndex = 11;
            this.chbReadyToSendFilter.Text = "připravené k odeslání";
            this.chbReadyToSendFilter.UseVisualStyleBackColor = true;
            this.chbReadyToSendFilter.CheckedChanged += new System.EventHandler(this.chbReadyToSendFilter_CheckedChanged);
            // 
            // chbSentOKFilter
            // 
            this.chbSentOKFilter.AutoSize = true;
            this.chbSentOKFilter.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.filterCmp1, "StateSentOK", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.chbSentOKFilter.Location = new System.Drawing.Point(6, 21);
            this.chbSentOKFilter.Name = "chbSentOKFilter";
            this.chbSentOKFilter.Size = new System.Drawing.Size(103, 17);
            this.chbSentOKFilter.TabIndex = 10;
            this.chbSentOKFilter.Text = "úspěšné podání";
            this.chbSentOKFilter.UseVisualStyleBackColor = true;
            this.chbSentOKFilter.CheckedChanged += new System.EventHandler(this.chbSentOKFilter_CheckedChanged);
            // 
            // cmbRok
            // 
            this.cmbRok.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbRok.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRok.FormattingEnabled = true;
            this.cmbRok.Location = new System.Drawing.Point(31, 102);
            this.cmbRok.Name = "cmbRok";
            this.cmbRok.Size = new System.Drawing.Size(145, 21);
            this.cmbRok.TabIndex = 8;
            this.cmbRok.SelectedIndexChanged += new System.EventHandler(this.cmbRok_SelectedIndexChanged);
            // 
            // cmbZP
            // 
            this.cmbZP.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbZP.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbZP.FormattingEnabled = true;
            this.cmbZP.Location = new System.Drawing.Point(31, 75);
            this.cmbZP.Name = "cmbZP";
            this.cmbZP.Size = new System.Drawing.Size(145, 21);
            this.cmbZP.TabIndex = 6;
            this.cmbZP.SelectedIndexChanged += new System.EventHandler(this.cmbZP_SelectedIndexChanged);
            // 
            // cmbICZ
            // 
            this.cmbICZ.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbICZ.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbICZ.FormattingEnabled = true;
            this.cmbICZ.Location = new System.Drawing.Point(31, 48);
            this.cmbICZ.Name = "cmbICZ";
            this.cmbICZ.Size = new System.Drawing.Size(145, 21);
            this.cmbICZ.TabIndex = 4;
            this.cmbICZ.SelectedIndexChanged += new System.EventHandler(this.cmbICZ_SelectedIndexChanged);
            // 
            // cmbAutor
            // 
            this.cmbAutor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbAutor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAutor.FormattingEnabled = true;
            this.cmbAutor.Location = new System.Drawing.Point(3, 21);
            this.cmbAutor.Name = "cmbAutor";
            this.cmbAutor.Size = new System.Drawing.Size(173, 21);
            this.cmbAutor.TabIndex = 2;
            this.cmbAutor.SelectedIndexChanged += new System.EventHandler(this.cmbAutor_SelectedIndexChanged);
            // 
            // labOmezujiciParametry
            // 
            this.labOmezujiciParametry.Dock = System.Windows.Forms.DockStyle.Top;
            this.labOmezujiciParametry.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.labOmezujiciParametry.ForeColor = System.Drawing.Color.White;
            this.labOmezujiciParametry.Location = new System.Drawing.Point(0, 0);
            this.labOmezujiciParametry.Name = "labOmezujiciParametry";
            this.labOmezujiciParametry.Size = new System.Drawing.Size(178, 17);
            this.labOmezujiciParametry.TabIndex = 0;
            this.labOmezujiciParametry.Text = "Omezující parametry";
            this.labOmezujiciParametry.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.label7.ForeColor = System.Drawing.Color.FromArgb(20, 61, 90);
            this.label7.Location = new System.Drawing.Point(0, 7);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(35, 13);
            this.label7.TabIndex = 1;
            this.label7.Text = "Autor:";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.ForeColor = System.Drawing.Color.FromArgb(20, 61, 90);
            this.label8.Location = new System.Drawing.Point(0, 51);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(27, 13);
            this.label8.TabIndex = 3;
            this.label8.Text = "IČZ:";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.ForeColor = System.Drawing.Color.FromArgb(20, 61, 90);
            this.label11.Location = new System.Drawing.Point(3, 4);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(80, 13);
            this.label11.TabIndex = 9;
            this.label11.Text = "Zobrazit pouze:";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.ForeColor = System.Drawing.Color.FromArgb(20, 61, 90);
            this.label10.Location = new System.Drawing.Point(0, 105);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(30, 13);
            this.label10.TabIndex = 7;
            this.label10.Text = "Rok:";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.ForeColor = System.Drawing.Color.FromArgb(20, 61, 90);
            this.label9.Location = new System.Drawing.Point(0, 78);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(24, 13);
            this.label9.TabIndex = 5;
            this.label9.Text = "ZP:";
            // 
            // timer1
            // 
            this.timer1.Interval = 3000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // pnlCombo
            // 
            this.pnlCombo.AutoSize = true;
            this.pnlCombo.Controls.Add(this.cmbAutor);
            this.pnlCombo.Controls.Add(this.label9);
            this.pnlCombo.Controls.Add(this.labTyp);
            this.pnlCombo.Controls.Add(this.label8);
            this.pnlCombo.Controls.Add(this.label7);
            this.pnlCombo.Controls.Add(this.cmbICZ);
            this.pnlCombo.Controls.Add(this.cmbZP);
            this.pnlCombo.Controls.Add(this.cmbTypPodani);
            this.pnlCombo.Controls.Add(this.cmbRok);
            this.pnlCombo.Controls.Add(this.label10);
            this.pnlCombo.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlCombo.Location = new System.Drawing.Point(0, 17);
            this.pnlCombo.Name = "pnlCombo";
            this.pnlCombo.Padding = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.pnlCombo.Size = new System.Drawing.Size(178, 158);
            this.pnlCombo.TabIndex = 1;
            // 
            // pnlCheckboxes
            // 
            this.pnlCheckboxes.Controls.Add(this.chbSendingFailed);
            this.pnlCheckboxes.Controls.Add(this.label11);
            this.pnlCheckboxes.Controls.Add(this.chbManuallyMarkedAsSend);
            this.pnlCheckboxes.Controls.Add(this.chbSentOKFilter);
            this.pnlCheckboxes.Controls.Add(this.btnFilterSave);
            this.pnlCheckboxes.Controls.Add(this.chbReadyToSendFilter);
            this.pnlCheckboxes.Controls.Add(this.btnFilterReset);
            this.pnlCheckboxes.Controls.Add(this.chbErrorFilter);
            this.pnlCheckboxes.Controls.Add(this.btLoad);
            this.pnlCheckboxes.Controls.Add(this.chbDeletedFilter);
            this.pnlCheckboxes.Controls.Add(this.chbSavedToDisk);
            this.pnlCheckboxes.Controls.Add(this.chbPartiallySuccess);
            this.pnlCheckboxes.Controls.Add(this.chbCancelByUserFilter);
            this.pnlCheckboxes.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlCheckboxes.Location = new System.Drawing.Point(0, 175);
            this.pnlCheckboxes.Name = "pnlCheckboxes";
            this.pnlCheckboxes.Size = new System.Drawing.Size(178, 196);
            this.pnlCheckboxes.TabIndex = 2;
            // 
            // cmbTypPodani
            // 
            this.cmbTypPodani.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbTypPodani.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTypPodani.FormattingEnabled = true;
            this.cmbTypPodani.Location = new System.Drawing.Point(31, 129);
            this.cmbTypPodani.Name = "cbTypPodani";
            this.cmbTypPodani.Size = new System.Drawing.Size(145, 21);
            this.cmbTypPodani.TabIndex = 10;
            this.cmbTypPodani.SelectedIndexChanged += new System.EventHandler(this.cmbRok_SelectedIndexChanged);
            // 
            // labTyp
            // 
            this.labTyp.AutoSize = true;
            this.labTyp.ForeColor = System.Drawing.Color.FromArgb(20, 61, 90);
            this.labTyp.Location = new System.Drawing.Point(0, 132);
            this.labTyp.Name = "labTyp";
            this.labTyp.Size = new System.Drawing.Size(28, 13);
            this.labTyp.TabIndex = 9;
            this.labTyp.Text = "Typ:";
            this.stateFilterInfo.SetToolTip(this.labTyp, "Typ podání");
            // 
            // BookOfSubmissionsFilterCtr
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(141, 197, 230);
            this.Controls.Add(this.pnlFilter);
            this.Name = "BookOfSubmissionsFilterCtr";
            this.Size = new System.Drawing.Size(178, 372);
            this.pnlFilter.ResumeLayout(false);
            this.pnlFilter.PerformLayout();
            this.pnlCombo.ResumeLayout(false);
            this.pnlCombo.PerformLayout();
            this.pnlCheckboxes.ResumeLayout(false);
            this.pnlCheckboxes.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private BookOfSubmissionsFilterCmp filterCmp1;
        private System.Windows.Forms.ToolTip stateFilterInfo;
        private System.Windows.Forms.Panel pnlFilter;
        private System.Windows.Forms.CheckBox chbSavedToDisk;
        private System.Windows.Forms.CheckBox chbCancelByUserFilter;
        private System.Windows.Forms.CheckBox chbPartiallySuccess;
        private System.Windows.Forms.CheckBox chbDeletedFilter;
        private System.Windows.Forms.CheckBox chbSendingFailed;
        private System.Windows.Forms.CheckBox chbErrorFilter;
        private System.Windows.Forms.CheckBox chbReadyToSendFilter;
        private System.Windows.Forms.CheckBox chbSentOKFilter;
        private System.Windows.Forms.ComboBox cmbRok;
        private System.Windows.Forms.ComboBox cmbZP;
        private System.Windows.Forms.ComboBox cmbICZ;
        private System.Windows.Forms.ComboBox cmbAutor;
        private System.Windows.Forms.ComboBox cmbTypPodani;
        private System.Windows.Forms.Label labOmezujiciParametry;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Button btLoad;
        private System.Windows.Forms.Button btnFilterSave;
        private System.Windows.Forms.Button btnFilterReset;
        private System.Windows.Forms.CheckBox chbManuallyMarkedAsSend;
        private System.Windows.Forms.Panel pnlCheckboxes;
        private System.Windows.Forms.Panel pnlCombo;
        private System.Windows.Forms.Label labTyp;
    }
}
