/*
 * Read-only dialog that shows text in a fixed-width font without wrapping. ShowRawText creates it,
 * sets the caption when one is given, sets the text and shows it modally.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ECommunication.UI
{
	/// <summary>
	/// Okno s textem (data k podpisu nebo k odeslani, textova priloha) jen ke cteni.
	/// </summary>
	internal class RawTextForm : FormBase
	{
		private TextBox textBox;
		private Button btnClose;

		public RawTextForm()
		{
			textBox = new TextBox
			{
				Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, MaxLength = int.MaxValue,
				ScrollBars = ScrollBars.Both, WordWrap = false, BackColor = SystemColors.Window,
				Font = new Font("Courier New", 8.25F)
			};
			btnClose = new Button { Text = "&Zavřít", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom, Name = "btnClose" };
			Controls.Add(textBox);
			Controls.Add(btnClose);
			// Esc triggers the close button, whose Cancel result ends the modal dialog.
			CancelButton = btnClose;
			ClientSize = new Size(584, 425);
			StartPosition = FormStartPosition.CenterParent;
			Name = "RawTextForm";
		}

		public string DisplayText
		{
			get { return textBox.Text; }
			set
			{
				textBox.Text = value;
				// Placing the caret at the start with no selection keeps the whole text from
				// appearing selected when the dialog opens.
				textBox.Select(0, 0);
			}
		}

		public static void ShowRawText(IWin32Window dlgOwner, string text, string caption = null)
		{
			using (RawTextForm form = new RawTextForm())
			{
				if (caption != null)
					form.Text = caption;
				form.DisplayText = text;
				form.ShowDialog(dlgOwner);
			}
		}
	}
}
