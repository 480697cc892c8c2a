/*
 * Shows one mailbox message record in a modal window by handing it, with the portal settings, to
 * an embedded record control that fills the window. The static ShowDialog builds the form, gives
 * it settings and then the record, may position it next to its owner, shows it modally and
 * disposes it. The single button closes with Cancel and is both accept and cancel button, so Enter
 * and Esc close the window too.
 */
using ECommunication.Mailboxes;
using ECommunication.UI.BookOfSubmissions;
using ECommunication.UI.Mailboxes;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ECommunication.UI.PortalZP.Mailboxes
{
	/// <summary>
	/// Window for displaying detailed information about a mailbox message record.
	/// </summary>
	internal class MailboxMessageDetailFrm : WizzardBaseForm2
	{
		public MailboxMessageDetailFrm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Component settings.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		private PortalSettings Settings
		{
			// The form stores no settings itself; get and set go straight to messagerecordCtr.
			get { return this.messagerecordCtr.Settings; }
			set { this.messagerecordCtr.Settings = value; }
		}

		public static DialogResult ShowDialog(IWin32Window owner, IMailboxMessageRecord record, string parentSubmissionID, PortalSettings settings)
		{
			DialogResult result = DialogResult.None;
			// The using block disposes the form once ShowDialog returns, so the result is copied
			// into a local first.
			using (var frm = new MailboxMessageDetailFrm())
			{
				frm.Settings = settings;

				// The control is given a MailboxMessageRecordObj filled from the caller's record,
				// not the record itself.
				MailboxMessageRecordObj record_obj = new MailboxMessageRecordObj();
				record_obj.Fill(record);

				frm.SetMailboxMessageRecord(record_obj, parentSubmissionID);

				// Owners that are not Forms give null here and keep the default start position.
				var parentForm = owner as Form;
				if (parentForm != null)
				{
					// Only when the owner is the book-of-submissions detail form does the dialog
					// open 50 pixels right of and below that form's top-left corner. For example,
					// an owner at (200, 100) places the dialog at (250, 150). Otherwise the
					// default start position applies.
					// BookOfSubmissionsDetailFrm zatim mimo build: porovnava se jmeno jeho typu.
					if (parentForm.GetType().Name == "BookOfSubmissionsDetailFrm")
                    {
						frm.StartPosition = FormStartPosition.Manual;
						// checked makes an offset past int.MaxValue throw OverflowException
						// instead of wrapping around.
						frm.Location = new Point(checked(parentForm.Location.X + 50), checked(parentForm.Location.Y + 50));
					}
                }

				result = frm.ShowDialog(owner);
			}
			return result;
		}

		internal void SetMailboxMessageRecord(MailboxMessageRecordObj mailboxMessageRecord, string parentSubmissionID)
		{
			this.messagerecordCtr.SetMailboxMessageRecord(mailboxMessageRecord, parentSubmissionID);
		}

		#region Windows Form Designer generated code
		#pragma warning disable 1591

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private System.Windows.Forms.Panel pnlCancelButton;
		private System.Windows.Forms.Button btCancel;
		private UI.Mailboxes.MailboxMessageRecordCtr messagerecordCtr;

		private void InitializeComponent()
		{
			this.pnlCancelButton = new System.Windows.Forms.Panel();
			this.btCancel = new System.Windows.Forms.Button();
			this.messagerecordCtr = new UI.Mailboxes.MailboxMessageRecordCtr();
			pnlContainer.SuspendLayout();
			this.pnlCancelButton.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlContainer
			// 
			this.pnlContainer.AutoScroll = true;
			this.pnlContainer.Controls.Add(this.messagerecordCtr);
			this.pnlContainer.Controls.Add(this.pnlCancelButton);
			this.pnlContainer.Margin = new System.Windows.Forms.Padding(3);
			this.pnlContainer.Size = new System.Drawing.Size(816, 413);
			// 
			// pnlCancelButton
			// 
			this.pnlCancelButton.Controls.Add(this.btCancel);
			this.pnlCancelButton.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlCancelButton.Location = new System.Drawing.Point(0, 380);
			this.pnlCancelButton.Name = "pnlCancelButton";
			this.pnlCancelButton.Size = new System.Drawing.Size(816, 33);
			this.pnlCancelButton.TabIndex = 4;
			// 
			// btCancel
			// 
			this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btCancel.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
			this.btCancel.Location = new System.Drawing.Point(711, 3);
			this.btCancel.Name = "btCancel";
			this.btCancel.Size = new System.Drawing.Size(95, 26);
			this.btCancel.TabIndex = 0;
			this.btCancel.Text = "&Konec";
			this.btCancel.UseVisualStyleBackColor = true;
			// 
			// messagerecordCtr
			// 
			this.messagerecordCtr.AutoScroll = true;
			this.messagerecordCtr.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
			this.messagerecordCtr.Dock = System.Windows.Forms.DockStyle.Fill;
			this.messagerecordCtr.Location = new System.Drawing.Point(0, 0);
			this.messagerecordCtr.Name = "messagerecordCtr";
			this.messagerecordCtr.Size = new System.Drawing.Size(816, 380);
			this.messagerecordCtr.TabIndex = 5;
			// 
			// MailboxMessageDetailFrm
			// 
			this.AcceptButton = this.btCancel;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.CancelButton = this.btCancel;
			this.ClientSize = new System.Drawing.Size(816, 413);
			this.Margin = new System.Windows.Forms.Padding(3);
			this.MinimumSize = new System.Drawing.Size(850, 350);
			this.Name = "MailboxMessageDetailFrm";
			this.ShowInTaskbar = false;
			this.Text = "eDávky - detail zprávy";
			pnlContainer.ResumeLayout(false);
			this.pnlCancelButton.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#pragma warning restore 1591
		#endregion
	}
}
