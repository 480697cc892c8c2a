/*
 * Shows, as plain text in a modal dialog, an HTML page that a service returned in place of a SOAP
 * response. The constructor is private, so ShowDialog is the only entry point.
 */
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace ECommunication.UI.EKontrol
{
    /// <summary>
    /// Stránka HTML, kterou služba vrátila místo odpovědi SOAP, jako text (bez značek).
    /// </summary>
    internal class HtmlResponseExceptionFrm : EKontrolGraphicForm
    {
        private readonly TextBox txtBody = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };

        private HtmlResponseExceptionFrm()
        {
            Text = "Služba vrátila stránku místo odpovědi";
            ClientSize = new Size(566, 240);
            Controls.Add(txtBody);
        }

        public static void ShowDialog(IWin32Window dlgOwner, string responseBody)
        {
            // An empty body is rejected just like null, with ArgumentNullException.
            if (String.IsNullOrEmpty(responseBody))
            {
                throw new ArgumentNullException("responseBody");
            }
            using (HtmlResponseExceptionFrm frm = new HtmlResponseExceptionFrm())
            {
                // Script and style blocks are removed together with their content. The
                // backreference makes the closing tag match the opening one, and Singleline lets a
                // block span several lines.
                string text = Regex.Replace(responseBody, "<(script|style)[^>]*>.*?</\\1>", String.Empty, RegexOptions.Singleline | RegexOptions.IgnoreCase);
                text = Regex.Replace(text, "<[^>]+>", " ");
                frm.txtBody.Text = Regex.Replace(System.Net.WebUtility.HtmlDecode(text), "\\s+", " ").Trim();
                frm.ShowDialog(dlgOwner);
            }
        }
    }
}
