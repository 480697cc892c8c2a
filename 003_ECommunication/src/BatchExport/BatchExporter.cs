/*
 * Writes a batch's kD text, fD text, an optional cover letter and attached files into an export
 * folder, then reports which files were written. The constructors read the kD content's first D
 * row to set the insurance type and the registration-card flag. GetSubfolderName combines the HIC
 * code with a suffix chosen from those two values. Export recomputes that subfolder and lets the
 * user edit a copy of the settings in a dialog. It then optionally labels a removable medium, asks
 * before overwriting, writes each part and shows a summary. OverwriteExistingFiles must apply the
 * same conditions and file names as Export's write steps.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using VALVIVEX.Tools.UI.Common;
using ECommunication.BatchExport.Exceptions;
using ECommunication.BookOfSubmissions;
using ECommunication.HIFileObjects;
using ECommunication.IOTools;
using ECommunication.Properties;
using ECommunication.UI;
using ECommunication.UI.BatchExport;

namespace ECommunication.BatchExport
{
    /// <summary>
    /// Exporter batche (D kH KV FA)
    /// </summary>
    internal class BatchExporter
    {
        /// <summary>
        /// Backing field; when it is null or empty the property returns "_REGISTRACE" instead.
        /// </summary>
        private string _subfolder80Postfix;

        /// <summary>
        /// Created lazily by the property getter, and replaced by the dialog's edited copy once
        /// Export is confirmed with OK.
        /// </summary>
        private BatchExportSettings _batchExportSettings;

        #region Consts

        /// <summary>
        /// The exported file name is this prefix followed by HICCode; for example, HICCode "ABC"
        /// gives "KDAVKA.ABC".
        /// </summary>
        private const string KDAVKA_DOT_NAME = "KDAVKA.";
        private const string FDAVKA_DOT_NAME = "FDAVKA.";
        /// <summary>
        /// A fixed name, so every export into the same folder targets the same cover-letter file
        /// whatever the HIC code.
        /// </summary>
        private const string COVER_LETTER_NAME = "PRUVODKA.TXT";

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        private BatchExporter()
        {
            // These defaults stay in effect when the first constructor gets empty kD content, so
            // such a batch exports into the plain HICCode subfolder.
            BatchOfRegistrationCards = false;
            InsuranceType = "1"; //default
        }

        /// <summary>
        /// C-tor
        /// </summary>
        /// <param name="kDavkaContent">kD part of batch</param>
        /// <param name="fDavka">fD part of batch</param>
        /// <param name="attachments">Attached files</param>
        internal BatchExporter(string kDavkaContent, FDavka fDavka, IBookOfSubmissionAttachments attachments) : this()
        {
            // Only fDavka is checked here; kD content may be null or empty, in which case only the
            // fD part and attachments are exported.
            if (fDavka == null)
            {
                throw new ArgumentNullException("fDavkaContent is NULL. Use BatchExporter(kDavkaContent,hicCode,hcpCode,hcpOrgNum) constructor instead.");
            }

            KDavkaContent = kDavkaContent;
            // The fD text is captured as a string now, and that string is what Export writes.
            FDavkaContent = fDavka.ToString();

            Attachments = attachments;
            // The HCP and HIC codes come from the header of the first fD row only, so fDavka is
            // expected to have at least one row.
            HcpCode = fDavka.Rows[0].Header["FICZ"].Value;
            HcpOrgNum = fDavka.Rows[0].Header["FICO"].Value;
            HICCode = fDavka.Rows[0].Header["FPLATCE"].Value;

            if (!string.IsNullOrEmpty(KDavkaContent))
            {
                // Only the D row is parsed here; the full parse of every row happens in
                // GetCoverLetterContent.
                List<HIRecord> firstDrowRow = KDavka.ParseDRowOnly(KDavkaContent);
                // DDPP selects the subfolder suffix in GetSubfolderName; it is trimmed so that
                // padded field values still match "1" to "4".
                InsuranceType = firstDrowRow[0]["DDPP"].Value.Trim(); //D3
                // DTYP "80" marks a batch of registration cards, which takes precedence over the
                // insurance type when the subfolder is chosen.
                BatchOfRegistrationCards = (firstDrowRow[0]["DTYP"].Value.Trim() == "80"); //D4
            }
        }

        /// <summary>
        /// C-tor without FD part of batch
        /// </summary>
        /// <param name="kDavkaContent">kD part of batch</param>
        /// <param name="hicCode">HCI code</param>
        /// <param name="hcpCode">HCP code</param>
        /// <param name="hcpOrgNum">HCP org. num</param>
        /// <param name="attachments">Attached files</param>
        internal BatchExporter(string kDavkaContent, string hicCode, string hcpCode, string hcpOrgNum, IBookOfSubmissionAttachments attachments) : this()
        {
            // Unlike the other constructor, kD content is mandatory here because it is the only
            // batch data; hcpOrgNum is not validated and may be null.
            if (string.IsNullOrEmpty(kDavkaContent))
            {
                throw new ArgumentNullException(nameof(kDavkaContent));
            }

            if (string.IsNullOrEmpty(hicCode))
            {
                throw new ArgumentNullException(nameof(hicCode));
            }

            if (string.IsNullOrEmpty(hcpCode))
            {
                throw new ArgumentNullException(nameof(hcpCode));
            }

            HcpCode = hcpCode;
            HcpOrgNum = hcpOrgNum;
            HICCode = hicCode;
            KDavkaContent = kDavkaContent;

            // Always true after the guard above; it keeps the parsing identical to the other
            // constructor.
            if (!string.IsNullOrEmpty(KDavkaContent))
            {
                List<HIRecord> firstDrowRow = KDavka.ParseDRowOnly(KDavkaContent);
                InsuranceType = firstDrowRow[0]["DDPP"].Value.Trim(); //D3
                BatchOfRegistrationCards = (firstDrowRow[0]["DTYP"].Value.Trim() == "80"); //D4
            }

            Attachments = attachments;
        }

        #endregion

        /// <summary>
        /// Postfix for a 80 directory
        /// </summary>
        [System.ComponentModel.DefaultValue("_REGISTRACE")]
        public string Subfolder80Postfix
        {
            // Example: with no postfix set and HICCode "ABC", a registration batch goes to the
            // subfolder "ABC_REGISTRACE".
            get { return string.IsNullOrEmpty(_subfolder80Postfix) ? "_REGISTRACE" : _subfolder80Postfix; }
            // Private, so only SetBatchExportSettings changes the postfix.
            private set { _subfolder80Postfix = value; }
        }

        /// <summary>
        /// HCP Code
        /// </summary>
        public string HcpCode { get; set; }

        /// <summary>
        /// HCP Organization Number
        /// </summary>
        public string HcpOrgNum { get; set; }

        /// <summary>
        /// HCI Code
        /// </summary>
        internal string HICCode { get; private set; }

        /// <summary>
        /// KD batch data
        /// </summary>
        internal string KDavkaContent { get; private set; }

        /// <summary>
        /// FD batch data
        /// </summary>
        internal string FDavkaContent { get; private set; }

        /// <summary>
        /// Attached files for FD batch
        /// </summary>
        internal IBookOfSubmissionAttachments Attachments { get; private set; }

        /// <summary>
        /// Insurance type ('1','2','3','4')
        /// </summary>
        [System.ComponentModel.DefaultValue("1")]
        internal string InsuranceType { get; private set; }

        /// <summary>
        /// True - batch of registration cards
        /// </summary>
        [System.ComponentModel.DefaultValue(false)]
        internal bool BatchOfRegistrationCards { get; private set; }

        /// <summary>
        /// Batch export settings
        /// </summary>
        public BatchExportSettings BatchExportSettings
        {
            get
            {
                // Lazy creation means Export and SetBatchExportSettings never see a null settings
                // object.
                if (_batchExportSettings == null)
                {
                    _batchExportSettings = new BatchExportSettings();
                }
                return _batchExportSettings;
            }
            private set
            {
                _batchExportSettings = value;
            }
        }

        internal void SetBatchExportSettings(IBatchExportSettings iBatchExportSettings, string subfolder80Postfix)
        {
            // Set first, because GetSubfolderName on the next line reads Subfolder80Postfix.
            Subfolder80Postfix = subfolder80Postfix;
            BatchExportSettings.SetBatchExportSettings(iBatchExportSettings, GetSubfolderName());
        }

        private string GetSubfolderName()
        {
            // The second constructor validates HICCode, but the first takes it from the fD header,
            // so it can still be empty here.
            if (string.IsNullOrEmpty(HICCode))
            {
                throw new ArgumentNullException(nameof(HICCode));
            }

            //Batch of registration cards
            if (BatchOfRegistrationCards)
            {
                // Registration batches ignore the insurance type entirely.
                return (HICCode + Subfolder80Postfix);
            }

            //Normal batch
            switch (InsuranceType)
            {
                // Example: HICCode "ABC" with InsuranceType "3" gives "ABC_03", and with "4" gives
                // "ABC_EU".
                case "1": return HICCode;
                case "2": return HICCode + "_02";
                case "3": return HICCode + "_03";
                case "4": return HICCode + "_EU";
                default:
                    // Any other value, such as "5" or an empty DDPP field, throws before any
                    // dialog is shown, so nothing is exported.
                    throw new ArgumentException(string.Format("InsuranceType='{0}'", InsuranceType));
            }
        }

        /// <summary>
        /// Export batch
        /// </summary>
        /// <param name="dialogOwner">Parent window</param>
        internal bool Export(IWin32Window dialogOwner)
        {
            // Recomputed on every call so the subfolder always follows this batch, not a value
            // left over in the settings.
            BatchExportSettings.SubfolderName = GetSubfolderName();

            using (BatchExporterSettingsFrm settingsForm = new BatchExporterSettingsFrm())
            {
                // The dialog edits a copy, so pressing Cancel leaves BatchExportSettings
                // untouched.
                BatchExportSettings settingsClone = new BatchExportSettings();
                settingsClone.SetBatchExportSettings(BatchExportSettings, BatchExportSettings.SubfolderName);
                settingsForm.BatchExporterSettings = settingsClone;

                if (settingsForm.ShowDialog(dialogOwner) != DialogResult.OK)
                {
                    //Cancel
                    return false; //no batch exported
                }

                // The edited copy replaces the settings object only after OK.
                BatchExportSettings = settingsForm.BatchExporterSettings;
            }

            // Computed after the dialog so the user's choice counts; the same folder is then used
            // for the label, the overwrite check and every write.
            string exportFolder = this.BatchExportSettings.GetFullExportFolder();

            //Creates label for medium with batch
            if (!CreateLabelOnRemovableMedium(dialogOwner, exportFolder))
            {
                // Cancel in the label retry dialog aborts before any file is written.
                return false; //no batch exported
            }

            // Becomes true as soon as any single file is written, so a partial export still ends
            // with the summary form.
            bool success = false;
            string kdFileName = null;
            string fdFileName = null;
            string cvFileName = null;
            List<string> attachmentsNames = new List<string>();

            //Export
            if (!OverwriteExistingFiles(dialogOwner))
            {
                // Declining the overwrite leaves success false, which leads to the "no files
                // exported" message below.
                success = false; //user doesn't want to overwrie
            }
            else
            {
                // Create truncates existing files; the user has already agreed to overwrite any
                // that exist.
                FileMode writepolicy = FileMode.Create;

                //KD
                if (!string.IsNullOrEmpty(KDavkaContent))
                {
                    kdFileName = KDAVKA_DOT_NAME + HICCode; //filename
                    // kD is written with code page 852, whereas fD and the cover letter use 1250.
                    IOTools.IOTools.WriteTextFile(dialogOwner, string.Format(Resources.KDAVKA_EXPORTING_0, HICCode), KDavkaContent, Path.Combine(exportFolder, kdFileName), Encoding.GetEncoding(852), writepolicy);
                    success = true;
                }

                //FD
                if (!string.IsNullOrEmpty(FDavkaContent))
                {
                    fdFileName = FDAVKA_DOT_NAME + HICCode;
                    if (!string.IsNullOrEmpty(FDavkaContent))
                    {
                        IOTools.IOTools.WriteTextFile(dialogOwner, string.Format(Resources.FDAVKA_EXPORTING_0, HICCode), FDavkaContent, Path.Combine(exportFolder, fdFileName), Encoding.GetEncoding(1250), writepolicy);
                        success = true;
                    }
                }

                //Cover letter
                if (this.BatchExportSettings.ExportCoverLetter && !string.IsNullOrEmpty(KDavkaContent))
                {
                    // The cover letter requires kD content because its totals come from parsing
                    // the kD rows. A failure here only shows a warning and does not stop the
                    // attachment writes.
                    try
                    {
                        string cvContent = GetCoverLetterContent();
                        if (!string.IsNullOrEmpty(cvContent))
                        {
                            cvFileName = COVER_LETTER_NAME;
                            IOTools.IOTools.WriteTextFile(dialogOwner, string.Format(Resources.PRUVODKA_EXPORTING_0, HICCode), cvContent, Path.Combine(exportFolder, cvFileName), Encoding.GetEncoding(1250), writepolicy);
                            success = true;
                        }
                    }
                    catch (Exception exception)
                    {
                        // The warning leaves success as it was, and the export continues with the
                        // attachments.
                        MessageBox.Show(dialogOwner, Resources.EXPORT_COVER_LETTER_CONTETN_FAILED + "\r\n" + exception.Message, Resources.WARNING, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }

                //Attachments
                if (Attachments != null)
                {
                    // Attachment names are used directly as file names in the export folder, so
                    // two attachments with the same name end up as one file, with the later one
                    // written last.
                    for (int i = 0; i < Attachments.Count; i++)
                    {
                        IOTools.IOTools.WriteFile(dialogOwner, string.Format(Resources.ATTACHMENT_0_EXPORTING, Attachments[i].Name), Attachments[i].Content, Path.Combine(exportFolder, Attachments[i].Name), writepolicy);
                        attachmentsNames.Add(Attachments[i].Name);
                        success = true;
                    }
                }
            }

            if (success)
            {
                using (BatchExportSumaryFrm summaryForm = new BatchExportSumaryFrm())
                {
                    summaryForm.HICCode = HICCode;
                    // Any part that was not written keeps a null file name when it is passed to
                    // the summary form.
                    summaryForm.FileName1 = kdFileName;
                    summaryForm.FileName2 = fdFileName;
                    summaryForm.FileName3 = cvFileName;
                    summaryForm.AddAttachments(attachmentsNames.ToArray());
                    summaryForm.DirectoryName = exportFolder;
                    summaryForm.ShowDialog(dialogOwner);
                }
            }
            else
            {
                MessageBox.Show(dialogOwner, Resources.NO_FILES_HAVE_BEEN_EXPORTED, Resources.INFORMATION, MessageBoxButtons.OK, MessageBoxIcon.Question);
            }

            // False both when the user declined overwriting and when there was nothing to write.
            return success;
        }

        /// <summary>
        /// Suppose to overwrite existing files
        /// </summary>
        /// <param name="dialogOwner">Owner</param>
        /// <returns>True means overwrite. False means don't overwrite</returns>
        private bool OverwriteExistingFiles(IWin32Window dialogOwner)
        {
            // The conditions and file names here must match Export's write steps, or files could
            // be overwritten without being listed.
            string exportFolder = this.BatchExportSettings.GetFullExportFolder();
            List<string> overwrietableFiles = new List<string>();

            //KD
            if (!string.IsNullOrEmpty(KDavkaContent))
            {
                string kdFileName = KDAVKA_DOT_NAME + HICCode; //filename
                if (File.Exists(Path.Combine(exportFolder, kdFileName)))
                {
                    overwrietableFiles.Add(kdFileName);
                }
            }

            //FD
            if (!string.IsNullOrEmpty(FDavkaContent))
            {
                string fdFileName = FDAVKA_DOT_NAME + HICCode; //filename
                if (File.Exists(Path.Combine(exportFolder, fdFileName)))
                {
                    overwrietableFiles.Add(fdFileName);
                }
            }

            //Cover letter
            if (this.BatchExportSettings.ExportCoverLetter && !string.IsNullOrEmpty(KDavkaContent))
            {
                string cvFileName = COVER_LETTER_NAME;
                if (File.Exists(Path.Combine(exportFolder, cvFileName)))
                {
                    overwrietableFiles.Add(cvFileName);
                }
            }

            //Attachments
            if (Attachments != null)
            {
                for (int i = 0; i < Attachments.Count; i++)
                {
                    if (File.Exists(Path.Combine(exportFolder, Attachments[i].Name)))
                    {
                        overwrietableFiles.Add(Attachments[i].Name);
                    }
                }
            }

            // Asks only when at least one target already exists; for example, if only KDAVKA.ABC
            // is present, the prompt lists just that name.
            if (overwrietableFiles.Count > 0)
            {
                string filesInConfilct = string.Join("\r\n", overwrietableFiles.ToArray());
                if (DialogResult.No == MessageBox.Show(dialogOwner, string.Format(Resources.THERE_ARE_FILES_TO_OVERWRITE_IN_FOLDER_0, exportFolder) + "\n" + filesInConfilct + "\n\n" + Resources.OVERVRITE_FILES_QUESTION, Resources.QUESTION, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                {
                    // A single No rejects the whole export, not individual files.
                    return false; //dont' overwrite
                }
            }

            // Also returns true when no target file exists yet.
            return true; //overwrite or nothing overwrite
        }

        /// <summary>
        /// Generates message body (content of cover letter)
        /// </summary>
        /// <returns>Message</returns>
        private string GetCoverLetterContent()
        {
            if (string.IsNullOrEmpty(KDavkaContent))
            {
                // Export calls this inside a try block, so this exception appears to the user only
                // as a cover-letter warning.
                throw new ArgumentNullException(nameof(KDavkaContent));
            }

            // A full parse, unlike ParseDRowOnly in the constructors, because every row
            // contributes both a price and a body section.
            KDavka kDavka = new KDavka();
            kDavka.Parse(KDavkaContent);

            //body
            string body = null;
            // The footer count is the number of parsed rows.
            int count = kDavka.Rows.Count;

            // Summed as decimal; for example, rows priced 100.50 and 20 give 120.50, printed with
            // the current culture's formatting.
            decimal sum = 0;
            foreach (Davka item in kDavka.Rows)
            {
                sum = sum + item.GetPrice();
                // body starts as null, and string concatenation treats null as empty, so the first
                // row's text begins the body.
                body = body + item.GetCoverLetter();
            }

            string messageHeader = "Průvodní list datového média:" + "\r\n";
            messageHeader = messageHeader + "IČO:" + this.HcpOrgNum + "\r\n";
            messageHeader = messageHeader + "IČZ:" + this.HcpCode + "\r\n";

            string messageFooter = "Pojišťovna:" + HICCode + "\r\n";
            messageFooter = messageFooter + "Počet dávek:" + count.ToString() + "\r\n";
            messageFooter = messageFooter + "________________________________________\r\n";
            messageFooter = messageFooter + "Cena za všechny dávky:" + sum.ToString() + "\r\n";

            // Blank lines separate the header, the per-row body and the footer.
            string message = messageHeader + "\r\n" + body + "\r\n" + messageFooter;
            return message;
        }

        /// <summary>
        /// Writes a Volume Label on removable medium.
        /// </summary>
        /// <param name="owner">Window owner</param>
        /// <param name="path">Path (first two chars are drive label, rest is directory name)</param>
        /// <returns>False when the user cancels the whole action</returns>
        private bool CreateLabelOnRemovableMedium(IWin32Window owner, string path)
        {
            //First two chars are drive name
            if (IOTools.IOTools.GetDriveIsDiskette(path))
            {           
                // Example: the path "a:\export" gives the drive "A:", which is the form passed to
                // the label writer.
                string drive = path.Substring(0, 2).ToUpper();
                bool success = false;

                // A second check after GetDriveIsDiskette; only removable and CD drives get a
                // label, and any other drive type returns true without a label.
                DriveInfo di = new DriveInfo(path);
                DriveType driveType = di.DriveType;
                if (driveType == DriveType.Removable || driveType == DriveType.CDRom)
                {
                    //User interaction, try again until success or cancel
                    while (true)
                    {
                        try
                        {
                            // The HCP code becomes the volume label.
                            IOTools.IOTools.WriteVolumeLabelChecked(drive, HcpCode);
                            success = true;
                        }
                        catch (VALVIVEX.Tools.Exceptions.UserException exception)
                        {
                            // Only UserException is caught and shown; any other exception
                            // propagates out of Export.
                            BaseFormTemplate<ECommunicationGuiParams>.ShowError(owner, exception);
                        }

                        if (success)
                        {
                            // Leaves the loop after the label is written; otherwise the user
                            // chooses to retry, skip or abort.
                            break;
                        }

                        //msg: not success -> contiune or stop
                        string message = "Pri vytváraní návestia média došlo k chybe.";
                        message += "\r\n\r\n";
                        message += "Zkusit znovu?";
                        message += "\r\n\r\n";
                        message += "Stiskněte ANO, pokud chcete zkusit vytvořit návěstí znovu.";
                        message += "\r\n";
                        message += "Stiskněte NE, pokud chcete pokračovat bez vytvoření návěstí.";
                        message += "\r\n";
                        message += "Stiskněte STORNO, pokud chcete celou akci ukončit.";

                        // The default button is Yes, so pressing Enter retries the label.
                        DialogResult result = MessageBox.Show(owner, message, Resources.QUESTION, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                        if (result == DialogResult.Cancel)
                        {
                            // Returning false makes Export stop before any file is written.
                            return false;
                        }
                        if (result == DialogResult.No)
                        {
                            // No continues the export without a label.
                            break;
                        }
                    }
                }
            }
            // Reached when the path is not a diskette, the drive type doesn't qualify, the label
            // was written, or the user chose No.
            return true;
        }
    }
}
