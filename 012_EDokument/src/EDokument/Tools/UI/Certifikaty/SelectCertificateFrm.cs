/*
 * A dialog for picking a certificate. The caller sets Certificates and SelectedCertificate (a
 * preselection) before ShowDialog. OnLoad copies the certificates into the bound
 * certificateCollection, keeping only currently valid ones unless the checkbox is ticked, and then
 * moves the grid to the preselected item. The SelectedCertificate getter returns the grid's
 * current row, not the stored value. Enter, a double-click or OK confirm the choice; F4,
 * Ctrl+Enter or the View button open the system certificate dialog.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using EDokument.Tools.Certifikaty;
using EDokument.Tools.UI.Common;
using EDokument.UI;

namespace EDokument.Tools.UI.Certifikaty
{
	/// <summary>
	/// Summary description for SelectCertificateFrm.
	/// </summary>
	internal class SelectCertificateFrm : GraphicBaseFrm
	{
		/// <summary>
		/// Holds only the requested preselection; FillInnerCertificateCollection is the only place
		/// that reads it.
		/// </summary>
		private Certificate _selectedCertificate;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel panel1;
		/// <summary>
		/// The grid's DataSource. It is a filtered copy, separate from the caller's Certificates,
		/// and is rebuilt each time the filter changes.
		/// </summary>
		private EDokument.Tools.Certifikaty.CertificateCollection certificateCollection;
		private System.Windows.Forms.CheckBox chbShowExpiredCerts;
		private System.Windows.Forms.DataGridView dataGridView;
		private System.Windows.Forms.Button btnView;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.DataGridViewTextBoxColumn subjectDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn issuerDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn enhancedKeyUsageDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn friendlyNameDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn notAfterDataGridViewTextBoxColumn;

		private string caption = "";

		public override string Caption
		{
			get
			{
				return caption;
			}
		}

		public override Bitmap HeaderBitmap
		{
			get { return EDokument.Properties.Resources.HeaderColor; }
		}

		public override string Footer
		{
			get { return ""; }
		}

		/// <summary>
		/// Whatever the base constructor does with FormScalingFactor, the loop below also scales
		/// each designer width by it.
		/// </summary>
		public SelectCertificateFrm(string _caption) : base(UIHelper.FormScalingFactor)
		{
			if (!String.IsNullOrEmpty(_caption))
			{
				caption = _caption;
			}
			InitializeComponent();

			for (int i = 0; i < dataGridView.ColumnCount; i++)
			{
				// The 0.01 multiplier treats the factor as a percentage: a factor of 125 turns 170
				// into 212, with the fraction truncated.
				dataGridView.Columns[i].Width =
					(int)(UIHelper.FormScalingFactor * 0.01 * dataGridView.Columns[i].Width);
			}

		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Filling runs on load because the caller sets Certificates and SelectedCertificate
			// after construction.
			FillInnerCertificateCollection();
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);
			// Only an OK close with no current row is blocked; Cancel still closes the dialog.
			if (!e.Cancel && DialogResult == DialogResult.OK && SelectedCertificate == null)
			{
				e.Cancel = true;
				ShowError(this, "Certifikát musí být vybrán.");
			}
		}

		/// <summary>
		/// Collection of certificates to choose from
		/// </summary>
		public CertificateCollection Certificates
		{
			get;
			set;
		}

		public Certificate SelectedCertificate
		{
			get
			{
				CurrencyManager currencyManager =
					(CurrencyManager)dataGridView.BindingContext[dataGridView.DataSource, ""];
				// Position is -1 when the filtered list is empty, and the getter then returns
				// null.
				if (currencyManager != null && currencyManager.Position >= 0)
				{
					return currencyManager.Current as Certificate;
				}
				return null;
			}
			set { _selectedCertificate = value; }
		}

		public void SetSelectedCertificate(ICertificateInfo value)
		{
			CurrencyManager currencyManager =
				(CurrencyManager)dataGridView.BindingContext[dataGridView.DataSource, ""];
			if (currencyManager != null)
			{
				IList list = currencyManager.List;
				if (list != null)
				{
					// The first item accepted by Certificate.Equals becomes current; if none
					// matches, the position stays where binding left it.
					for (int i = 0; i < list.Count; i++)
					{
						if (((Certificate)list[i]).Equals(value))
						{
							currencyManager.Position = i;
							return;
						}
					}
				}
			}
		}

		/// <summary>
		/// Shows the selected certificate
		/// </summary>
		private void btnView_Click(object sender, EventArgs e)
		{
			try
			{
				ShowCurrentCertificate();
			}
			catch (Exception ex)
			{
				ShowError(this, ex);
			}
		}

		private void DataGridView_CertificateDoubleClicked(object sender, DataGridViewCellMouseEventArgs e)
		{
			// RowIndex >= 0 ignores double-clicks on the column header.
			if (e.Button == MouseButtons.Left && e.RowIndex >= 0)
			{
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		private void dataGridView_KeyDown(object sender, KeyEventArgs e)
		{
			// KeyData includes modifier keys, so Ctrl+Enter does not match plain Enter. Handled
			// stops the grid from moving to the next row.
			switch (e.KeyData)
			{
				case Keys.Enter:
					e.Handled = true;
					DialogResult = DialogResult.OK;
					Close();
					break;
				case Keys.F4:
				case Keys.Control | Keys.Enter:
					e.Handled = true;
					ShowCurrentCertificate();
					break;
			}
		}

		private void chbShowExpiredCerts_CheckedChanged(object sender, EventArgs e)
		{
			FillInnerCertificateCollection();
		}

		/// <summary>
		/// Adds the list of certificates the user can pick from.
		/// By default expired certificates will not be added.
		/// </summary>
		private void FillInnerCertificateCollection()
		{
			// Re-selection uses the caller's preselection, not the row the user last chose, so
			// toggling the checkbox jumps back to the preselected certificate.
			Certificate oldSelection = _selectedCertificate;

			certificateCollection.Clear();

			if (Certificates != null)
			{
				foreach (Certificate certificate in Certificates)
				{
					// A certificate is kept only while NotBefore <= now <= NotAfter, so
					// not-yet-valid certificates are hidden along with expired ones.
					if (chbShowExpiredCerts.Checked
						|| (certificate.NotBefore <= DateTime.Now && certificate.NotAfter >= DateTime.Now))
					{
						certificateCollection.Add(certificate);
					}
				}
			}

			SetSelectedCertificate(oldSelection);
		}

		/// <summary>
		/// Shows Windows standard certificate UI window for the current certificate.
		/// </summary>
		private void ShowCurrentCertificate()
		{
			Certificate certificate = SelectedCertificate;
			if (certificate != null)
			{
				// Passing this form's handle makes it the owner of the system dialog.
				X509Certificate2UI.DisplayCertificate(certificate.InnerCertificate, base.Handle);
			}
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

		#region Windows VS generated code

		private void InitializeComponent()
		{
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 =
				new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 =
				new System.Windows.Forms.DataGridViewCellStyle();
			this.certificateCollection = new Tools.Certifikaty.CertificateCollection();
			this.panel1 = new System.Windows.Forms.Panel();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnView = new System.Windows.Forms.Button();
			this.chbShowExpiredCerts = new System.Windows.Forms.CheckBox();
			this.dataGridView = new System.Windows.Forms.DataGridView();
			this.subjectDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.issuerDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.enhancedKeyUsageDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.friendlyNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.notAfterDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.pnlContainer.SuspendLayout();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
			this.SuspendLayout();
			// 
			// pnlContainer
			// 
			this.pnlContainer.Controls.Add(this.dataGridView);
			this.pnlContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlContainer.Location = new System.Drawing.Point(0, 0);
			this.pnlContainer.Size = new System.Drawing.Size(816, 243);
			// 
			// certificateCollection
			// 
			this.certificateCollection.AllowEdit = false;
			this.certificateCollection.AllowNew = false;
			this.certificateCollection.AllowRemove = false;
			this.certificateCollection.RaiseListChangedEvents = true;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.btnCancel);
			this.panel1.Controls.Add(this.btnOK);
			this.panel1.Controls.Add(this.btnView);
			this.panel1.Controls.Add(this.chbShowExpiredCerts);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 243);
			this.panel1.Margin = new System.Windows.Forms.Padding(2);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(816, 59);
			this.panel1.TabIndex = 1;
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor =
				((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0x8D)))),
				((int)(((byte)(0xC5)))), ((int)(((byte)(0xE6)))));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold,
				System.Drawing.GraphicsUnit.Point, ((byte)(1)));
			this.btnCancel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0x14)))),
				((int)(((byte)(0x3D)))), ((int)(((byte)(0x5A)))));
			this.btnCancel.Location = new System.Drawing.Point(728, 25);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(78, 24);
			this.btnCancel.TabIndex = 28;
			this.btnCancel.Text = "&Storno";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// btnOK
			// 
			this.btnOK.Anchor =
				((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0x8D)))),
				((int)(((byte)(0xC5)))), ((int)(((byte)(0xE6)))));
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold,
				System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.btnOK.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0x14)))),
				((int)(((byte)(0x3D)))), ((int)(((byte)(0x5A)))));
			this.btnOK.Location = new System.Drawing.Point(644, 25);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(78, 24);
			this.btnOK.TabIndex = 27;
			this.btnOK.Text = "&OK";
			this.btnOK.UseVisualStyleBackColor = true;
			// 
			// btnView
			// 
			this.btnView.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0x8D)))),
				((int)(((byte)(0xC5)))), ((int)(((byte)(0xE6)))));
			this.btnView.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold,
				System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.btnView.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0x14)))),
				((int)(((byte)(0x3D)))), ((int)(((byte)(0x5A)))));
			this.btnView.Location = new System.Drawing.Point(10, 25);
			this.btnView.Name = "btnView";
			this.btnView.Size = new System.Drawing.Size(143, 24);
			this.btnView.TabIndex = 26;
			this.btnView.Text = "&Zobrazit certifikát";
			this.btnView.UseVisualStyleBackColor = true;
			this.btnView.Click += new System.EventHandler(this.btnView_Click);
			// 
			// chbShowExpiredCerts
			// 
			this.chbShowExpiredCerts.AutoSize = true;
			this.chbShowExpiredCerts.Location = new System.Drawing.Point(10, 5);
			this.chbShowExpiredCerts.Margin = new System.Windows.Forms.Padding(2);
			this.chbShowExpiredCerts.Name = "chbShowExpiredCerts";
			this.chbShowExpiredCerts.Size = new System.Drawing.Size(183, 17);
			this.chbShowExpiredCerts.TabIndex = 0;
			this.chbShowExpiredCerts.Text = "Zobrazovat &expirované certifikáty";
			this.chbShowExpiredCerts.UseVisualStyleBackColor = true;
			this.chbShowExpiredCerts.CheckedChanged += new System.EventHandler(this.chbShowExpiredCerts_CheckedChanged);
			// 
			// dataGridView
			// 
			this.dataGridView.AllowUserToOrderColumns = true;
			this.dataGridView.AutoGenerateColumns = false;
			this.dataGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
			this.dataGridView.BackgroundColor = System.Drawing.Color.White;
			this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[]
			{
				this.subjectDataGridViewTextBoxColumn,
				this.issuerDataGridViewTextBoxColumn, this.enhancedKeyUsageDataGridViewTextBoxColumn,
				this.friendlyNameDataGridViewTextBoxColumn, this.notAfterDataGridViewTextBoxColumn
			});
			this.dataGridView.DataSource = this.certificateCollection;
			this.dataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataGridView.Location = new System.Drawing.Point(0, 0);
			this.dataGridView.Margin = new System.Windows.Forms.Padding(2);
			this.dataGridView.MultiSelect = false;
			this.dataGridView.Name = "dataGridView";
			this.dataGridView.RowHeadersVisible = false;
			this.dataGridView.RowTemplate.Height = 24;
			this.dataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dataGridView.Size = new System.Drawing.Size(816, 243);
			this.dataGridView.StandardTab = true;
			this.dataGridView.TabIndex = 1;
			this.dataGridView.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.DataGridView_CertificateDoubleClicked);
			// 
			// subjectDataGridViewTextBoxColumn
			// 
			this.subjectDataGridViewTextBoxColumn.DataPropertyName = "SubjectCN";
			this.subjectDataGridViewTextBoxColumn.HeaderText = "Vystaveno pro";
			this.subjectDataGridViewTextBoxColumn.Name = "subjectDataGridViewTextBoxColumn";
			this.subjectDataGridViewTextBoxColumn.ReadOnly = true;
			this.subjectDataGridViewTextBoxColumn.Width = 170;
			// 
			// issuerDataGridViewTextBoxColumn
			// 
			this.issuerDataGridViewTextBoxColumn.DataPropertyName = "IssuerCN";
			this.issuerDataGridViewTextBoxColumn.HeaderText = "Vystavitel";
			this.issuerDataGridViewTextBoxColumn.Name = "issuerDataGridViewTextBoxColumn";
			this.issuerDataGridViewTextBoxColumn.ReadOnly = true;
			this.issuerDataGridViewTextBoxColumn.Width = 240;
			// 
			// enhancedKeyUsageDataGridViewTextBoxColumn
			// 
			this.enhancedKeyUsageDataGridViewTextBoxColumn.DataPropertyName = "EnhancedKeyUsage";
			dataGridViewCellStyle1.NullValue = "(Vše)";
			this.enhancedKeyUsageDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle1;
			this.enhancedKeyUsageDataGridViewTextBoxColumn.HeaderText = "Zamýšlené účely";
			this.enhancedKeyUsageDataGridViewTextBoxColumn.Name = "enhancedKeyUsageDataGridViewTextBoxColumn";
			this.enhancedKeyUsageDataGridViewTextBoxColumn.ReadOnly = true;
			this.enhancedKeyUsageDataGridViewTextBoxColumn.Width = 160;
			// 
			// friendlyNameDataGridViewTextBoxColumn
			// 
			this.friendlyNameDataGridViewTextBoxColumn.DataPropertyName = "FriendlyName";
			this.friendlyNameDataGridViewTextBoxColumn.HeaderText = "Popisný název";
			this.friendlyNameDataGridViewTextBoxColumn.Name = "friendlyNameDataGridViewTextBoxColumn";
			this.friendlyNameDataGridViewTextBoxColumn.ReadOnly = true;
			this.friendlyNameDataGridViewTextBoxColumn.Width = 110;
			// 
			// notAfterDataGridViewTextBoxColumn
			// 
			this.notAfterDataGridViewTextBoxColumn.DataPropertyName = "NotAfter";
			dataGridViewCellStyle2.Format = "d";
			dataGridViewCellStyle2.NullValue = null;
			this.notAfterDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle2;
			this.notAfterDataGridViewTextBoxColumn.HeaderText = "Datum vypršení platnosti";
			this.notAfterDataGridViewTextBoxColumn.Name = "notAfterDataGridViewTextBoxColumn";
			this.notAfterDataGridViewTextBoxColumn.ReadOnly = true;
			this.notAfterDataGridViewTextBoxColumn.Width = 130;
			// 
			// SelectCertificateFrm
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0xED)))),
				((int)(((byte)(0xF4)))), ((int)(((byte)(0xFF)))));
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(816, 302);
			this.Controls.Add(this.panel1);
			this.MaximizeBox = false;
			this.MinimumSize = new System.Drawing.Size(850, 400);
			this.Name = "SelectCertificateFrm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Výběr certifikátu pro připojení ke službě";
			this.Controls.SetChildIndex(this.panel1, 0);
			this.Controls.SetChildIndex(this.pnlContainer, 0);
			this.pnlContainer.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
