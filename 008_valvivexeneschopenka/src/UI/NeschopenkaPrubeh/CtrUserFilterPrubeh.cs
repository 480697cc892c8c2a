/*
 * A small WinForms filter panel with a "deleted too" checkbox and a reload button. Toggling the
 * checkbox starts or restarts a 3000 ms timer. Its tick, or a direct button click, stops the timer
 * and raises CtrFilterSet_LoadClick so the host can read DeletedChecked and reload.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace valvivex.eneschopenka.UI.NeschopenkaPrubeh
{
	public class CtrUserFilterPrubeh : UserControl
	{
		public CtrUserFilterPrubeh()
		{
			InitializeComponent();
			// Stays false while InitializeComponent builds the controls, so changes made during
			// setup trigger nothing.
			reactEvents = true;
		}

		public event EventHandler CtrFilterSet_LoadClick;
		private bool reactEvents;
		private IContainer components;
		private Button btnLoad;
		private Timer timer1;
		private CheckBox chbDeleted;
		private Label lblNadpis;
		private ToolTip toolTip1;

		private void btnLoad_Click(object sender, EventArgs e)
		{
			// Cancelling a pending countdown keeps a manual click from being followed by a second,
			// timed reload.
			timer1.Enabled = false;
			if (CtrFilterSet_LoadClick != null)
				CtrFilterSet_LoadClick(this, e);
		}

		protected virtual void OnFilterConditionChanged(EventArgs e)
		{
			if (UIHelper.IsDesignMode(this))
				return;

			if (reactEvents)
			{
				if (!timer1.Enabled)
				{
					timer1.Enabled = true;
				}
				else
				{
					// Restarting resets the elapsed time, so three changes one second apart give a
					// single reload 3 seconds after the last one.
					timer1.Stop();
					timer1.Start();
				}
			}
		}

		private void timer1_Tick(object sender, EventArgs e)
		{
			timer1.Enabled = false;
			btnLoad_Click(sender, e);
		}

		internal bool DeletedChecked
		{
			get { return chbDeleted.Checked; }
		}

		private void chbDeleted_CheckedChanged(object sender, System.EventArgs e)
		{
			if (UIHelper.IsDesignMode(this))
				return;

			// A hidden or disabled panel ignores checkbox changes and does not schedule a reload.
			if (this.Visible && this.Enabled && reactEvents)
				OnFilterConditionChanged(new EventArgs());
		}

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
			components = new System.ComponentModel.Container();
			btnLoad = new Button();
			timer1 = new Timer(components);
			chbDeleted = new CheckBox();
			lblNadpis = new Label();
			toolTip1 = new ToolTip(components);
			SuspendLayout();
			// 
			// btnLoad
			// 
			btnLoad.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			btnLoad.BackColor = Color.White;
			btnLoad.BackgroundImageLayout = ImageLayout.Center;
			btnLoad.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Bold);
			btnLoad.ForeColor = Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(61)))), ((int)(((byte)(90)))));
			btnLoad.Image = Properties.Resources.Refresh;
			btnLoad.Location = new Point(66, 49);
			btnLoad.Name = "btnLoad";
			btnLoad.Size = new Size(29, 24);
			btnLoad.TabIndex = 13;
			toolTip1.SetToolTip(btnLoad, "Znovu načíst záznamy z databáze");
			btnLoad.UseVisualStyleBackColor = false;
			btnLoad.Click += btnLoad_Click;
			// 
			// timer1
			// 
			timer1.Interval = 3000;
			timer1.Tick += timer1_Tick;
			// 
			// chbDeleted
			// 
			chbDeleted.AutoSize = true;
			chbDeleted.Location = new Point(5, 25);
			chbDeleted.Name = "chbDeleted";
			chbDeleted.Size = new Size(89, 17);
			chbDeleted.TabIndex = 12;
			chbDeleted.Text = "Též smazané";
			toolTip1.SetToolTip(chbDeleted, "Nastavit podmínky pro zobrazení jen některých neschopenek");
			chbDeleted.UseVisualStyleBackColor = true;
			chbDeleted.CheckedChanged += chbDeleted_CheckedChanged;
			// 
			// lblNadpis
			// 
			lblNadpis.AutoSize = true;
			lblNadpis.Font = new Font("Arial", 9F, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Point, ((byte)(238)));
			lblNadpis.ForeColor = Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(160)))));
			lblNadpis.Location = new Point(4, 2);
			lblNadpis.Name = "lblNadpis";
			lblNadpis.Size = new Size(61, 15);
			lblNadpis.TabIndex = 14;
			lblNadpis.Text = "Omezení:";
			// 
			// CtrUserFilterPrubeh
			// 
			AutoScaleMode = AutoScaleMode.Inherit;
			Controls.Add(lblNadpis);
			Controls.Add(chbDeleted);
			Controls.Add(btnLoad);
			Name = "CtrUserFilter";
			Size = new Size(103, 349);
			ResumeLayout(false);
			PerformLayout();
		}
		#endregion Component Designer generated code
	}
}
