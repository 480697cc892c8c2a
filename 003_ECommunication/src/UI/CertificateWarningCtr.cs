/*
 * Displays one certificate warning as a bold red line, an optional detail line and an optional
 * more-info link, and reports clicks on the text to subscribers. SetWarning fills the labels and
 * hides the ones that have no text. Clicks on the warning or the detail raise WarningClick with
 * the stored warning, while the link opens its URL. Errors in these handlers are shown through the
 * shared error dialog instead of escaping.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using VALVIVEX.Tools.Certificates;
using ECommunication.Properties;
using VALVIVEX.Tools.Exceptions;
using VALVIVEX.Tools.Helpers;
using VALVIVEX.Tools.UI.Common;

namespace ECommunication.UI
{
	public class CertificateWarningCtr : UserControl
	{
		private CertificateWarning _warning = null;

		public CertificateWarningCtr()
		{
			InitializeComponent();
		}

		public void SetWarning(CertificateWarning warning)
		{
			// warning must not be null, because its properties are read right after this.
			_warning = warning;

			try
			{
				SuspendLayout();
				
				this.labWarning.Text = warning.Warning;

				if (!string.IsNullOrEmpty(warning.WarningDetail))
				{
					this.labDetailText.Text = warning.WarningDetail;
					this.labDetailText.Visible = true;
				}
				else
				{
					this.labDetailText.Visible = false;
				}

				if (!string.IsNullOrEmpty(warning.MoreInfoUrl))
				{
					this.lnkMoreInfo.Tag = warning.MoreInfoUrl;
					this.lnkMoreInfo.Visible = true;
				}
				else
				{
					this.lnkMoreInfo.Visible = false;
				}

				// The lowest visible element gets a 5-pixel bottom padding so the block keeps a
				// gap beneath it. For example, with no detail and no link, labWarning receives it.
				if (this.lnkMoreInfo.Visible)
				{
					this.lnkMoreInfo.Padding = new Padding(
						this.lnkMoreInfo.Padding.Left,
						this.lnkMoreInfo.Padding.Top,
						this.lnkMoreInfo.Padding.Right,
						5);
				}
				else if (this.labDetailText.Visible)
				{
					this.labDetailText.Padding = new Padding(
						this.labDetailText.Padding.Left,
						this.labDetailText.Padding.Top,
						this.labDetailText.Padding.Right,
						5);
				}
				else
				{
					this.labWarning.Padding = new Padding(
						this.labWarning.Padding.Left,
						this.labWarning.Padding.Top,
						this.labWarning.Padding.Right,
						5);
				}
			}
			finally
			{
				ResumeLayout();
			}
		}

		protected virtual void OnWarningClick()
		{
			if (WarningClick != null)
				WarningClick(this, new CertificateWarningsEventArgs() { Warnings=new CertificateWarning[] {_warning} });
		}

		public event EventHandler<CertificateWarningsEventArgs> WarningClick;

		private void labWarning_Click(object sender, EventArgs e)
		{
			try
			{
				OnWarningClick();
			}
			catch (Exception exc)
			{
				BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, exc);
			}
		}

		private void labDetailText_Click(object sender, EventArgs e)
		{
			try
			{
				OnWarningClick();
			}
			catch (Exception exc)
			{
				BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, exc);
			}
		}

		private void lnkMoreInfo_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;

				// Tag holds the URL set in SetWarning; the link is visible only when a URL was
				// given.
				ShellHelper.OpenUrl(this.lnkMoreInfo.Tag.ToString());
			}
			catch (Exception exc)
			{
				BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, exc);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		#region Component Designer generated code

		private IContainer components;
		private AutoSizeLabel labWarning;
		private AutoSizeLabel labDetailText;
		private LinkLabel lnkMoreInfo;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Controls are added in reverse order because the last one added is docked topmost, so
		/// labWarning sits above the detail line and the link.
		/// </summary>
		private void InitializeComponent()
		{
			this.labWarning = new AutoSizeLabel();
			this.labDetailText = new AutoSizeLabel();
			this.lnkMoreInfo = new LinkLabel();
			this.SuspendLayout();
			// 
			// labWarning
			// 
			this.labWarning.AutoEllipsis = true;
			this.labWarning.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.labWarning.Cursor = Cursors.Hand;
			this.labWarning.Dock = DockStyle.Top;
			this.labWarning.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
			this.labWarning.ForeColor = Color.FromArgb(200, 0, 0);
			this.labWarning.Location = new Point(0, 0);
			this.labWarning.Name = "labWarning";
			this.labWarning.Size = new Size(325, 13);
			this.labWarning.TabIndex = 0;
			this.labWarning.Text = "Warning text";
			this.labWarning.TextAlign = ContentAlignment.MiddleLeft;
			this.labWarning.Click += new EventHandler(this.labWarning_Click);
			// 
			// labDetailText
			// 
			this.labDetailText.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.labDetailText.Cursor = Cursors.Hand;
			this.labDetailText.Dock = DockStyle.Top;
			this.labDetailText.ForeColor = Color.SaddleBrown;
			this.labDetailText.Location = new Point(0, 13);
			this.labDetailText.Name = "labDetailText";
			this.labDetailText.Padding = new Padding(10, 0, 0, 0);
			this.labDetailText.Size = new Size(325, 13);
			this.labDetailText.TabIndex = 2;
			this.labDetailText.Text = "Detail text";
			this.labDetailText.Click += new EventHandler(this.labDetailText_Click);
			// 
			// lnkMoreInfo
			// 
			this.lnkMoreInfo.AutoEllipsis = true;
			this.lnkMoreInfo.Dock = DockStyle.Top;
			this.lnkMoreInfo.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Italic | FontStyle.Underline, GraphicsUnit.Point, ((byte)(238)));
			this.lnkMoreInfo.Location = new Point(0, 26);
			this.lnkMoreInfo.Name = "lnkMoreInfo";
			this.lnkMoreInfo.Padding = new Padding(10, 0, 0, 5);
			this.lnkMoreInfo.Size = new Size(325, 19);
			this.lnkMoreInfo.TabIndex = 3;
			this.lnkMoreInfo.TabStop = true;
			this.lnkMoreInfo.Text = "Více informací ...";
			this.lnkMoreInfo.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkMoreInfo_LinkClicked);
			// 
			// CertificateWarningCtr
			// 
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.BackColor = Color.Transparent;
			this.Controls.Add(this.lnkMoreInfo);
			this.Controls.Add(this.labDetailText);
			this.Controls.Add(this.labWarning);
			this.Name = "CertificateWarningCtr";
			this.Size = new Size(325, 62);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
