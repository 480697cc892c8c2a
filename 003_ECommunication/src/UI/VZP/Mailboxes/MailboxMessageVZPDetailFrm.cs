/*
 * Shows one VZP mailbox message in a modal window, with the message viewer filling the container
 * above a close button.
 */
using ECommunication.Mailboxes;
using System.Windows.Forms;

namespace ECommunication.UI.VZP.Mailboxes
{
	/// <summary>
	/// Okno s detailem zprávy ze schránky VZP (MailboxMessageViewer vybere prohlížeč podle typu odpovědi).
	/// </summary>
	internal class MailboxMessageVZPDetailFrm : WizzardBaseForm2
	{
		public MailboxMessageVZPDetailFrm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Zobrazí zprávu modálně; nový formulář pro každé volání.
		/// </summary>
		public static DialogResult ShowDialog(IWin32Window owner, IMailboxMessageRecord record, PortalSettings settings)
		{
			// Each call builds and disposes its own form, so nothing carries over between
			// messages.
			using (var frm = new MailboxMessageVZPDetailFrm())
			{
				// Settings is assigned before the record, so it is already in place when the
				// viewer receives the message.
				frm.mailboxMessageViewer.Settings = settings;
				frm.mailboxMessageViewer.MailboxMessageRecord = record;
				return frm.ShowDialog(owner);
			}
		}

		#region Windows Form Designer generated code
		#pragma warning disable 1591

		private System.ComponentModel.IContainer components = null;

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
		private MailboxMessageViewer mailboxMessageViewer;

		private void InitializeComponent()
		{
			this.pnlCancelButton = new System.Windows.Forms.Panel();
			this.btCancel = new System.Windows.Forms.Button();
			this.mailboxMessageViewer = new MailboxMessageViewer();
			pnlContainer.SuspendLayout();
			this.pnlCancelButton.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlContainer
			// 
			this.pnlContainer.AutoScroll = true;
			this.pnlContainer.Controls.Add(this.mailboxMessageViewer);
			this.pnlContainer.Controls.Add(this.pnlCancelButton);
			this.pnlContainer.Size = new System.Drawing.Size(816, 413);
			// 
			// pnlCancelButton
			// 
			this.pnlCancelButton.Controls.Add(this.btCancel);
			this.pnlCancelButton.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlCancelButton.Name = "pnlCancelButton";
			this.pnlCancelButton.Size = new System.Drawing.Size(816, 33);
			// 
			// btCancel
			// 
			this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btCancel.Location = new System.Drawing.Point(711, 3);
			this.btCancel.Name = "btCancel";
			this.btCancel.Size = new System.Drawing.Size(95, 26);
			this.btCancel.Text = "&Konec";
			this.btCancel.UseVisualStyleBackColor = true;
			// 
			// mailboxMessageViewer
			// 
			this.mailboxMessageViewer.AutoScroll = true;
			this.mailboxMessageViewer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mailboxMessageViewer.Name = "mailboxMessageViewer";
			// 
			// MailboxMessageVZPDetailFrm
			// 
			this.AcceptButton = this.btCancel;
			this.CancelButton = this.btCancel;
			this.ClientSize = new System.Drawing.Size(816, 413);
			this.MinimumSize = new System.Drawing.Size(600, 350);
			this.Name = "MailboxMessageVZPDetailFrm";
			this.ShowInTaskbar = false;
			this.Text = "eDávky - detail zprávy VZP";
			pnlContainer.ResumeLayout(false);
			this.pnlCancelButton.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#pragma warning restore 1591
		#endregion
	}
}
