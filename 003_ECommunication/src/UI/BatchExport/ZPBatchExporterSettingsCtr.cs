/*
 * Per-insurer export settings panel: a check box chooses between the shared common settings and
 * the insurer's own settings. One settings control shows either object. It is editable only for
 * the specific settings, so the common ones are shown read-only. Call InitializeParameters before
 * use; common settings are required.
 */
using System;
using System.Windows.Forms;
using ECommunication.BatchExport;

namespace ECommunication.UI.BatchExport
{
    /// <summary>
    /// Nastaveni exportu pro jednu pojistovnu: bud spolecne nastaveni, nebo vlastni.
    /// </summary>
    internal class ZPBatchExporterSettingsCtr : UserControl
    {
        private readonly CheckBox chbSpecific = new CheckBox();
        private readonly BatchExporterSettingsCtr settingsCtr = new BatchExporterSettingsCtr();
        private BatchExportSettings _commonSettings;
        private BatchExportSettings _specificSettings;

        public ZPBatchExporterSettingsCtr()
        {
            chbSpecific.Text = Properties.Resources.SPECIFIC_BATCH_EXPORT_SETTINGS;
            chbSpecific.Dock = DockStyle.Top;
            chbSpecific.CheckedChanged += (s, e) => ShowSettings();
            settingsCtr.Dock = DockStyle.Fill;
            Controls.Add(settingsCtr);
            Controls.Add(chbSpecific);
        }

        /// <summary>
        /// Vlastni nastaveni pojistovny; null, kdyz plati spolecne.
        /// </summary>
        public BatchExportSettings SpecificBatchExporterSettings
        {
            // The specific object is kept while unchecked, but callers get null so the common
            // settings apply.
            get { return chbSpecific.Checked ? _specificSettings : null; }
        }

        public void InitializeParameters(string hicCode, BatchExportSettings commonSettings, BatchExportSettings specificSettings)
        {
            if (commonSettings == null)
                throw new ArgumentNullException("commonSettings");
            _commonSettings = commonSettings;
            _specificSettings = specificSettings;
            // With no specific settings given, a copy filled from the common ones is prepared, so
            // ticking the box starts from the common values.
            if (_specificSettings == null)
            {
                _specificSettings = new BatchExportSettings();
                _specificSettings.Fill(commonSettings);
            }
            // Checked only when the caller passed specific settings.
            chbSpecific.Checked = specificSettings != null;
            // Called explicitly because CheckedChanged fires only when Checked actually changes
            // value.
            ShowSettings();
        }

        private void ShowSettings()
        {
            settingsCtr.BatchExporterSettings = chbSpecific.Checked ? _specificSettings : _commonSettings;
            settingsCtr.Enabled = chbSpecific.Checked;
        }
    }
}
