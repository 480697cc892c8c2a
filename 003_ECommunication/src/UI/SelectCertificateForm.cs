/*
 * Lets the user pick one certificate from Certificates. The grid is bound to an inner list,
 * certificateCollection, which holds only currently valid certificates unless the expired checkbox
 * is ticked. Every refill (from the constructor, the Certificates setter or the checkbox)
 * reapplies the wish stored by SetSelectedCertificate. SelectedCertificate reads the binding's
 * current row. Closing with OK by button, Enter or double-click is refused in OnClosing while no
 * row is current. The view button, F4 and Ctrl+Enter open the system certificate dialog.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using valvivex.lib.Certificates;
using VALVIVEX.Tools.Certificates;

namespace ECommunication.UI
{
	/// <summary>
	/// Vyber certifikatu ze seznamu (podle SelectCertificateFrm z 008, na FormBase). Prosle
	/// certifikaty se ukazuji jen na zadost; preferovany certifikat se vybere po naplneni seznamu.
	/// </summary>
	internal class SelectCertificateForm : FormBase
	{
		/// <summary>
		/// The requested selection, kept apart from the grid position so it survives each clear and
		/// refill of the list.
		/// </summary>
		private ICertificateInfo _selectedCertificate;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel panel1;
		/// <summary>
		/// The grid's data source and also the BindingContext key, so currency manager lookups must
		/// use this same instance.
		/// </summary>
		private VALVIVEX.Tools.Certificates.CertificateCollection certificateCollection;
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

		public SelectCertificateForm()
		{
			InitializeComponent();
			FillInnerCertificateCollection();
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);
			// Only an OK close is blocked when no row is current.
			if (!e.Cancel && DialogResult == DialogResult.OK && SelectedCertificate == null)
			{
				e.Cancel = true;
				MessageBox.Show(this, "Certifikát musí být vybrán.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Collection of certificates to choose from; setting it refills the grid.
		/// </summary>
		public CertificateCollection Certificates
		{
			get { return _certificates; }
			set
			{
				_certificates = value;
				FillInnerCertificateCollection();
			}
		}

		private CertificateCollection _certificates;

		/// <summary>
		/// The row current in the grid binding.
		/// </summary>
		public Certificate SelectedCertificate
		{
			get
			{
				CurrencyManager currencyManager =
					(CurrencyManager)BindingContext[certificateCollection];
				// An empty list reports Position -1, so this returns null instead of touching
				// Current.
				if (currencyManager != null && currencyManager.Position >= 0 && currencyManager.Count > 0)
				{
					return currencyManager.Current as Certificate;
				}
				return null;
			}
		}

		/// <summary>
		/// Matching uses Certificate.Equals (issuer plus serial number); the wish is kept and applied
		/// again whenever the list is refilled. With no match the position is left as it is.
		/// </summary>
		public void SetSelectedCertificate(ICertificateInfo value)
		{
			_selectedCertificate = value;
			CurrencyManager currencyManager = (CurrencyManager)BindingContext[certificateCollection];
			// A null value skips the search but is still stored, so later refills leave the
			// position wherever the binding puts it.
			for (int i = 0; value != null && i < certificateCollection.Count; i++)
			{
				if (certificateCollection[i].Equals(value))
				{
					currencyManager.Position = i;
					return;
				}
			}
		}

		private void btnView_Click(object sender, EventArgs e)
		{
			try
			{
				ShowCurrentCertificate();
			}
			catch (Exception ex)
			{
				// Failures while displaying the certificate are shown to the user instead of
				// escaping the click handler.
				ShowError(this, ex);
			}
		}

		private void DataGridView_CertificateDoubleClicked(object sender, DataGridViewCellMouseEventArgs e)
		{
			// RowIndex is -1 for the column header, so double-clicking the header does not close
			// the form.
			if (e.Button == MouseButtons.Left && e.RowIndex >= 0)
			{
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		private void dataGridView_KeyDown(object sender, KeyEventArgs e)
		{
			switch (e.KeyData)
			{
				case Keys.Enter:
					e.Handled = true;
					// Close passes through OnClosing, which cancels it if no certificate is
					// current.
					DialogResult = DialogResult.OK;
					Close();
					break;
				case Keys.F4:
				// KeyData is compared as a whole, so Ctrl+Enter reaches this case rather than the
				// plain Enter case, and Shift+Enter matches neither.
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
		/// Fills the grid; expired and not yet valid certificates only when asked for.
		/// </summary>
		private void FillInnerCertificateCollection()
		{
			ICertificateInfo oldSelection = _selectedCertificate;

			// The wish was read into oldSelection before clearing, and it is applied only after
			// all rows are added, so the index search sees the final list.
			certificateCollection.Clear();

			if (Certificates != null)
			{
				foreach (Certificate certificate in Certificates)
				{
					// Both bounds are inclusive. For example, a certificate whose NotAfter was
					// yesterday is skipped unless the checkbox is ticked.
					if (chbShowExpiredCerts.Checked
						|| (certificate.NotBefore <= DateTime.Now && certificate.NotAfter >= DateTime.Now))
					{
						certificateCollection.Add(certificate);
					}
				}
			}

			SetSelectedCertificate(oldSelection);
		}

		private void ShowCurrentCertificate()
		{
			Certificate certificate = SelectedCertificate;
			if (certificate != null)
			{
				// The form's handle is passed as the owner of the system certificate window.
				X509Certificate2UI.DisplayCertificate(certificate.InnerCertificate, base.Handle);
			}
		}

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
			this.certificateCollection = new VALVIVEX.Tools.Certificates.CertificateCollection();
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
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
			this.SuspendLayout();
			// 
			// 
			this.Controls.Add(this.dataGridView);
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
			this.Name = "SelectCertificateForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Výběr certifikátu pro připojení ke službě";
			this.Controls.SetChildIndex(this.panel1, 0);
			this.Controls.SetChildIndex(this.dataGridView, 0);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
