using System;
using System.Windows.Forms;
using ECommunication.UI.Html;

namespace ECommunication.UI.BookOfSubmissions
{
    /// <summary>
    /// Odpoved serveru k podani, zobrazena jako HTML (ServerResponsePrintHelper); Ctrl+P ji vytiskne.
    /// </summary>
    internal class ResponseViewerFrm : FormBase
    {
        private readonly WebBrowserCtrl webBrowserCtrl = new WebBrowserCtrl { Dock = DockStyle.Fill };
        private readonly Button btnClose = new Button { Dock = DockStyle.Bottom, DialogResult = DialogResult.Cancel };

        public ResponseViewerFrm()
        {
            Text = Properties.Resources.SERVER_RESPONSE;
            Size = new System.Drawing.Size(720, 480);
            btnClose.Text = Properties.Resources.CLOSE;
            Controls.Add(webBrowserCtrl);
            Controls.Add(btnClose);
            CancelButton = btnClose;
        }

        /// <summary>
        /// HTML zobrazene odpovedi.
        /// </summary>
        internal string Html { get; private set; }

        public void SetResponse(PortalType portalType, byte[] response)
        {
            Html = ServerResponsePrintHelper.GetHtml(portalType, response);
            try
            {
                webBrowserCtrl.DocumentText = Html;
            }
            catch (Exception)
            {
                // Mono's WebBrowser nacte HTML jen s prohlizecim jadrem; bez nej se okno otevre prazdne
            }
        }
    }
}
