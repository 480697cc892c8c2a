/*
 * Dialog for one insurer's settings, with a property grid for the portal settings a subclass
 * returns and an editor for batch export settings. HicCode and CommonSettings must be set before
 * loading. AfterLoad fills both tabs, and OnClosing writes the export settings back into
 * CommonSettings only when the dialog closes with OK.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ECommunication.BatchExport;
using ECommunication.UI.BatchExport;

namespace ECommunication.UI
{
    /// <summary>
    /// Nastaveni jedne pojistovny: zalozka portalu (jeho nastaveni pro pojistovnu) a zalozka
    /// exportu davek. Potomci dodavaji nastaveni portalu.
    /// </summary>
    internal class ZPConfigurationFrm : FormBase
    {
        private readonly TabControl tabControl1 = new TabControl();
        /// <summary>
        /// The grid edits its selected object directly, so portal changes take effect as they are
        /// made, whether the dialog ends with OK or Cancel.
        /// </summary>
        private readonly PropertyGrid portalGrid = new PropertyGrid();
        private readonly ZPBatchExporterSettingsCtr batchExporterSettingsCtr1 = new ZPBatchExporterSettingsCtr();
        internal readonly Button btnOK = new Button();
        internal readonly Button btnCancel = new Button();

        public ZPConfigurationFrm()
        {
            Size = new System.Drawing.Size(560, 420);
            tabControl1.Dock = DockStyle.Fill;
            TabPage tpPortal = new TabPage(Properties.Resources.COMMUNICATION);
            portalGrid.Dock = DockStyle.Fill;
            tpPortal.Controls.Add(portalGrid);
            TabPage tpExport = new TabPage(Properties.Resources.BATCH_EXPORT);
            batchExporterSettingsCtr1.Dock = DockStyle.Fill;
            tpExport.Controls.Add(batchExporterSettingsCtr1);
            tabControl1.TabPages.Add(tpPortal);
            tabControl1.TabPages.Add(tpExport);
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

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string HicCode { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CommonSettings CommonSettings { get; set; }

        /// <summary>
        /// Nastaveni portalu pro tuto pojistovnu; null, kdyz ji portal nema.
        /// </summary>
        protected virtual object GetPortalSpecificSettings()
        {
            return null;
        }

        protected override void AfterLoad()
        {
            Text = string.Format(Properties.Resources.ZP_CONFIGURATION_CAPTION_0, HicCode);
            portalGrid.SelectedObject = GetPortalSpecificSettings();
            // Selecting the export tab before removing the portal tab leaves the export page
            // shown; without portal settings, only that page remains.
            if (portalGrid.SelectedObject == null)
            {
                tabControl1.SelectedIndex = 1;
                tabControl1.TabPages.RemoveAt(0);
            }
            SpecificSettings specificSettings = CommonSettings.SpecificSettings.Find(HicCode);
            BatchExportSettings specificExportSettings = null;
            // The stored specific settings are copied into a new object so the editor works on a
            // copy and CommonSettings changes only on OK. An empty specific set counts as none, so
            // the editor then gets null.
            if (specificSettings != null && !specificSettings.BatchExportSettings.IsEmpty)
            {
                specificExportSettings = new BatchExportSettings();
                specificExportSettings.Fill(specificSettings.BatchExportSettings);
            }
            batchExporterSettingsCtr1.InitializeParameters(HicCode, CommonSettings.BatchExportSettings, specificExportSettings);
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // base.OnClosing runs first so that a cancel from any handler is respected; a Cancel
            // result or a cancelled close writes nothing.
            if (DialogResult != DialogResult.OK || e.Cancel)
                return;
            BatchExportSettings exportSettings = batchExporterSettingsCtr1.SpecificBatchExporterSettings;
            // A non-null result from the editor means insurer-specific export settings: they are
            // copied into the entry for HicCode, which is created if missing.
            if (exportSettings != null)
            {
                CommonSettings.GetOrCreateSpecificSettings(HicCode).BatchExportSettings.Fill(exportSettings);
                return;
            }
            // A null result means no specific settings: the entry's export settings are reset to
            // empty, and if that leaves the whole entry empty it is removed, so an insurer with
            // nothing specific keeps no entry.
            SpecificSettings specificSettings = CommonSettings.SpecificSettings.Find(HicCode);
            if (specificSettings != null)
            {
                specificSettings.BatchExportSettings.Fill(new BatchExportSettings());
                if (specificSettings.IsEmpty)
                    CommonSettings.SpecificSettings.Remove(specificSettings);
            }
        }
    }
}
