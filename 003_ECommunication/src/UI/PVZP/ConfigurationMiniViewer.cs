/*
 * The control shows the portal URL, HCP ID and user of a PortalPvzpSpecificSettings as three lines
 * in one label, and clears the label when set to null.
 */
using System.ComponentModel;
using System.Windows.Forms;
using ECommunication.PVZP;

namespace ECommunication.UI.PVZP
{
    /// <summary>
    /// UserControl zobrazujici vybrana data z PortalPvzpSpecificSettings (jen ke cteni, v kompaktni podobe).
    /// </summary>
    internal class ConfigurationMiniViewer : UserControl
    {
        private readonly Label lblInfo = new Label { Dock = DockStyle.Fill };
        private PortalPvzpSpecificSettings _settings;

        public ConfigurationMiniViewer()
        {
            Controls.Add(lblInfo);
        }

        [DefaultValue(null), Bindable(true)]
        public PortalPvzpSpecificSettings Settings
        {
            get { return _settings; }
            set
            {
                _settings = value;
                // The text is built only when the property is set, so later changes to the same
                // settings object appear only after it is set again; null fields become empty
                // lines, for example "url\n123\n" when User is null.
                lblInfo.Text = value == null ? string.Empty : string.Join("\n", value.PortalURL, value.HcpId, value.User);
            }
        }
    }
}
