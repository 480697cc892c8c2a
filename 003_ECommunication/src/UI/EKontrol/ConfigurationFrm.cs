/*
 * Dialog that edits a cloned copy of ClientSettings, choosing between direct communication through
 * the local server control and communication through a gateway server. Setting Configuration
 * clones the given settings and keeps the original for comparison. Control events write the user's
 * choices into the working copy and call RefreshData to bring the controls back in line. On
 * closing with OK, CheckValues validates the copy and cancels the close if it fails; any other
 * close asks for confirmation when the copy differs from the original.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ECommunication.EKontrol;
using ECommunicationServer;
using ECommunication.Properties;

namespace ECommunication.UI.EKontrol
{
	internal class ConfigurationFrm : EKontrolGraphicForm
	{
		#region Private Fields

		/// <summary>
		/// Working copy that every control edits; the getter creates a default one when it is null.
		/// </summary>
		private ClientSettings _configuration;
		
		/// <summary>
		/// Instance passed to the setter, possibly null, which this form never writes to; OnClosing
		/// compares the working copy against it to detect unsaved edits.
		/// </summary>
		private ClientSettings _originalConfiguration;

		/// <summary>
		/// True while RefreshData is pushing values into controls.
		/// </summary>
		private bool _refreshingData;

		private IContainer components;
		private Panel pnlButtons;
		private Button btnCancel;
		private Button btnOK;
		private ServerConfigurationCtrl serverConfigurationCtrl;
		private Panel pnlContent;
		private RadioButton rbCommunicateLocally;
		private Panel pnlGatewaySettings;
		private RadioButton rbUseGateway;
		private RoundCornerPanel pnlGatewaySettingsInner;
		private TextBox txtServerName;
		private Label lblServerName;
		private Button btnServerConfiguration;
		private Button btnConnectivityTest;
		private CheckBox chbValvivexServer;

		#endregion

		#region Constructors

		/// <summary>
		/// The getter supplies a default ClientSettings here, so the controls show defaults until
		/// Configuration is assigned.
		/// </summary>
		public ConfigurationFrm()
		{
			InitializeComponent();
			
			RefreshData();
		}

		#endregion
			
		#region Public Properties

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ClientSettings Configuration
		{
			get
			{
				// Because of this lazy creation, Configuration never returns null, even after null
				// was assigned.
				if (_configuration == null)
				{
					_configuration = new ClientSettings();
                }

				return _configuration;
			}
			set
			{
				_originalConfiguration = value;
                
				if (value != null)
				{
					_configuration = value.Clone();
				}
				else
				{
					_configuration = null;
				}

				RefreshData();
			}
		}

		#endregion

		#region Protected Methods

		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);

			if (!e.Cancel)
			{
				if (this.DialogResult != DialogResult.OK)
				{
					// Any edit to the working copy triggers the warning. The default button is No,
					// so pressing Enter keeps the dialog open.
					if (!this.Configuration.Equals(_originalConfiguration))
					{
						if (MessageBox.Show(
							this, Resources.REALLY_WANT_TO_QUIT_WITHOUT_SAVING_QUESTION, 
							Resources.WARNING, 
							MessageBoxButtons.YesNo, 
							MessageBoxIcon.Warning, 
							MessageBoxDefaultButton.Button2) != DialogResult.Yes)
						{
							e.Cancel = true;

							return;
						}
					}
				}
				else
				{
					// CheckValues has already shown its message, so this only keeps the dialog
					// open.
					if (!CheckValues())
					{
						e.Cancel = true;	
					}
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// On failure, shows one message, focuses the control concerned and returns false. The
		/// branches exclude each other, so at most one problem is reported per call.
		/// </summary>
		private bool CheckValues()
		{
			bool valuesCorrect = true;
			
			if (this.Configuration.CommunicationSettings.UseGateway)
			{
				// When the gateway is the VALVIVEX server, the name is taken from module settings, so
				// the typed name is not validated.
				if (!this.Configuration.CommunicationSettings.GatewayIsValvivexServer)
				{
					if (String.IsNullOrEmpty(this.Configuration.CommunicationSettings.GatewayServer))
					{
						MessageBox.Show(this, Resources.GATEWAY_SERVER_IS_REQUIRED, Resources.ERROR,
							MessageBoxButtons.OK, MessageBoxIcon.Error);

						txtServerName.Focus();
						valuesCorrect = false;
					}
					else
					{
						// A name such as "server-1.local" has no character outside the allowed set
						// and goes on to the period check. A name containing ':' or '/' passes
						// only if it is a well-formed absolute URI.
						if (Regex.IsMatch(this.Configuration.CommunicationSettings.GatewayServer, @"[^0-9a-zA-Z.-]"))
						{
							if (!Uri.IsWellFormedUriString(this.Configuration.CommunicationSettings.GatewayServer, UriKind.Absolute))
							{
								MessageBox.Show(this, Resources.SERVER_NAME_CONTAINS_INVALID_CHARACTERS, Resources.ERROR,
									MessageBoxButtons.OK, MessageBoxIcon.Error);

								txtServerName.Focus();
								valuesCorrect = false;
							}
						}
						else
						{
							// Rejects names such as ".server" or "server."; the empty name was
							// already handled above.
							if (this.Configuration.CommunicationSettings.GatewayServer.StartsWith(".") || this.Configuration.CommunicationSettings.GatewayServer.EndsWith("."))
							{
								MessageBox.Show(this, Resources.SERVER_NAME_CANNOT_BEGIN_OR_END_WITH_PERIOD, Resources.ERROR,
									MessageBoxButtons.OK, MessageBoxIcon.Error);

								txtServerName.Focus();
								valuesCorrect = false;
							}
						}
					}
				}
			}
			else
			{
				// In local mode a missing certificate only warns; answering Yes accepts the values
				// anyway.
				if (this.Configuration.CommunicationSettings.LocalServerSettings.AuthenticationCertificateInfo == null)
				{
					if (MessageBox.Show(this, Resources.AUTHENTICATION_CERTIFICATE_MISSING_WARNING, Resources.WARNING, 
						MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
					{
						serverConfigurationCtrl.Focus();
						valuesCorrect = false;
					}
				}
			}

			return valuesCorrect;
		}

		private void RefreshData()
		{
			// Setting Checked on the radio buttons and the checkbox below raises their
			// CheckedChanged handlers, which call back into this method. The flag stops that
			// recursion and keeps chbValvivexServer_CheckedChanged from writing half-loaded values into
			// the configuration.
			if (!_refreshingData)
			{
				try
				{
					_refreshingData = true;
					
					serverConfigurationCtrl.Configuration = this.Configuration.CommunicationSettings.LocalServerSettings;
					serverConfigurationCtrl.UsesTestUrls = EKontrolModuleSettings.Instance.LocalServerUsesTestUrls;

					if (this.Configuration.CommunicationSettings.UseGateway)
					{
						// Setting this raises RadioButton_CheckedChanged, which writes UseGateway
						// from rbUseGateway.Checked; that matches the value shown, and its
						// RefreshData call returns at once.
						rbUseGateway.Checked = true;
						
						pnlGatewaySettings.Enabled = true;
						serverConfigurationCtrl.Enabled = false;
					}
					else
					{
						rbCommunicateLocally.Checked = true;
						
						serverConfigurationCtrl.Enabled = true;
						pnlGatewaySettings.Enabled = false;
					}

					// With no VALVIVEX server in the module settings, the flag is cleared in the
					// working copy as well as in the UI, so the server name below comes from the
					// configuration.
					if (EKontrolModuleSettings.Instance.ValvivexServer == null)
					{
						chbValvivexServer.Enabled = false;
						chbValvivexServer.Checked = false;
						this.Configuration.CommunicationSettings.GatewayIsValvivexServer = false;
					}
					else
					{
						chbValvivexServer.Enabled = true;
						chbValvivexServer.Checked = this.Configuration.CommunicationSettings.GatewayIsValvivexServer;
					}

					// The checkbox decides where the displayed name comes from: the module's
					// VALVIVEX server or the configured GatewayServer.
					if (chbValvivexServer.Checked)
					{
						txtServerName.Enabled = false;
						
						if (EKontrolModuleSettings.Instance.ValvivexServer != null)
						{
							txtServerName.Text = EKontrolModuleSettings.Instance.ValvivexServer.ServerName;
						}
						else
						{
							txtServerName.Text = String.Empty;
						}
					}
					else
					{
						txtServerName.Enabled = true;
						txtServerName.Text = this.Configuration.CommunicationSettings.GatewayServer;
					}
				}
				finally
				{
					// Cleared in finally so an exception from a control setter cannot leave every
					// later refresh skipped.
					_refreshingData = false;
				}
			}
		}

		private void RadioButton_CheckedChanged(object sender, EventArgs e)
		{
			RadioButton rb = sender as RadioButton;

			if (rb != null)
			{
				// A switch raises CheckedChanged on both buttons; only the newly checked one
				// updates the configuration, so the update runs once.
				if (rb.Checked)
				{
					this.Configuration.CommunicationSettings.UseGateway = rbUseGateway.Checked;

					RefreshData();
				}
			}
		}

		private void txtServerName_Validated(object sender, EventArgs e)
		{
			// Stored trimmed when focus leaves the box; RefreshData then shows the trimmed text.
			this.Configuration.CommunicationSettings.GatewayServer = txtServerName.Text.Trim();
			
			RefreshData();
		}

		private void chbValvivexServer_CheckedChanged(object sender, EventArgs e)
		{
			// Ignores changes made by RefreshData itself.
			if (!_refreshingData)
			{
				this.Configuration.CommunicationSettings.GatewayIsValvivexServer = chbValvivexServer.Checked;

				RefreshData();
			}
		}

		private void btnConnectivityTest_Click(object sender, EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;

			try
			{
				// Validation runs first, so the test never uses a missing or malformed gateway
				// name.
				if (CheckValues())
				{
					TestConnectivity();
				}
			}
			catch (Exception ex)
			{
				this.ShowError(ex);
			}

			Cursor.Current = Cursors.Default;
		}

		private void btnServerConfiguration_Click(object sender, EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;

			try
			{
				if (CheckValues())
				{
					ConfigureServer();
				}
			}
			catch (Exception ex)
			{
				this.ShowError(ex);
			}
			
			Cursor.Current = Cursors.Default;
		}

		private void TestConnectivity()
		{
			// The context is built from the working copy, so unsaved edits are what gets tested.
			var ctx = EKontrolModuleSettings.Instance.CreateClientContext(this.Configuration.CommunicationSettings);
			String result = null;
			
			// Test runs inside AuthHelper.PromptForCredentialsOnAuthFailure with this form as
			// owner; result stays null if the callback does not complete.
			AuthHelper.PromptForCredentialsOnAuthFailure(this, ctx, () =>
			{
				result = ctx.Test();
			});

			// Only the exact reply "Test OK" shows the success message; any other reply shows
			// nothing here.
			if (result == "Test OK")
			{
				MessageBox.Show(this, Resources.CONNECTION_TEST_SUCCESSFUL, Resources.INFORMATION,
					MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		private void ConfigureServer()
		{
			// Receives the working copy's communication settings, so it sees the current unsaved
			// edits.
			EKontrolStarter.ShowGatewayConfiguration(
				this, this.Configuration.CommunicationSettings);
		}

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// The designer checks rbCommunicateLocally and chbValvivexServer, but RefreshData
		/// overwrites both in the constructor. Controls docked Top stack in reverse order of
		/// adding, which puts rbCommunicateLocally topmost.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ConfigurationFrm));
			this.pnlButtons = new Panel();
			this.btnCancel = new Button();
			this.btnOK = new Button();
			this.serverConfigurationCtrl = new ServerConfigurationCtrl();
			this.pnlContent = new Panel();
			this.pnlGatewaySettings = new Panel();
			this.pnlGatewaySettingsInner = new RoundCornerPanel();
			this.chbValvivexServer = new CheckBox();
			this.btnConnectivityTest = new Button();
			this.btnServerConfiguration = new Button();
			this.txtServerName = new TextBox();
			this.lblServerName = new Label();
			this.rbUseGateway = new RadioButton();
			this.rbCommunicateLocally = new RadioButton();
			this.pnlButtons.SuspendLayout();
			this.pnlContent.SuspendLayout();
			this.pnlGatewaySettings.SuspendLayout();
			this.pnlGatewaySettingsInner.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlButtons
			// 
			this.pnlButtons.Controls.Add(this.btnCancel);
			this.pnlButtons.Controls.Add(this.btnOK);
			this.pnlButtons.Dock = DockStyle.Bottom;
			this.pnlButtons.Location = new Point(0, 418);
			this.pnlButtons.Margin = new Padding(2);
			this.pnlButtons.Name = "pnlButtons";
			this.pnlButtons.Size = new Size(566, 44);
			this.pnlButtons.TabIndex = 1;
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(484, 10);
			this.btnCancel.Margin = new Padding(2);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(72, 24);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "&Storno";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// btnOK
			// 
			this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnOK.DialogResult = DialogResult.OK;
			this.btnOK.Location = new Point(407, 10);
			this.btnOK.Margin = new Padding(2);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new Size(72, 24);
			this.btnOK.TabIndex = 0;
			this.btnOK.Text = "&OK";
			this.btnOK.UseVisualStyleBackColor = true;
			// 
			// serverConfigurationCtrl
			// 
			this.serverConfigurationCtrl.AutoSize = true;
			this.serverConfigurationCtrl.BackColor = Color.FromArgb(237, 244, 255);
			this.serverConfigurationCtrl.Dock = DockStyle.Top;
			this.serverConfigurationCtrl.Location = new Point(10, 34);
			this.serverConfigurationCtrl.Margin = new Padding(2);
			this.serverConfigurationCtrl.Name = "serverConfigurationCtrl";
			this.serverConfigurationCtrl.Padding = new Padding(5);
			this.serverConfigurationCtrl.Size = new Size(546, 235);
			this.serverConfigurationCtrl.TabIndex = 1;
			// 
			// pnlContent
			// 
			this.pnlContent.AutoScroll = true;
			this.pnlContent.Controls.Add(this.pnlGatewaySettings);
			this.pnlContent.Controls.Add(this.rbUseGateway);
			this.pnlContent.Controls.Add(this.serverConfigurationCtrl);
			this.pnlContent.Controls.Add(this.rbCommunicateLocally);
			this.pnlContent.Dock = DockStyle.Fill;
			this.pnlContent.Location = new Point(0, 0);
			this.pnlContent.Name = "pnlContent";
			this.pnlContent.Padding = new Padding(10);
			this.pnlContent.Size = new Size(566, 418);
			this.pnlContent.TabIndex = 0;
			// 
			// pnlGatewaySettings
			// 
			this.pnlGatewaySettings.Controls.Add(this.pnlGatewaySettingsInner);
			this.pnlGatewaySettings.Dock = DockStyle.Top;
			this.pnlGatewaySettings.Enabled = false;
			this.pnlGatewaySettings.Location = new Point(10, 293);
			this.pnlGatewaySettings.Name = "pnlGatewaySettings";
			this.pnlGatewaySettings.Padding = new Padding(5);
			this.pnlGatewaySettings.Size = new Size(546, 116);
			this.pnlGatewaySettings.TabIndex = 3;
			// 
			// pnlGatewaySettingsInner
			// 
			this.pnlGatewaySettingsInner.BackColor = Color.White;
			this.pnlGatewaySettingsInner.BorderColor = Color.FromArgb(141, 197, 230);
			this.pnlGatewaySettingsInner.Controls.Add(this.chbValvivexServer);
			this.pnlGatewaySettingsInner.Controls.Add(this.btnConnectivityTest);
			this.pnlGatewaySettingsInner.Controls.Add(this.btnServerConfiguration);
			this.pnlGatewaySettingsInner.Controls.Add(this.txtServerName);
			this.pnlGatewaySettingsInner.Controls.Add(this.lblServerName);
			this.pnlGatewaySettingsInner.Dock = DockStyle.Top;
			this.pnlGatewaySettingsInner.Location = new Point(5, 5);
			this.pnlGatewaySettingsInner.Name = "pnlGatewaySettingsInner";
			this.pnlGatewaySettingsInner.Size = new Size(536, 100);
			this.pnlGatewaySettingsInner.TabIndex = 0;
			// 
			// chbValvivexServer
			// 
			this.chbValvivexServer.AutoSize = true;
			this.chbValvivexServer.Checked = true;
			this.chbValvivexServer.CheckState = CheckState.Checked;
			this.chbValvivexServer.Location = new Point(20, 47);
			this.chbValvivexServer.Name = "chbValvivexServer";
			this.chbValvivexServer.Size = new Size(84, 17);
			this.chbValvivexServer.TabIndex = 3;
			this.chbValvivexServer.Text = "VALVIVEX Server";
			this.chbValvivexServer.UseVisualStyleBackColor = true;
			this.chbValvivexServer.CheckedChanged += new EventHandler(this.chbValvivexServer_CheckedChanged);
			// 
			// btnConnectivityTest
			// 
			this.btnConnectivityTest.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.btnConnectivityTest.Location = new Point(454, 12);
			this.btnConnectivityTest.Name = "btnConnectivityTest";
			this.btnConnectivityTest.Size = new Size(45, 23);
			this.btnConnectivityTest.TabIndex = 2;
			this.btnConnectivityTest.Text = "Test...";
			this.btnConnectivityTest.UseVisualStyleBackColor = true;
			this.btnConnectivityTest.Click += new EventHandler(this.btnConnectivityTest_Click);
			// 
			// btnServerConfiguration
			// 
			this.btnServerConfiguration.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.btnServerConfiguration.Image = (Image)resources.GetObject("btnServerConfiguration.Image");
			this.btnServerConfiguration.Location = new Point(333, 41);
			this.btnServerConfiguration.Name = "btnServerConfiguration";
			this.btnServerConfiguration.Size = new Size(166, 26);
			this.btnServerConfiguration.TabIndex = 4;
			this.btnServerConfiguration.Text = "Administrace brány...";
			this.btnServerConfiguration.TextImageRelation = TextImageRelation.ImageBeforeText;
			this.btnServerConfiguration.UseVisualStyleBackColor = true;
			this.btnServerConfiguration.Click += new EventHandler(this.btnServerConfiguration_Click);
			// 
			// txtServerName
			// 
			this.txtServerName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.txtServerName.Location = new Point(102, 14);
			this.txtServerName.Name = "txtServerName";
			this.txtServerName.Size = new Size(346, 20);
			this.txtServerName.TabIndex = 1;
			this.txtServerName.Validated += new EventHandler(this.txtServerName_Validated);
			// 
			// lblServerName
			// 
			this.lblServerName.AutoSize = true;
			this.lblServerName.Location = new Point(17, 17);
			this.lblServerName.Name = "lblServerName";
			this.lblServerName.Size = new Size(79, 13);
			this.lblServerName.TabIndex = 0;
			this.lblServerName.Text = "Název serveru:";
			// 
			// rbUseGateway
			// 
			this.rbUseGateway.Dock = DockStyle.Top;
			this.rbUseGateway.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 238);
			this.rbUseGateway.Location = new Point(10, 269);
			this.rbUseGateway.Name = "rbUseGateway";
			this.rbUseGateway.Size = new Size(546, 24);
			this.rbUseGateway.TabIndex = 2;
			this.rbUseGateway.Text = "Používat komunikační bránu";
			this.rbUseGateway.UseVisualStyleBackColor = true;
			this.rbUseGateway.CheckedChanged += new EventHandler(this.RadioButton_CheckedChanged);
			// 
			// rbCommunicateLocally
			// 
			this.rbCommunicateLocally.Checked = true;
			this.rbCommunicateLocally.Dock = DockStyle.Top;
			this.rbCommunicateLocally.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 238);
			this.rbCommunicateLocally.Location = new Point(10, 10);
			this.rbCommunicateLocally.Name = "rbCommunicateLocally";
			this.rbCommunicateLocally.Size = new Size(546, 24);
			this.rbCommunicateLocally.TabIndex = 0;
			this.rbCommunicateLocally.TabStop = true;
			this.rbCommunicateLocally.Text = "Komunikovat přímo z lokálního počítače";
			this.rbCommunicateLocally.UseVisualStyleBackColor = true;
			this.rbCommunicateLocally.CheckedChanged += new EventHandler(this.RadioButton_CheckedChanged);
			// 
			// ConfigurationFrm
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.BackColor = Color.FromArgb(237, 244, 255);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(566, 462);
			this.Controls.Add(this.pnlContent);
			this.Controls.Add(this.pnlButtons);
			this.MaximizeBox = false;
			this.MinimumSize = new Size(600, 580);
			this.Name = "ConfigurationFrm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Konfigurace";
			this.pnlButtons.ResumeLayout(false);
			this.pnlContent.ResumeLayout(false);
			this.pnlContent.PerformLayout();
			this.pnlGatewaySettings.ResumeLayout(false);
			this.pnlGatewaySettingsInner.ResumeLayout(false);
			this.pnlGatewaySettingsInner.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
