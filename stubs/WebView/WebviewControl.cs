// Stand-in for the vendor's browser control Dialog.Webview.WebviewControl (WebView.dll), which 008's DocumentViewer
// creates by name and calls late-bound: Navigate(file) shows the document. A plain renderer: text documents (HTML,
// XML, text) as their text, any other file as its name, type and size; Url keeps what was navigated to.
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Dialog.Webview
{
	public class WebviewControl : UserControl
	{
		private readonly TextBox view = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill, WordWrap = false };

		public WebviewControl()
		{
			Controls.Add(view);
		}

		public string Url { get; private set; }

		public void Navigate(string url)
		{
			Url = url;
			Uri uri;
			string path = Uri.TryCreate(url, UriKind.Absolute, out uri) && uri.IsFile ? uri.LocalPath : url;
			byte[] data = File.ReadAllBytes(path);
			bool text = data.Take(4096).All(b => b >= 9 && b != 11 && b != 12 && (b >= 32 || b == 9 || b == 10 || b == 13));
			view.Text = text
				? Encoding.UTF8.GetString(data)
				: string.Format("{0}{1}{2}, {3} B", Path.GetFileName(path), Environment.NewLine, Path.GetExtension(path).TrimStart('.').ToUpperInvariant(), data.Length);
		}
	}
}
