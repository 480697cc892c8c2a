/*
 * Shows a submission's attachments as a stack of clickable AttachmentCtr rows inside a rounded
 * panel and opens an attachment when its row is clicked. Assigning Attachments rebuilds the rows.
 * A click looks the attachment up by name, writes its content to a temporary file and opens that
 * file. SetAttachmentErrorMessage finds rows by attachment name, and GetHTMLBody renders the same
 * list as an HTML table for a message body.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using System.Security.Permissions;
using System.Windows.Forms;
using VALVIVEX.Tools.Certificates;
using VALVIVEX.Tools.Exceptions;
using VALVIVEX.Tools.Helpers;
using VALVIVEX.Tools.UI.Common;
using ECommunication.IOTools;
using ECommunication.Properties;
using ECommunication.UI;
using ECommunication.BookOfSubmissions;

namespace ECommunication.UI
{
    public class AttachmentsCtr : UserControl
    {
        #region Start

        public AttachmentsCtr()
        {
            InitializeComponent();
        }
        #endregion

        #region Attachments
        /// <summary>
        /// The getter creates this lazily, so reads never return null, even before anything is
        /// assigned.
        /// </summary>
        private ECommunication.BookOfSubmissions.IBookOfSubmissionAttachments _attachments;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ECommunication.BookOfSubmissions.IBookOfSubmissionAttachments Attachments
        {
            get
            {
                if (_attachments == null)
                    _attachments = new ECommunication.BookOfSubmissions.BookOfSubmissionAttachments();
                return _attachments;
            }
            set
            {
                // Rows are rebuilt at once; later changes to the collection do not show until the
                // next assignment.
                _attachments = value;
                UpdateUI();
            }
        }
        #endregion

        #region Update UI
        private void UpdateUI()
        {

            try
            {
                gb.SuspendLayout();
                // Clearing also removes the designer's placeholder row labNazov.
                gb.Controls.Clear();

                for (int i = 0; i < Attachments.Count; i++)
                {
                    var item = Attachments[i];
                    var lab = new AttachmentCtr
                        {
                            Name = "lab" + i,
                            Dock = DockStyle.Top,
                            ForeColor = System.Drawing.Color.FromArgb(9, 59, 134),
                            Margin = new Padding(3),
                            Size = new System.Drawing.Size(305, 19),
                            TabIndex = i,
                        };
                    lab.InitAttachment(item.Name, item.HasAlreadyBeenSent);
                    lab.FileNameClick +=
                        new EventHandler<FileNameClickEventArgs>(lab_FileNameClick);

                    gb.Controls.Add(lab);
                    // Top-docked controls are laid out from the back of the z-order. Bringing each
                    // new row to the front places it below the earlier rows, so the rows read in
                    // collection order from the top.
                    lab.BringToFront();

                }
            }
            finally { gb.ResumeLayout(true); }
        }
        #endregion

        #region Open attachment
        private void lab_FileNameClick(object sender, FileNameClickEventArgs e)
        {
            if (Attachments != null)
            {
                IBookOfSubmissionAttachment selAttachment = null;
                for (int i = 0; i < Attachments.Count; i++)
                {
                    // Exact, case-sensitive match; when names repeat, the first one wins.
                    if (Attachments[i].Name.Equals(e.FileName))
                    {
                        selAttachment = Attachments[i];
                        break;
                    }
                }
                if (selAttachment != null)
                {
                    if (selAttachment.Content != null)
                    {
                        // The attachment's extension is kept so the opening program is chosen by
                        // file type.
                        OpenDocument(IOTools.IOTools.WriteContentToTmpFile(
                            selAttachment.Content,
                            Path.GetExtension(selAttachment.Name)));
                    }
                    else
                        throw new VALVIVEX.Tools.Exceptions.UserException(
                            string.Format(Resources.ATTACHMENT_0_IS_EMPTY, e.FileName));
                }
                else
                    throw new NotSupportedException($"Attachment '{e.FileName}' was not found in list.");
            }
        }

        /// <summary>
        /// Opens the document.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        [SecurityCritical]
        private static System.Diagnostics.Process OpenDocument(string fileName)
        {
            try
            {
                return System.Diagnostics.Process.Start(fileName);
            }
            catch (System.ComponentModel.Win32Exception exc)
            {
                // NativeErrorCode = 1155 - No program is associated with filename. 
                if (exc.NativeErrorCode == 1155)
                    throw new UserException(
                        string.Format(Resources.FILE_OPENING_FAILED_NO_PROGRAM_ASSOCIATED_WITH_EXTENSION_0,
                            Path.GetExtension(fileName)));
                // Other Win32 errors propagate with their stack trace intact.
                throw;
            }
        }
        #endregion

        /// <summary>
        /// Only the first row whose name matches exactly gets the message; if no row matches,
        /// nothing happens.
        /// </summary>
        public void SetAttachmentErrorMessage(string attachmentName, string errMessage)
        {
            foreach (object c in gb.Controls)
            {
                var ctr = c as AttachmentCtr;
                if (ctr != null && ctr.AttachmentName != null)
                {
                    if (ctr.AttachmentName.Equals(attachmentName))
                    {
                        ctr.SetErrorMessage(errMessage);
                        return;
                    }
                }
            }
        }

        internal string GetHTMLBody()
        {
            if (Attachments == null)
                return null;

            const string ATTACHMENTS_TEMPLATE =
@"
<p style=""font-size: medium; padding-bottom: 1px; margin-bottom: 1px"">{0}</p>
	<table style=""width:100%;"">
		{1}
	</table>";

            // This starts as null. Appending to null yields just the appended text, and with no
            // attachments the null fills {1} as empty, which gives an empty table.
            string attBody = null;
            for (int i = 0; i < Attachments.Count; i++)
            {
                IBookOfSubmissionAttachment item = Attachments[i];
                // Example: names a.pdf and b&c.txt become two rows whose bold cells hold a.pdf and
                // b&amp;c.txt, each row followed by CRLF.
                attBody += InsertHTMLTableRow(item.Name) + "\r\n";
            }
            var body = string.Format(ATTACHMENTS_TEMPLATE, Resources.ATTACHMENTS, attBody);

            return body;
        }

        private string InsertHTMLTableRow(string fileName)
        {
            // Names are HTML-encoded so characters such as < or & cannot break the table markup.
            return string.Format(@"<tr><td><b>{0}</b></td></tr>",
                VALVIVEX.Tools.HttpUtility.HtmlEncode(fileName));
        }

        #region Component Designer generated code

        private IContainer components;
        private Label labCaption;
        private RoundCornerPanel gb;
        /// <summary>
        /// Designer placeholder row; UpdateUI clears it out of gb.
        /// </summary>
        private AttachmentCtr labNazov;

        protected override void Dispose(bool disposing)
        {
            // Contained components are released only when disposing; the base disposal runs in
            // both cases.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            labCaption = new Label();
            gb = new RoundCornerPanel();
            labNazov = new AttachmentCtr();
            gb.SuspendLayout();
            SuspendLayout();
            // 
            // labCaption
            // 
            labCaption.Dock = DockStyle.Top;
            labCaption.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            labCaption.ForeColor = System.Drawing.Color.FromArgb(141, 197, 230);
            labCaption.Location = new System.Drawing.Point(0, 0);
            labCaption.Margin = new Padding(5);
            labCaption.Name = "labCaption";
            labCaption.Size = new System.Drawing.Size(325, 16);
            labCaption.TabIndex = 4;
            labCaption.Text = "PŘÍLOHY";
            // 
            // gb
            // 
            gb.AutoSize = true;
            gb.BackColor = System.Drawing.Color.White;
            gb.BorderColor = System.Drawing.Color.FromArgb(141, 197, 230);
            gb.Controls.Add(labNazov);
            gb.Dock = DockStyle.Top;
            gb.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            gb.Location = new System.Drawing.Point(0, 16);
            gb.Name = "gb";
            gb.Padding = new Padding(10, 5, 10, 5);
            gb.Size = new System.Drawing.Size(325, 29);
            gb.TabIndex = 5;
            // 
            // labNazov
            // 
            labNazov.Dock = DockStyle.Top;
            labNazov.ForeColor = System.Drawing.Color.FromArgb(9, 59, 134);
            labNazov.Location = new System.Drawing.Point(10, 5);
            labNazov.Name = "labNazov";
            labNazov.Size = new System.Drawing.Size(305, 19);
            labNazov.TabIndex = 2;
            // 
            // AttachmentsCtr
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            BackColor = System.Drawing.Color.FromArgb(237, 244, 255);
            Controls.Add(gb);
            Controls.Add(labCaption);
            Name = "AttachmentsCtr";
            Padding = new Padding(0, 0, 0, 3);
            Size = new System.Drawing.Size(325, 59);
            gb.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
