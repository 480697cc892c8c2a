/*
 * Edits a copy of the portal settings made through their XML form. Both viewers share this one
 * copy, so Cancel leaves the caller's object unchanged. Only an OK result writes the edited XML
 * back into the object that was passed in. The constructor is private: the static ShowDialog is
 * the entry point, and it also disposes the form.
 */
using System.Windows.Forms;

namespace ECommunication.UI.Settings
{
    /// <summary>
    /// Vsechna nastaveni modulu: spolecna (CommonSettingsViewer) a pojistoven (HicSettingsViewer).
    /// Upravuje se kopie; OK ji prenese do nastaveni.
    /// </summary>
    internal class SettingsFrm : FormBase
    {
        private readonly TabControl tabControl1 = new TabControl();
        /// <summary>
        /// The working copy edited by both viewers. It becomes the caller's settings again only
        /// through ShowDialog.
        /// </summary>
        private readonly PortalSettings _copy = new PortalSettings();
        internal readonly CommonSettingsViewer commonSettingsViewer = new CommonSettingsViewer();
        internal readonly HicSettingsViewer hicSettingsViewer = new HicSettingsViewer();
        internal readonly Button btnOK = new Button();
        internal readonly Button btnCancel = new Button();

        private SettingsFrm(PortalSettings settings, string initHicCode)
        {
            Text = Properties.Resources.SETTINGS;
            Size = new System.Drawing.Size(720, 560);
            // Copying through ToXml and FromXml keeps edits away from the caller's object until OK
            // is chosen.
            _copy.FromXml(settings.ToXml());
            tabControl1.Dock = DockStyle.Fill;
            commonSettingsViewer.Dock = DockStyle.Fill;
            commonSettingsViewer.Settings = _copy;
            hicSettingsViewer.Dock = DockStyle.Fill;
            hicSettingsViewer.InitHicCode = initHicCode;
            hicSettingsViewer.PortalSettings = _copy;
            AddPage(Properties.Resources.COMMON_SETTINGS, commonSettingsViewer);
            AddPage(Properties.Resources.HIC_SETTINGS, hicSettingsViewer);
            // S pocatecni pojistovnou se otevre rovnou jeji nastaveni.
            if (!string.IsNullOrEmpty(initHicCode))
                tabControl1.SelectedIndex = 1;
            // With right-to-left flow, Cancel, which is added first, sits at the far right and OK
            // sits to its left.
            FlowLayoutPanel pnlButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            btnCancel.Text = Properties.Resources.CANCEL;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnOK.Text = Properties.Resources.BUTTON_OK;
            btnOK.DialogResult = DialogResult.OK;
            pnlButtons.Controls.Add(btnCancel);
            pnlButtons.Controls.Add(btnOK);
            // The fill-docked tab control is added before the bottom panel, so it takes only the
            // space the panel leaves.
            Controls.Add(tabControl1);
            Controls.Add(pnlButtons);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        private void AddPage(string text, Control viewer)
        {
            // The page name is its caption text, so the pages can be found by caption.
            TabPage page = new TabPage(text) { Name = text };
            page.Controls.Add(viewer);
            tabControl1.TabPages.Add(page);
        }

        public static DialogResult ShowDialog(IWin32Window owner, PortalSettings settings, string initHicCode)
        {
            using (SettingsFrm frm = new SettingsFrm(settings, initHicCode))
            {
                DialogResult result = frm.ShowDialog(owner);
                if (result == DialogResult.OK)
                    settings.FromXml(frm._copy.ToXml());
                return result;
            }
        }
    }
}
