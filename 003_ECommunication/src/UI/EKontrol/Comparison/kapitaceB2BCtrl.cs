/*
 * A WinForms user control that displays the answer to a capitation registration query sent to the
 * B2B portal. The caller passes in a response object, an exception, or both, and RefreshData
 * decides which of the two hidden-tab pages to show. It shows the error page for an exception, a
 * missing response, a non-OK status or missing capitation data; otherwise it fills the read-only
 * boxes on the normal page. When the exception is an HtmlResponseException, clicking the error
 * label opens the HTML body the server returned.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VALVIVEX.Tools;
using VALVIVEX.TypeExtensions;
using VALVIVEX.Tools.UI.Common;
using VALVIVEX.Tools.UI.WinForms.Controls.Controls;
using VALVIVEX.Tools.UI.WinForms.Controls;
using ECommunicationServer.Services.InfoRegPojKeKapitaciWebReference;
using ECommunicationServer.Services.WebReferences;
using ECommunicationServer.Services;

namespace ECommunication.UI.EKontrol.Comparison
{
	/// <summary>
	/// B2B zobrazení odpovědi na dotaz na kapitační registraci.
	/// </summary>
	internal class kapitaceB2BCtrl : UserControl
	{
		/// <summary>
		/// The last response and exception passed in; RefreshData reads both through the
		/// properties, and a non-null error wins over any response.
		/// </summary>
		private kapitacniRegistraceResponse _response;
		private Exception _error;

		private System.ComponentModel.IContainer components;
		private MultiViewTabControl tabControl;
		private System.Windows.Forms.TabPage tpNormalResponse;
		private System.Windows.Forms.TabPage tpError;
		private System.Windows.Forms.Label lblError;
		private System.Windows.Forms.TextBox txtDatumReg;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox txtNazevSZZ;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox txtICP;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox txtICZ;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox txtZkratkaZP;
		private System.Windows.Forms.TextBox txtKodZP;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox txtNazevOdb;
		private System.Windows.Forms.TextBox txtKodOdb;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.TextBox txtNazevUzPrac;
		private System.Windows.Forms.TextBox txtKodUzPrac;
		private System.Windows.Forms.Label label11;

		public kapitaceB2BCtrl()
		{
			InitializeComponent();
			// Copies the control's background to both pages so they blend in; AfterLoad repeats
			// this once the control is loaded.
			this.tpNormalResponse.BackColor = this.BackColor;
			this.tpError.BackColor = this.BackColor;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// BeginInvoke queues AfterLoad to run after the pending messages, so the colour is
			// copied again once the control has its final BackColor; design mode is skipped.
			if (!UIHelper.IsDesignMode(this))
				this.BeginInvoke(new MethodInvoker(this.AfterLoad));
		}

		private void AfterLoad()
		{
			this.tpNormalResponse.BackColor = this.BackColor;
			this.tpError.BackColor = this.BackColor;
		}

		#region properties

		/// <summary>
		/// Hidden from the designer and never serialized. Each setter refreshes at once, so setting
		/// Response and then Error redraws twice, with only the second result staying visible.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public kapitacniRegistraceResponse Response
		{
			get { return this._response; }
			set { this._response = value; this.RefreshData(); }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Exception Error
		{
			get { return this._error; }
			set { this._error = value; this.RefreshData(); }
		}

		#endregion properties



		/// <summary>
		/// Stores both values before a single refresh, so the display never briefly shows a mix of
		/// old and new state.
		/// </summary>
		public void SetResponse(kapitacniRegistraceResponse response, Exception error)
		{
			this._response = response;
			_error = error;

			this.RefreshData();
		}

		/// <summary>
		/// Zajistí znovunačtení zobrazovaných dat 
		/// </summary>
		private void RefreshData()
		{
			// The checks run in a fixed order and each one ends by selecting a page: an exception,
			// then a null response, then a non-OK status, then missing capitation data; the form
			// fields fill only when all four pass.
			if (Error != null)
			{
				this.lblError.Text = Properties.Resources.ERROR_COMMUNICATING_WITH_PORTAL_B2B_ + " " + Error.Message;
				if (Error is HtmlResponseException)
				{
					// Removing the handler before adding it keeps repeated refreshes from
					// attaching it twice, which would open the dialog twice per click.
					this.lblError.Click -= new EventHandler(lblError_Click);
					this.lblError.Click += new EventHandler(lblError_Click);
					this.lblError.Cursor = Cursors.Hand;
				}
				this.tabControl.SelectedTab = this.tpError;
				return;
			}
			if (Response == null)
			{
				this.lblError.Text = Properties.Resources.NO_RESPONSE_FROM_SERVER_RECEIVED;
				this.tabControl.SelectedTab = this.tpError;
				return;
			}
			if (Response.stavVyrizeniPozadavku != StavVyrizeniPozadavkuTyp._ok)
			{
				// The resource text serves as a format string; known status values fill it with a
				// readable resource message, and any other value fills it with its integer value.
				string error = Properties.Resources.SERVER_B2B_RETURNED_ERROR_CODE_0;
				switch (Response.stavVyrizeniPozadavku)
				{
				case StavVyrizeniPozadavkuTyp.Item0:
					error = String.Format(error, Properties.Resources.DATA_NOT_FOUND);
					break;
				case StavVyrizeniPozadavkuTyp.Item9:
					error = String.Format(error, Properties.Resources.MORE_RECORDS_FOUND);
					break;
				case StavVyrizeniPozadavkuTyp.technickaChyba:
					error = String.Format(error, Properties.Resources.TECHNICAL_ERROR);
					break;
				case StavVyrizeniPozadavkuTyp.chybaZadani:
					error = String.Format(error, Properties.Resources.DATA_ENTRY_ERROR);
					break;
				default:
					error = String.Format(error, (int)Response.stavVyrizeniPozadavku);
					break;
				}
				this.lblError.Text = error;
				this.tabControl.SelectedTab = this.tpError;
				return;
			}
			if (Response.kapitace == null)
			{
				this.lblError.Text = Properties.Resources.SERVER_B2B_RESPONSE_CONTAINS_NO_DATA;
				this.tabControl.SelectedTab = this.tpError;
				return;
			}
			this.txtICZ.Text = Response.kapitace.ICZ ?? String.Empty;
			this.txtICP.Text = Response.kapitace.ICP ?? String.Empty;
			this.txtNazevSZZ.Text = Response.kapitace.nazevSZZ ?? String.Empty;
			// When a nested object is missing, both of its boxes are cleared so values from an
			// earlier response do not stay on screen.
			if (Response.kapitace.zdravotniPojistovna == null)
			{
				this.txtKodZP.Text = String.Empty;
				this.txtZkratkaZP.Text = String.Empty;
			}
			else
			{
				this.txtKodZP.Text = Response.kapitace.zdravotniPojistovna.kod ?? String.Empty;
				this.txtZkratkaZP.Text = Response.kapitace.zdravotniPojistovna.zkratka ?? String.Empty;
			}
			if (Response.kapitace.odbornost == null)
			{
				this.txtKodOdb.Text = String.Empty;
				this.txtNazevOdb.Text = String.Empty;
			}
			else
			{
				this.txtKodOdb.Text = Response.kapitace.odbornost.kod ?? String.Empty;
				this.txtNazevOdb.Text = Response.kapitace.odbornost.nazev ?? String.Empty;
			}
			if (Response.kapitace.uzemniPracoviste == null)
			{
				this.txtKodUzPrac.Text = String.Empty;
				this.txtNazevUzPrac.Text = String.Empty;
			}
			else
			{
				this.txtKodUzPrac.Text = Response.kapitace.uzemniPracoviste.kod ?? String.Empty;
				this.txtNazevUzPrac.Text = Response.kapitace.uzemniPracoviste.nazev ?? String.Empty;
			}
			// Formatted with the current culture's short date pattern.
			this.txtDatumReg.Text = Response.kapitace.datumRegistrace.ToShortDateString();
			this.tabControl.SelectedTab = this.tpNormalResponse;

		}

		private void lblError_Click(object sender, EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				// Any exception raised here, whether from the cast or from opening the dialog, is
				// caught and shown through ShowError, and the cursor is reset afterwards.
				var ex = (HtmlResponseException)Error;
				HtmlResponseExceptionFrm.ShowDialog(this, ex.ResponseBody);
			}
			catch (Exception exc)
			{
				BaseFormTemplate<EKontrolGuiParams>.ShowError(this, exc);
			}
			Cursor.Current = Cursors.Default;
		}





		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components holds designer-created components, and it is disposed only on an explicit
			// Dispose, not from the finalizer.
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.tabControl = new MultiViewTabControl();
			this.tpNormalResponse = new System.Windows.Forms.TabPage();
			this.txtNazevUzPrac = new System.Windows.Forms.TextBox();
			this.txtKodUzPrac = new System.Windows.Forms.TextBox();
			this.label11 = new System.Windows.Forms.Label();
			this.txtNazevOdb = new System.Windows.Forms.TextBox();
			this.txtKodOdb = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.txtZkratkaZP = new System.Windows.Forms.TextBox();
			this.txtKodZP = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.txtDatumReg = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.txtNazevSZZ = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.txtICP = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.txtICZ = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.tpError = new System.Windows.Forms.TabPage();
			this.lblError = new System.Windows.Forms.Label();
			this.tabControl.SuspendLayout();
			this.tpNormalResponse.SuspendLayout();
			this.tpError.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl
			// 
			this.tabControl.Controls.Add(this.tpNormalResponse);
			this.tabControl.Controls.Add(this.tpError);
			this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl.HideTabs = true;
			this.tabControl.Location = new System.Drawing.Point(0, 0);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(360, 188);
			this.tabControl.TabIndex = 0;
			this.tabControl.TabStop = false;
			// 
			// tpNormalResponse
			// 
			this.tpNormalResponse.AutoScroll = true;
			this.tpNormalResponse.Controls.Add(this.txtNazevUzPrac);
			this.tpNormalResponse.Controls.Add(this.txtKodUzPrac);
			this.tpNormalResponse.Controls.Add(this.label11);
			this.tpNormalResponse.Controls.Add(this.txtNazevOdb);
			this.tpNormalResponse.Controls.Add(this.txtKodOdb);
			this.tpNormalResponse.Controls.Add(this.label9);
			this.tpNormalResponse.Controls.Add(this.txtZkratkaZP);
			this.tpNormalResponse.Controls.Add(this.txtKodZP);
			this.tpNormalResponse.Controls.Add(this.label7);
			this.tpNormalResponse.Controls.Add(this.txtDatumReg);
			this.tpNormalResponse.Controls.Add(this.label6);
			this.tpNormalResponse.Controls.Add(this.txtNazevSZZ);
			this.tpNormalResponse.Controls.Add(this.label5);
			this.tpNormalResponse.Controls.Add(this.txtICP);
			this.tpNormalResponse.Controls.Add(this.label4);
			this.tpNormalResponse.Controls.Add(this.txtICZ);
			this.tpNormalResponse.Controls.Add(this.label3);
			this.tpNormalResponse.Location = new System.Drawing.Point(0, 0);
			this.tpNormalResponse.Name = "tpNormalResponse";
			this.tpNormalResponse.Size = new System.Drawing.Size(360, 188);
			this.tpNormalResponse.TabIndex = 0;
			this.tpNormalResponse.Text = "Normal";
			// 
			// txtNazevUzPrac
			// 
			this.txtNazevUzPrac.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.txtNazevUzPrac.BackColor = System.Drawing.SystemColors.Info;
			this.txtNazevUzPrac.Location = new System.Drawing.Point(135, 159);
			this.txtNazevUzPrac.Name = "txtNazevUzPrac";
			this.txtNazevUzPrac.ReadOnly = true;
			this.txtNazevUzPrac.Size = new System.Drawing.Size(200, 20);
			this.txtNazevUzPrac.TabIndex = 16;
			this.txtNazevUzPrac.TabStop = false;
			// 
			// txtKodUzPrac
			// 
			this.txtKodUzPrac.BackColor = System.Drawing.SystemColors.Info;
			this.txtKodUzPrac.Location = new System.Drawing.Point(87, 159);
			this.txtKodUzPrac.Name = "txtKodUzPrac";
			this.txtKodUzPrac.ReadOnly = true;
			this.txtKodUzPrac.Size = new System.Drawing.Size(42, 20);
			this.txtKodUzPrac.TabIndex = 15;
			this.txtKodUzPrac.TabStop = false;
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(3, 162);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(78, 13);
			this.label11.TabIndex = 14;
			this.label11.Text = "Úz. pracoviště:";
			// 
			// txtNazevOdb
			// 
			this.txtNazevOdb.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.txtNazevOdb.BackColor = System.Drawing.SystemColors.Info;
			this.txtNazevOdb.Location = new System.Drawing.Point(135, 107);
			this.txtNazevOdb.Name = "txtNazevOdb";
			this.txtNazevOdb.ReadOnly = true;
			this.txtNazevOdb.Size = new System.Drawing.Size(200, 20);
			this.txtNazevOdb.TabIndex = 11;
			this.txtNazevOdb.TabStop = false;
			// 
			// txtKodOdb
			// 
			this.txtKodOdb.BackColor = System.Drawing.SystemColors.Info;
			this.txtKodOdb.Location = new System.Drawing.Point(87, 107);
			this.txtKodOdb.Name = "txtKodOdb";
			this.txtKodOdb.ReadOnly = true;
			this.txtKodOdb.Size = new System.Drawing.Size(42, 20);
			this.txtKodOdb.TabIndex = 10;
			this.txtKodOdb.TabStop = false;
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(3, 110);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(56, 13);
			this.label9.TabIndex = 9;
			this.label9.Text = "Odbornost";
			// 
			// txtZkratkaZP
			// 
			this.txtZkratkaZP.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.txtZkratkaZP.BackColor = System.Drawing.SystemColors.Info;
			this.txtZkratkaZP.Location = new System.Drawing.Point(135, 81);
			this.txtZkratkaZP.Name = "txtZkratkaZP";
			this.txtZkratkaZP.ReadOnly = true;
			this.txtZkratkaZP.Size = new System.Drawing.Size(200, 20);
			this.txtZkratkaZP.TabIndex = 8;
			this.txtZkratkaZP.TabStop = false;
			// 
			// txtKodZP
			// 
			this.txtKodZP.BackColor = System.Drawing.SystemColors.Info;
			this.txtKodZP.Location = new System.Drawing.Point(87, 81);
			this.txtKodZP.Name = "txtKodZP";
			this.txtKodZP.ReadOnly = true;
			this.txtKodZP.Size = new System.Drawing.Size(42, 20);
			this.txtKodZP.TabIndex = 7;
			this.txtKodZP.TabStop = false;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(3, 84);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(43, 13);
			this.label7.TabIndex = 6;
			this.label7.Text = "Kód ZP";
			// 
			// txtDatumReg
			// 
			this.txtDatumReg.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.txtDatumReg.BackColor = System.Drawing.SystemColors.Info;
			this.txtDatumReg.Location = new System.Drawing.Point(87, 133);
			this.txtDatumReg.Name = "txtDatumReg";
			this.txtDatumReg.ReadOnly = true;
			this.txtDatumReg.Size = new System.Drawing.Size(248, 20);
			this.txtDatumReg.TabIndex = 13;
			this.txtDatumReg.TabStop = false;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(3, 136);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(59, 13);
			this.label6.TabIndex = 12;
			this.label6.Text = "Datum reg.";
			// 
			// txtNazevSZZ
			// 
			this.txtNazevSZZ.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.txtNazevSZZ.BackColor = System.Drawing.SystemColors.Info;
			this.txtNazevSZZ.Location = new System.Drawing.Point(87, 55);
			this.txtNazevSZZ.Name = "txtNazevSZZ";
			this.txtNazevSZZ.ReadOnly = true;
			this.txtNazevSZZ.Size = new System.Drawing.Size(248, 20);
			this.txtNazevSZZ.TabIndex = 5;
			this.txtNazevSZZ.TabStop = false;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(3, 58);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(62, 13);
			this.label5.TabIndex = 4;
			this.label5.Text = "Název SZZ";
			// 
			// txtICP
			// 
			this.txtICP.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.txtICP.BackColor = System.Drawing.SystemColors.Info;
			this.txtICP.Location = new System.Drawing.Point(87, 29);
			this.txtICP.Name = "txtICP";
			this.txtICP.ReadOnly = true;
			this.txtICP.Size = new System.Drawing.Size(248, 20);
			this.txtICP.TabIndex = 3;
			this.txtICP.TabStop = false;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(3, 32);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(24, 13);
			this.label4.TabIndex = 2;
			this.label4.Text = "IČP";
			// 
			// txtICZ
			// 
			this.txtICZ.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.txtICZ.BackColor = System.Drawing.SystemColors.Info;
			this.txtICZ.Location = new System.Drawing.Point(87, 3);
			this.txtICZ.Name = "txtICZ";
			this.txtICZ.ReadOnly = true;
			this.txtICZ.Size = new System.Drawing.Size(248, 20);
			this.txtICZ.TabIndex = 1;
			this.txtICZ.TabStop = false;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(3, 6);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(24, 13);
			this.label3.TabIndex = 0;
			this.label3.Text = "IČZ";
			// 
			// tpError
			// 
			this.tpError.AutoScroll = true;
			this.tpError.Controls.Add(this.lblError);
			this.tpError.Location = new System.Drawing.Point(0, 0);
			this.tpError.Name = "tpError";
			this.tpError.Size = new System.Drawing.Size(360, 218);
			this.tpError.TabIndex = 2;
			this.tpError.Text = "Error";
			// 
			// lblError
			// 
			this.lblError.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblError.Location = new System.Drawing.Point(0, 0);
			this.lblError.Name = "lblError";
			this.lblError.Size = new System.Drawing.Size(360, 218);
			this.lblError.TabIndex = 0;
			this.lblError.Text = "placeholder";
			this.lblError.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// kapitaceB2BCtrl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.tabControl);
			this.Name = "kapitaceB2BCtrl";
			this.Size = new System.Drawing.Size(360, 188);
			this.tabControl.ResumeLayout(false);
			this.tpNormalResponse.ResumeLayout(false);
			this.tpNormalResponse.PerformLayout();
			this.tpError.ResumeLayout(false);
			this.ResumeLayout(false);

		}



		#endregion
	}
}
