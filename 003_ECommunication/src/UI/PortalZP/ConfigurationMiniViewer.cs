/*
 * Shows the signing certificate of a PortalZpSpecificSettings object, read-only, in a certificate
 * picker whose select and remove buttons are hidden. Assigning Settings refreshes the view at
 * once, and loading queues one more refresh.
 */
using valvivex.lib.Certificates;
using ECommunication.PortalZP;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ECommunication.Properties;

namespace ECommunication.UI.PortalZP
{
    /// <summary>
    /// UserControl zobrazujici vybrana data z PortalZpSpecificSettings. Nedovoluje zadne zmeny v datech, pouze zobratit nektera data v kompaktni podobne.
    /// </summary>
    internal partial class ConfigurationMiniViewer : UserControl
    {
        #region Members

        PortalZpSpecificSettings _settings;

        #endregion

        #region Constructors

        public ConfigurationMiniViewer()
        {
            InitializeComponent();
        }

        #endregion

        #region Event handlers

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            // Outside design mode the refresh is queued with BeginInvoke, so it runs after the
            // load handling finishes.
            if (!UIHelper.IsDesignMode(this))
                BeginInvoke(new MethodInvoker(AfterLoad));
        }

        private void AfterLoad()
        {
            RefreshData();
        }

        #endregion

        #region Public methods & properties

        [DefaultValue(null), Bindable(true)]
        public PortalZpSpecificSettings Settings
        {
            get { return _settings; }
            set
            {
                _settings = value;
                RefreshData();
            }
        }

        /// <summary>
        /// Aktualizuje UI podle dat v _settings.
        /// </summary>
        private void RefreshData()
        {
            ICertificateInfo certInfo = null;
            // In design mode or with no settings, the viewer is given null, which replaces any
            // certificate shown before.
            if (!this.DesignMode && this.Settings != null)
                certInfo = this.Settings.SigningCertificateInfo;

            certificateViewer.Certificate = certInfo;
        }

        #endregion
    }
}
