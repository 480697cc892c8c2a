using System;
using System.Drawing;
using System.Windows.Forms;
using ECommunication.Properties;

namespace ECommunication.UI
{
	/// <summary>
	/// Jeden radek seznamu priloh (<see cref="AttachmentsCtr"/>): jmeno jako odkaz, priznak jiz
	/// odeslane prilohy a pripadna chyba.
	/// </summary>
	public class AttachmentCtr : UserControl
	{
		private LinkLabel lnkName;
		private Label labError;

		public AttachmentCtr()
		{
			lnkName = new LinkLabel { AutoSize = true, Dock = DockStyle.Left };
			lnkName.LinkClicked += (s, e) => OnFileNameClick(new FileNameClickEventArgs(AttachmentName));
			labError = new Label { AutoSize = true, Dock = DockStyle.Fill, ForeColor = Color.DarkRed, Visible = false };
			Controls.Add(labError);
			Controls.Add(lnkName);
		}

		public string AttachmentName { get; private set; }

		public event EventHandler<FileNameClickEventArgs> FileNameClick;

		protected virtual void OnFileNameClick(FileNameClickEventArgs e)
		{
			if (FileNameClick != null)
				FileNameClick(this, e);
		}

		/// <summary>
		/// Jmeno prilohy; jiz odeslana priloha ma u jmena poznamku.
		/// </summary>
		public void InitAttachment(string name, bool hasAlreadyBeenSent)
		{
			AttachmentName = name;
			lnkName.Text = hasAlreadyBeenSent ? name + " " + Resources.ATTACHMENT_ALREADY_SENT : name;
			lnkName.LinkArea = new LinkArea(0, name == null ? 0 : name.Length);
		}

		public void SetErrorMessage(string errMessage)
		{
			labError.Text = errMessage;
			labError.Visible = !string.IsNullOrEmpty(errMessage);
		}
	}
}
