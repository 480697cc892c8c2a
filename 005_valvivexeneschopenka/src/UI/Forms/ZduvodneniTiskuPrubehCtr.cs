/*
 * Progress panel for a print run: the host sets StavMaximum, then raises StavValue once per item,
 * and each set redraws the bar and the counter label. The cancel button sets isCanceled, which the
 * host polls between items.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace valvivex.eNeschopenka.UI.Forms
{
	public class ZduvodneniTiskuPrubehCtr : UserControl
	{
		private const string c_labelInfo = "Probíhá tisk protokolu {0} z {1}";

		private System.ComponentModel.IContainer components;
		private Button btnCancel;
		private Label lblCounter;
		private ProgressBar pbPrubeh;

		/// <summary>
		/// Reset to false on Load; after a click it stays true, and the button stays disabled.
		/// </summary>
		public bool isCanceled { get; private set; }

		public ZduvodneniTiskuPrubehCtr()
		{
			InitializeComponent();
		}

		public int StavMaximum
		{
			get
			{
				return this.pbPrubeh.Maximum;
			}
			set
			{
				this.pbPrubeh.Maximum = value;
				this.lblCounter.Text = String.Format(c_labelInfo, StavValue, value);
				this.lblCounter.Refresh();
			}
		}

		public int StavValue
		{
			get
			{
				return this.pbPrubeh.Value;
			}
			set
			{
				this.pbPrubeh.Value = value;
				this.pbPrubeh.Refresh();
				this.lblCounter.Text = String.Format(c_labelInfo, value, StavMaximum);
				this.lblCounter.Refresh();
				// Pumps pending messages, so a click on the cancel button is handled while the
				// host loops on the UI thread.
				Application.DoEvents();
			}
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			this.btnCancel.Enabled = false;
			this.isCanceled = true;
		}

		private void ZduvodneniTiskuPrubehCtr_Load(object sender, EventArgs e)
		{
			this.isCanceled = false;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.btnCancel = new Button();
			this.pbPrubeh = new ProgressBar();
			this.lblCounter = new Label();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = AnchorStyles.Right;
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(210, 112);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(186, 27);
			this.btnCancel.TabIndex = 13;
			this.btnCancel.Text = "Přerušit tisk";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
			// 
			// pbPrubeh
			// 
			this.pbPrubeh.Anchor = AnchorStyles.Left | AnchorStyles.Right;
			this.pbPrubeh.Location = new Point(35, 84);
			this.pbPrubeh.Name = "pbPrubeh";
			this.pbPrubeh.Size = new Size(361, 22);
			this.pbPrubeh.TabIndex = 14;
			// 
			// lblCounter
			// 
			this.lblCounter.Anchor = AnchorStyles.Left;
			this.lblCounter.AutoSize = true;
			this.lblCounter.Location = new Point(33, 65);
			this.lblCounter.Name = "lblCounter";
			this.lblCounter.Size = new Size(153, 13);
			this.lblCounter.TabIndex = 15;
			this.lblCounter.Text = c_labelInfo;
			// 
			// ZduvodneniTiskuPrubehCtr
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.lblCounter);
			this.Controls.Add(this.pbPrubeh);
			this.Controls.Add(this.btnCancel);
			this.Name = "ZduvodneniTiskuPrubehCtr";
			this.Size = new Size(443, 205);
			this.Load += new EventHandler(this.ZduvodneniTiskuPrubehCtr_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
