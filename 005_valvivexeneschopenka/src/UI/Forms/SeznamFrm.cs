/*
 * Window that hosts one CtnSeznam and forwards settings and events to it. The core,
 * serverCertificatePolicy, uri and userId properties read and write the control's members
 * directly, with no copy kept in the form. Filtr passes its document straight through, and
 * activation and closing are forwarded.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using valvivex.eNeschopenka.Tools.UI.Common;

namespace valvivex.eNeschopenka.UI.Forms
{
    /// <summary>
    /// Okno knihy podání: hostí CtnSeznam a předává mu nastavení, aktivaci a zavírání
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class SeznamFrm : GraphicBaseFrm
    {
        private readonly CtnSeznam ctnSeznam = new CtnSeznam { Dock = DockStyle.Fill };

        public SeznamFrm(string xmlUser)
            : base(UIHelper.FormScalingFactor)
        {
            Text = "Kniha podání eNeschopenky";
            ClientSize = new System.Drawing.Size(1000, 660);
            StartPosition = FormStartPosition.CenterScreen;
            Controls.Add(ctnSeznam);
            // Set in the constructor, so the value is in place before any load, activation or
            // closing code runs.
            ctnSeznam.xmlUser = xmlUser;
        }

        public ModulCore core { get { return ctnSeznam.core; } set { ctnSeznam.core = value; } }

        public ServerCertificatePolicy serverCertificatePolicy { get { return ctnSeznam.serverCertificatePolicy; } set { ctnSeznam.serverCertificatePolicy = value; } }

        public string uri { get { return ctnSeznam.uri; } set { ctnSeznam.uri = value; } }

        public int userId { get { return ctnSeznam.userId; } set { ctnSeznam.userId = value; } }

        public void Filtr(XmlDocument filtr)
        {
            ctnSeznam.Filtr(filtr);
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            // The base handler runs first, then the control gets the arguments by ref and can
            // replace them.
            ctnSeznam.Activated(this, ref e);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // The control runs before base.OnFormClosing, so a Cancel it sets, or arguments it
            // replaces, reach FormBase and the FormClosing handlers.
            ctnSeznam.FormClosing(this, ref e);
            base.OnFormClosing(e);
        }
    }
}
