/*
 * A fixed-caption dialog whose CtrPrubeh control fills the whole client area, while the inherited
 * pnlContainer is hidden at zero size. The form holds no data of its own: the Neschopenka record
 * and the EpnSqlClient are passed straight through to the control. On show, the base handling runs
 * first and then the control is notified. When preferences are saved or restored, the base class
 * supplies a wrapper and the control adds or reads its own settings in it.
 */
using System;
using valvivex.eneschopenka.Persistor;
using valvivex.eneschopenka.Tools.UI.Common;

namespace valvivex.eneschopenka.UI.NeschopenkaPrubeh
{
	public class NeschopenkaPrubehFrm : GraphicBaseFrm
	{
		private System.ComponentModel.IContainer components;
		private CtrPrubeh ctrPrubeh;

		private string caption = "Průběh PN";

		public NeschopenkaPrubehFrm() : base(UIHelper.FormScalingFactor)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		public override string Caption
		{
			get { return this.caption; }
		}

		public override System.Drawing.Bitmap HeaderBitmap
		{
			get	{ return Properties.Resources.HeaderColor; }
		}

		public override string Footer
		{
			get { return string.Empty; }
		}

		internal Neschopenka NeschopenkaProPrubeh
		{
			// Write-only: the form keeps no copy, so callers must set it on the control before it
			// needs the data.
			set { ctrPrubeh.NeschopenkaProPrubeh = value; }
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			this.ctrPrubeh.OnShown();
		}

		internal	EpnSqlClient EpnSqlClient
		{
			get { return ctrPrubeh.EpnSqlClient; }
			set { ctrPrubeh.EpnSqlClient = value; }
		}

		protected override FormPreferencesWrapper SaveUserPreferences()
		{
			TraceHelper.WriteLine(this, "+", "SaveUserPreferences");
			FormPreferencesWrapper pref = null;
			try
			{
				// If the base class returns null, the control's settings are neither collected nor
				// saved.
				pref = base.SaveUserPreferences();

				if (pref != null)
				{
					ctrPrubeh.SaveUserPreferences(pref);
					pref.Save();
				}
			}
			catch (Exception exc)
			{
				// The exception is logged and swallowed, so the caller may receive a wrapper that
				// was never saved.
				TraceHelper.WriteLine(this, "x", "SaveUserPreferences", exc);
			}
			TraceHelper.WriteLine(this, "-", "SaveUserPreferences");
			return pref;
		}

		protected override FormPreferencesWrapper RestoreUserPreferences()
		{
			TraceHelper.WriteLine(this, "+", "RestoreUserPreferences");
			FormPreferencesWrapper pref = null;
			try
			{
				pref = base.RestoreUserPreferences();

				if (pref != null)
				{
					// A failure here is also swallowed, leaving the control with whatever settings
					// it had reached.
					ctrPrubeh.RestoreUserPreferences(pref);
				}
			}
			catch (Exception exc)
			{
				TraceHelper.WriteLine(this, "x", "RestoreUserPreferences", exc);
			}

			TraceHelper.WriteLine(this, "-", "RestoreUserPreferences");
			return pref;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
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
			this.ctrPrubeh = new valvivex.eneschopenka.UI.NeschopenkaPrubeh.CtrPrubeh();
			this.SuspendLayout();
			// 
			// pnlContainer
			// 
			this.pnlContainer.Location = new System.Drawing.Point(893, 487);
			this.pnlContainer.Size = new System.Drawing.Size(0, 0);
			this.pnlContainer.Visible = false;
			// 
			// ctrPrubeh
			// 
			this.ctrPrubeh.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ctrPrubeh.Location = new System.Drawing.Point(0, 0);
			this.ctrPrubeh.Name = "ctrPrubeh";
			this.ctrPrubeh.Size = new System.Drawing.Size(660, 552);
			this.ctrPrubeh.TabIndex = 1;
			// 
			// NeschopenkaPrubehFrm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(660, 552);
			this.Controls.Add(this.ctrPrubeh);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.HelpButtonVisible = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(500, 400);
			this.Name = "NeschopenkaPrubehFrm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "eNeschopenka";
			this.Controls.SetChildIndex(this.pnlContainer, 0);
			this.Controls.SetChildIndex(this.ctrPrubeh, 0);
			this.ResumeLayout(false);

		}
		#endregion

	}
}
