/*
 * Shows a portal request in readable form: header labels with the purpose and proclamation, the
 * attached batch files handed to the embedded batch control, and a button that opens the request's
 * DataString in a modal text window. Assigning a different Request runs UpdateControls, which
 * sorts the attachments by type and passes the result to SetAttachedFiles to fill the batch
 * control and tick its send checkboxes. ShowRawDataButtonText picks both the button caption and
 * the title of the window the button opens.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;

using VALVIVEX.Tools;
using VALVIVEX.Tools.UI.Common;
using ECommunication.HIFileObjects;
using ECommunication.PortalZP;
using ECommunication.Properties;

namespace ECommunication.UI.PortalZP
{
    /// <summary>Control pro zobrazení obsahu objektů ke zpracování na portálu ZP v lidsky čitelné podobě.</summary>
    internal partial class HumanReadableRequestViewer : UserControl
    {
        public HumanReadableRequestViewer()
        {
            InitializeComponent();

            // The backing field already holds DataBeingSigned, its zero value, so this assignment
            // is made only to run the setter, which replaces the designer caption with the
            // resource text.
            this.ShowRawDataButtonText = ShowRawDataButtonTextEnum.DataBeingSigned;
        }

        /// <summary>Which text the raw data button and its window show.</summary>
        [RefreshProperties(RefreshProperties.Repaint)]
        [DefaultValue(ShowRawDataButtonTextEnum.DataBeingSigned)]
        public ShowRawDataButtonTextEnum ShowRawDataButtonText
        {
            get
            {
                return _showRawDataButtonText;
            }

            set
            {
                _showRawDataButtonText = value;

                // Any value other than DataBeingSigned, RawData included, takes the second
                // caption.
                switch (value)
                {
                    case ShowRawDataButtonTextEnum.DataBeingSigned:
                        this.btnShowRawData.Text = Resources.DATA_BEING_SIGNED_;
                        break;

                    default:
                        this.btnShowRawData.Text = Resources.RAW_DATA_TO_SEND_;
                        break;
                }
            }
        }

        /// <summary>Text variant of the raw data button.</summary>
        public enum ShowRawDataButtonTextEnum
        {
            /// <summary>State Data being signed.</summary>
            DataBeingSigned,

            /// <summary>State Data to send.</summary>
            RawData
        }

        /// <summary>The request to show.</summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public PortalZpRequest Request
        {
            get => this.request;

            set
            {
                // Assigning an equal request again does nothing, so the controls are not rebuilt;
                // any different value, null included, reaches UpdateControls.
                if (this.Request != value)
                {
                    this.request = value;
                    this.UpdateControls();
                }
            }
        }

        /// <summary>Gets or sets the state of login data send checkbox.</summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool SendFDavkaChecked
        {
            // Both checkbox properties pass straight through to the batch control and keep no
            // state of their own.
            get => this.davkaCtr.SendFDavkaChecked;

            set => this.davkaCtr.SetSendFDavkaChecked(value);
        }

        /// <summary>Gets or sets the state of patient information send checkbox.</summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool SendKDavkaChecked
        {
            get => this.davkaCtr.SendKDavkaChecked;

            set => this.davkaCtr.SetSendKDavkaChecked(value);
        }

        /// <summary>Aktualizace obsahu controlu pro zobrazení požadavku pro ZP.</summary>
        private void UpdateControls()
        {
            // With no request only the header labels are cleared and the method returns; the batch
            // control keeps whatever attachments it showed before.
            if (this.Request == null)
            {
                //Hlavička
                this.lblPurpose.Text = string.Empty;
                this.lblProclamation.Text = string.Empty;

                return;
            }

            //Hlavička
            this.lblPurpose.Text = Resources.PURPOSE_ + " " + this.Request.PurposeDescription;
            this.lblProclamation.Text = Resources.PROCLAMATION_ + " " + this.Request.Proclamation;

            //Přiložené soubory
            string kDavka = null;
            FDavka fDavka = null;

            foreach (var attachment in this.Request.Attachments)
            {
                var typ = attachment.FileSource.Type;

                switch (typ)
                {
                    case FileType.FDAVKA:
                        fDavka = (FDavka)attachment.FileSource;
                        break;

                    // A null Content is decoded as an empty string, which SetAttachedFiles treats
                    // the same as having no K batch.
                    case FileType.KDAVKA:
                    case FileType.IDAVKA:
                        //Kódová stránka kDávky a iDávky je ve výchozím nastavení 852 na rozdíl od od fDávky 1250
                        kDavka = Encoding.GetEncoding(852).GetString(attachment.FileSource.Content ?? new byte[0]);
                        break;
                }
            }

            this.SetAttachedFiles(kDavka, fDavka);
        }

        private void SetAttachedFiles(string kDavkaContent, FDavka fDavka)
        {
            // The control always gets both values first, even when they are null.
            this.davkaCtr.SetAttachments(kDavkaContent, fDavka, null);

            // The K batch caption uses the insurance code from the F batch when one exists,
            // otherwise the code parsed from the K content; code "111" gives "KDAVKA.111", an
            // empty code gives just "KDAVKA".
            if (string.IsNullOrEmpty(kDavkaContent) == false)
            {
                string heltInsuranceCode;

                if (fDavka != null)
                {
                    heltInsuranceCode = fDavka.HealthInsuranceCode;
                }
                else
                {
                    heltInsuranceCode = this.GetHeltInsuranceCode(kDavkaContent);
                }

                this.davkaCtr.KDavkaText = "KDAVKA" + (string.IsNullOrEmpty(heltInsuranceCode) ? string.Empty : "." + heltInsuranceCode);

                this.davkaCtr.SetSendKDavkaChecked(true);
            }

            // These branches only ever tick the checkboxes; nothing in this method unticks them.
            if (fDavka != null)
            {
                this.davkaCtr.FDavkaText = SendingDavkaCtr.CreateFDavkaText(fDavka.FullFileName);

                this.davkaCtr.SetSendFDavkaChecked(true);
            }
        }

        /// <summary>
        /// Reads the health insurance code from given file
        /// </summary>
        private string GetHeltInsuranceCode(string kDavkaContent)
        {
            // The whole K content is parsed only to read the first insurance code it holds.
            KDavka kDavka = new KDavka();
            
            kDavka.Parse(kDavkaContent);

            return kDavka.GetFirstHeltInsuranceCode();
        }

        private void btnShowRawData_Click(object sender, EventArgs e)
        {
            //aktuálně nelze klikat podruhé
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                //zobrazí okno s daty davky
                using (RawTextForm form = new RawTextForm())
                {
                    // The window title matches the button variant, so both texts switch together.
                    switch (this.ShowRawDataButtonText)
                    {
                        case ShowRawDataButtonTextEnum.DataBeingSigned:
                            form.Text = Resources.DATA_TO_SIGN;
                            break;

                        default:
                            form.Text = Resources.DATA_TO_SEND;
                            break;
                    }

                    // With no request the window opens with empty text instead of failing.
                    form.DisplayText = this.Request == null ? String.Empty : this.Request.DataString;

                    form.ShowDialog(this);
                }
            }
            catch (Exception exc)
            {
                // Any exception, including one from DataString or the dialog, is shown in the
                // shared error dialog instead of leaving the click handler.
                VALVIVEX.Tools.UI.Common.BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, exc);
            }

            // The cursor is reset after the try block, so it returns to normal whether the window
            // closed or an error was shown.
            Cursor.Current = Cursors.Default;
        }

        #region Private fields

        private PortalZpRequest request;
        private ShowRawDataButtonTextEnum _showRawDataButtonText;

        #endregion
    }
}
