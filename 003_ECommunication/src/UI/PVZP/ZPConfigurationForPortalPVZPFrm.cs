/*
 * Edits one insurer's portal communication settings and batch export settings in a two-tab dialog,
 * keyed by HicCode. The caller sets HicCode, PortalPVZPSettings and CommonSettings before the form
 * loads. AfterLoad then binds the communication tab to that code's portal entry and gives the
 * export control both the global and the per-code export settings. Nothing is written back until
 * the dialog closes with OK: OnClosing first commits the communication tab, then either validates
 * and stores the per-code export settings or clears them. Any failure cancels the close so the
 * user can correct the input.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ECommunication.BatchExport;
using ECommunication.BatchExport.Exceptions;
using ECommunication.IOTools;
using ECommunication.PVZP;
using ECommunication.Properties;

namespace ECommunication.UI.PVZP
{
    /// <summary>
    /// Dialog s nastavenim komunikace s portalem a davkoveho exportu pro jednu ZP.
    /// </summary>
    internal partial class ZPConfigurationForPortalPVZPFrm : FormBase
    {
        #region Constructors

        public ZPConfigurationForPortalPVZPFrm()
        {
            InitializeComponent();
        }

        #endregion

        #region Properties

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string HicCode { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public PortalPvzpSettings PortalPVZPSettings { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CommonSettings CommonSettings { get; set; }

        #endregion

        #region Overrides

        protected override void AfterLoad()
        {
            // The designer title holds a {0} placeholder that receives HicCode, and a null code
            // formats as an empty string there.
            this.Text = string.Format(this.Text, HicCode);
            if (PortalPVZPSettings != null)
            {
                configurationControl.PasswordEnabled = PortalPVZPSettings.AllowRememberPassword;
                // Without a code the communication tab stays unbound, but SetBatchExporterSettings
                // below still throws ArgumentNullException for an empty code.
                if (!string.IsNullOrEmpty(HicCode))
                {
                    PortalPvzpSpecificSettings specificSettings = PortalPVZPSettings.GetOrCreateSpecificPortalSettings(HicCode);
                    configurationControl.Settings = specificSettings;
                }
            }
            SetBatchExporterSettings(HicCode, this.CommonSettings);
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // Base handlers run first, so a close they already cancelled is not committed, and any
            // dialog result other than OK skips all saving.
            if (this.DialogResult == DialogResult.OK && !e.Cancel)
            {
                if (PortalPVZPSettings != null && !string.IsNullOrEmpty(HicCode))
                {
                    try
                    {
                        // Setting e.Cancel and returning keeps the dialog open with the user's
                        // input intact, so a failed commit never reaches the export step.
                        configurationControl.UpdateData();
                    }
                    catch (Exception exc)
                    {
                        e.Cancel = true;
                        ShowError(exc);
                        return;
                    }
                }

                // A non-null value means the user chose export settings specific to this code.
                // They are copied into the code's entry, which is created if absent, only after
                // validation passes.
                if (batchExporterSettingsCtr1.SpecificBatchExporterSettings != null)
                {
                    try
                    {
                        ValidateBatchExporterSettings(batchExporterSettingsCtr1.SpecificBatchExporterSettings);
                    }
                    catch (BatchExportException exc)
                    {
                        e.Cancel = true;
                        // The message is shown between a prefix message and a repair hint, each on
                        // its own line.
                        ShowError(new BatchExportException(Resources.BATCH_EXPORT_EXCEPTION_PREFIX_MESSAGE + "\r\n" + exc.Message + "\r\n" + Resources.REPAIR_EXPORT_SETTINGS_AND_TRY_AGAIN_MESSAGE));
                        return;
                    }
                    catch (Exception exc)
                    {
                        e.Cancel = true;
                        ShowError(exc);
                        return;
                    }
                    this.CommonSettings.GetOrCreateSpecificSettings(HicCode).BatchExportSettings.Fill(batchExporterSettingsCtr1.SpecificBatchExporterSettings);
                    return;
                }

                // specificke nastaveni exportu se nepouziva - vymazat jej
                SpecificSettings specificSettings = this.CommonSettings.SpecificSettings.Find(HicCode);
                // The existing entry has its export settings refilled from a fresh
                // BatchExportSettings. If that leaves the entry empty, it is removed from the
                // list, so no blank per-code entry remains.
                if (specificSettings != null)
                {
                    specificSettings.BatchExportSettings.Fill(new BatchExportSettings());
                    if (specificSettings.IsEmpty)
                        this.CommonSettings.SpecificSettings.Remove(specificSettings);
                }
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
            base.OnKeyDown(e);
        }

        #endregion

        #region Private methods

        private void SetBatchExporterSettings(string hicCode, CommonSettings commonSettings)
        {
            if (commonSettings == null)
                throw new ArgumentNullException("commonSettings");
            if (string.IsNullOrEmpty(hicCode))
                throw new ArgumentNullException("hicCode");

            // When this code has an entry, the control gets a new instance filled from it rather
            // than the stored object, so edits made in the control reach CommonSettings only
            // through OnClosing.
            BatchExportSettings specificExportSettings = null;
            SpecificSettings specificSettings = this.CommonSettings.SpecificSettings.Find(hicCode);
            if (specificSettings != null)
            {
                specificExportSettings = new BatchExportSettings();
                specificExportSettings.Fill(specificSettings.BatchExportSettings);
            }
            batchExporterSettingsCtr1.InitializeParameters(hicCode, commonSettings.BatchExportSettings, specificExportSettings);
        }

        /// <summary>
        /// A DiskException thrown inside the first catch is not caught by its sibling catch.
        /// Access-denied errors therefore leave as DiskException, and OnClosing shows them without
        /// the prefix. Other DiskExceptions become BatchExportException with a trimmed message. A
        /// missing folder is accepted when the settings allow creating it; otherwise it is reported
        /// with the full folder path.
        /// </summary>
        private void ValidateBatchExporterSettings(BatchExportSettings batchExporSettings)
        {
            try
            {
                try
                {
                    batchExporSettings.Validate();
                }
                catch (UnauthorizedAccessException exc)
                {
                    throw new DiskException(Resources.DISK_EXCEPTION, exc);
                }
                catch (DiskException exc)
                {
                    throw new BatchExportException(exc.Message.TrimEnd());
                }
            }
            catch (DirectoryNotFoundUserException)
            {
                if (!batchExporSettings.CreateNewExportFolderIfNotExists)
                    throw new BatchExportException(string.Format(Resources.DIRECTORY_NOT_FOUND_EXCEPTION_0, batchExporSettings.GetFullExportFolder()));
            }
        }

        #endregion
    }
}
