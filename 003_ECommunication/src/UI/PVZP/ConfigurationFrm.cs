/*
 * A modal dialog that hosts ConfigurationControl for one insurer code, driven by the static
 * ShowDialog. That method copies the caller's settings through an XML round trip and lets the form
 * edit only the copy. It writes the copy back to the caller's object only when the dialog closes
 * with OK. The constructor is private, so outside code can get this form only through ShowDialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using VALVIVEX.Tools.UI.Common;

using ECommunication.PVZP;
using VALVIVEX.Tools;

namespace ECommunication.UI.PVZP
{
	partial class ConfigurationFrm : FormBase
	{
		private PortalPvzpSettings _settings;
		private string _hicCode;

		private ConfigurationFrm()
		{
			InitializeComponent();
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public PortalPvzpSettings Settings
		{
			get { return _settings; }
			set { _settings = value; }
		}
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string HicCode
		{
			get { return _hicCode; }
			set { _hicCode = value; }
		}
		
		[DefaultValue(true)]
		public bool PasswordEnabled
		{
			get { return configurationControl.PasswordEnabled; }
			set { configurationControl.PasswordEnabled = value; }
		}

		/// <summary>
		/// Skips binding when the settings or the code is missing; the entry it creates lands in
		/// the copy, so a cancelled dialog adds nothing to the caller's settings.
		/// </summary>
		protected override void AfterLoad()
		{
			if(this.Settings != null && !string.IsNullOrEmpty(HicCode))
			{
				PortalPvzpSpecificSettings specificSettings = this.Settings.GetOrCreateSpecificPortalSettings(HicCode);
				configurationControl.Settings = specificSettings;
			}
		}

		/// <summary>
		/// On OK, saves the control's fields into the copy; a validation error cancels the close
		/// and shows the error, so the dialog stays open for correction.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);
			if(this.DialogResult == System.Windows.Forms.DialogResult.OK && !e.Cancel && this.Settings != null && !string.IsNullOrEmpty(HicCode))
			{
				// jen pro OK
				try
				{
					configurationControl.UpdateData();
				}
				catch(Exception ex)
				{
					e.Cancel = true;
					ShowError(ex);
				}
			}
		}

		public static DialogResult ShowDialog(IWin32Window dlgOwner, PortalPvzpSettings settings, string hicCode)
		{
			if(settings == null)
			{
				throw new ArgumentNullException("settings");
			}

			if(string.IsNullOrEmpty(hicCode))
			{
				throw new ArgumentNullException("hicCode");
			}

			// jde o šablonu -> pracuje se v kopii
			PortalPvzpSettings clonedSettings = new PortalPvzpSettings();
			clonedSettings.FromXml(settings.ToXml());

			DialogResult ret;
			using(var frm = new ConfigurationFrm())
			{
				frm.Settings = clonedSettings;
				frm.HicCode = hicCode;
				frm.PasswordEnabled = clonedSettings.AllowRememberPassword;
				ret = frm.ShowDialog(dlgOwner);
				if(ret == System.Windows.Forms.DialogResult.OK)
				{
					// promítnout změny v klonovaném objektu
					settings.FromXml(clonedSettings.ToXml());
				}
			}

			return ret;
		}
	}

	partial class ConfigurationFrm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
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
			this.configurationControl = new ECommunication.UI.PVZP.ConfigurationControl();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.pnlButtons = new System.Windows.Forms.Panel();
			this.pnlButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// configurationControl
			// 
			this.configurationControl.AutoScroll = true;
			this.configurationControl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
			this.configurationControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.configurationControl.Location = new System.Drawing.Point(0, 0);
			this.configurationControl.Margin = new System.Windows.Forms.Padding(2);
			this.configurationControl.Name = "configurationControl";
			this.configurationControl.PasswordEnabled = false;
			this.configurationControl.Size = new System.Drawing.Size(421, 281);
			this.configurationControl.TabIndex = 0;
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(262, 10);
			this.btnOK.Margin = new System.Windows.Forms.Padding(2);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(72, 24);
			this.btnOK.TabIndex = 0;
			this.btnOK.Text = "&OK";
			this.btnOK.UseVisualStyleBackColor = true;
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(339, 10);
			this.btnCancel.Margin = new System.Windows.Forms.Padding(2);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(72, 24);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "&Storno";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// pnlButtons
			// 
			this.pnlButtons.Controls.Add(this.btnCancel);
			this.pnlButtons.Controls.Add(this.btnOK);
			this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlButtons.Location = new System.Drawing.Point(0, 281);
			this.pnlButtons.Margin = new System.Windows.Forms.Padding(2);
			this.pnlButtons.Name = "pnlButtons";
			this.pnlButtons.Size = new System.Drawing.Size(421, 44);
			this.pnlButtons.TabIndex = 1;
			// 
			// ConfigurationFrm
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(421, 325);
			this.Controls.Add(this.configurationControl);
			this.Controls.Add(this.pnlButtons);
			this.HelpButton = true;
			this.MaximizeBox = false;
			this.MinimumSize = new System.Drawing.Size(437, 364);
			this.Name = "ConfigurationFrm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "eDávky - konfigurace elektronického odesílání dávek";
			this.pnlButtons.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private ConfigurationControl configurationControl;
		private Button btnOK;
		private Button btnCancel;
		private Panel pnlButtons;
	}
}
