using valvivex.eneschopenka.Tools.UI.Common;

namespace valvivex.eneschopenka.UI {
	/// <summary>
	/// Control zobrazující textový detail chyby.
	/// </summary>
	partial class CtrErrDetail {
		/// <summary>
		/// Vyžadovaná proměnná návrháře.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Uvolněte všechny používané prostředky.
		/// </summary>
		/// <param name="disposing">Hodnota true, když by se měl spravovaný prostředek odstranit; jinak false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Kód vygenerovaný pomocí Návrháře komponent

		/// <summary>
		/// Metoda vyžadovaná pro podporu Návrháře - neupravovat
		/// obsah této metody v editoru kódu.
		/// </summary>
		private void InitializeComponent() {
			this.pnlRoundView = new RoundCornerPanel();
			this.pnlUvnitrRoundView = new System.Windows.Forms.Panel();
			this.txtErrText = new System.Windows.Forms.TextBox();
			this.pnlRoundView.SuspendLayout();
			this.pnlUvnitrRoundView.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlRoundView
			// 
			this.pnlRoundView.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
			this.pnlRoundView.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
			this.pnlRoundView.BorderRadius = 12;
			this.pnlRoundView.Controls.Add(this.pnlUvnitrRoundView);
			this.pnlRoundView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlRoundView.Location = new System.Drawing.Point(0, 0);
			this.pnlRoundView.Name = "pnlRoundView";
			this.pnlRoundView.Padding = new System.Windows.Forms.Padding(7);
			this.pnlRoundView.Size = new System.Drawing.Size(649, 135);
			this.pnlRoundView.TabIndex = 0;
			// 
			// pnlUvnitrRoundView
			// 
			this.pnlUvnitrRoundView.BackColor = System.Drawing.Color.White;
			this.pnlUvnitrRoundView.Controls.Add(this.txtErrText);
			this.pnlUvnitrRoundView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlUvnitrRoundView.Location = new System.Drawing.Point(7, 7);
			this.pnlUvnitrRoundView.Name = "pnlUvnitrRoundView";
			this.pnlUvnitrRoundView.Size = new System.Drawing.Size(635, 121);
			this.pnlUvnitrRoundView.TabIndex = 0;
			// 
			// txtErrText
			// 
			this.txtErrText.BackColor = System.Drawing.Color.White;
			this.txtErrText.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtErrText.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtErrText.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.txtErrText.Location = new System.Drawing.Point(0, 0);
			this.txtErrText.Multiline = true;
			this.txtErrText.Name = "txtErrText";
			this.txtErrText.ReadOnly = true;
			this.txtErrText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtErrText.Size = new System.Drawing.Size(635, 121);
			this.txtErrText.TabIndex = 0;
			// 
			// CtrErrDetail
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this.pnlRoundView);
			this.Name = "CtrErrDetail";
			this.Size = new System.Drawing.Size(649, 135);
			this.pnlRoundView.ResumeLayout(false);
			this.pnlUvnitrRoundView.ResumeLayout(false);
			this.pnlUvnitrRoundView.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private RoundCornerPanel pnlRoundView;
		private System.Windows.Forms.Panel pnlUvnitrRoundView;
		private System.Windows.Forms.TextBox txtErrText;

	}
}
