using System.Windows.Forms;

namespace ECommunication.UI.Settings
{
    /// <summary>
    /// Vsechna nastaveni modulu: spolecna a jednotlivych portalu. Upravuje se kopie; OK ji
    /// prenese do nastaveni.
    /// </summary>
    internal class SettingsFrm : FormBase
    {
        private readonly TabControl tabControl1 = new TabControl();
        private readonly PortalSettings _copy = new PortalSettings();
        internal readonly Button btnOK = new Button();
        internal readonly Button btnCancel = new Button();

        private SettingsFrm(PortalSettings settings)
        {
            Text = Properties.Resources.SETTINGS;
            Size = new System.Drawing.Size(640, 480);
            _copy.FromXml(settings.ToXml());
            tabControl1.Dock = DockStyle.Fill;
            AddPage(Properties.Resources.COMMON_SETTINGS, _copy.CommonSettings);
            AddPage("PortalZP", _copy.PortalZpSettings);
            AddPage("SOLBEDEX", _copy.PortalSolbedexSettings);
            AddPage("VZP", _copy.PortalVzpSettings);
            AddPage("PVZP", _copy.PortalPvzpSettings);
            FlowLayoutPanel pnlButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            btnCancel.Text = Properties.Resources.CANCEL;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnOK.Text = Properties.Resources.BUTTON_OK;
            btnOK.DialogResult = DialogResult.OK;
            pnlButtons.Controls.Add(btnCancel);
            pnlButtons.Controls.Add(btnOK);
            Controls.Add(tabControl1);
            Controls.Add(pnlButtons);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        private void AddPage(string text, object settings)
        {
            TabPage page = new TabPage(text) { Name = text };
            page.Controls.Add(new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = settings });
            tabControl1.TabPages.Add(page);
        }

        public static DialogResult ShowDialog(IWin32Window owner, PortalSettings settings, string initHicCode)
        {
            using (SettingsFrm frm = new SettingsFrm(settings))
            {
                DialogResult result = frm.ShowDialog(owner);
                if (result == DialogResult.OK)
                    settings.FromXml(frm._copy.ToXml());
                return result;
            }
        }
    }
}
