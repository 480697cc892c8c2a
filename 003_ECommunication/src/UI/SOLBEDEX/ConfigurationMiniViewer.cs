/*
 * Compact read-only control that shows a portal configuration as text in one label. Assigning
 * Settings rebuilds that text.
 */
using System.ComponentModel;
using System.Windows.Forms;
using ECommunication.SOLBEDEX;

namespace ECommunication.UI.SOLBEDEX
{
    /// <summary>
    /// UserControl zobrazujici vybrana data z PortalSolbedexSpecificSettings (jen ke cteni, v kompaktni podobe).
    /// </summary>
    internal class ConfigurationMiniViewer : UserControl
    {
        private readonly Label lblInfo = new Label { Dock = DockStyle.Fill };
        private PortalSolbedexSpecificSettings _settings;

        public ConfigurationMiniViewer()
        {
            Controls.Add(lblInfo);
        }

        [DefaultValue(null), Bindable(true)]
        public PortalSolbedexSpecificSettings Settings
        {
            get { return _settings; }
            set
            {
                _settings = value;
                // The portal URL and the e-mail go on two lines joined by a newline. A null
                // settings object clears the label.
                lblInfo.Text = value == null ? string.Empty : string.Join("\n", value.PortalURL, value.Email);
            }
        }
    }
}
