/*
 * Dialog wrapping ServerConfigurationCtrl with an optional warning line and OK and Cancel buttons.
 * Configuration and UsesTestUrls pass through to the control. The control writes edits into the
 * settings object as they are typed, whichever button closes the dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ECommunicationServer;
using ECommunicationServer.Configuration;

namespace ECommunication.UI.EKontrol
{
    /// <summary>
    /// Nastavení serveru (brány): adresy služeb B2B a certifikát; bez oprávnění správce jen pro čtení.
    /// </summary>
    internal class ServerConfigurationFrm : EKontrolGraphicForm
    {
        private readonly ServerConfigurationCtrl serverConfigurationCtrl = new ServerConfigurationCtrl { Dock = DockStyle.Fill };
        private readonly Label lblWarning = new Label { Dock = DockStyle.Top, ForeColor = Color.DarkRed, AutoSize = true };
        private readonly Button btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };

        public ServerConfigurationFrm()
        {
            Text = "Nastavení serveru";
            ClientSize = new Size(566, 260);
            Button btnCancel = new Button { Text = "Storno", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            // serverConfigurationCtrl is first in the list, so it is laid out last and fills
            // whatever space the warning and the buttons leave.
            Controls.AddRange(new Control[] { serverConfigurationCtrl, lblWarning, btnCancel, btnOk });
        }

        public ClientContext Context { get; set; }

        public ServerSettings Configuration
        {
            get { return serverConfigurationCtrl.Configuration; }
            set { serverConfigurationCtrl.Configuration = value; }
        }

        public bool UsesTestUrls
        {
            get { return serverConfigurationCtrl.UsesTestUrls; }
            // Assigning Configuration to itself re-reads the address for the new mode. Without
            // this, the text box would keep showing the other address.
            set { serverConfigurationCtrl.UsesTestUrls = value; serverConfigurationCtrl.Configuration = serverConfigurationCtrl.Configuration; }
        }

        public bool ReadOnly
        {
            get { return !serverConfigurationCtrl.Enabled; }
            // Disabling the whole control blocks typing and the Advanced button. OK is disabled
            // too, while Cancel can still close the dialog.
            set { serverConfigurationCtrl.Enabled = !value; btnOk.Enabled = !value; }
        }

        public string WarningText
        {
            get { return lblWarning.Text; }
            set { lblWarning.Text = value; }
        }
    }
}
