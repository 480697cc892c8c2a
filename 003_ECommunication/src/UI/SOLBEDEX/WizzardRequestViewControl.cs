/*
 * Shows the request as plain text in one label. Assigning Request rebuilds the whole text:
 * insurance company, the invoice's provider header, one line per invoice item, and one line per
 * attachment with its size in bytes.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using ECommunication.SOLBEDEX;
using ECommunication.SOLBEDEX.XML;
using ECommunication.UI.PVZP;

namespace ECommunication.UI.SOLBEDEX
{
    /// <summary>
    /// Prvni stranka pruvodce SOLBEDEX: hlavicka faktury z AIS a soubory podani pred prihlasenim.
    /// </summary>
    internal class WizzardRequestViewControl : WizzardBaseContentControl
    {
        private readonly Label lblRequest = new Label { Dock = DockStyle.Fill };
        private PortalSolbedexRequest _request;

        public WizzardRequestViewControl()
        {
            Controls.Add(lblRequest);
            Controls.Add(WizzardButtons.Create(
                WizzardButtons.New("Další", (s, e) => OnNext(EventArgs.Empty)),
                WizzardButtons.New("Nastavení", (s, e) => OnSettings(EventArgs.Empty)),
                WizzardButtons.New("Přerušit", (s, e) => OnInterrupt(EventArgs.Empty))));
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public PortalSolbedexRequest Request
        {
            get { return _request; }
            set
            {
                _request = value;
                StringBuilder sb = new StringBuilder();
                // A null request leaves the builder empty, so the label is cleared.
                if (value != null)
                {
                    Faktura f = value.Faktura;
                    sb.AppendFormat("Pojišťovna: {0} {1}", value.HicCode, value.HicName).AppendLine();
                    sb.AppendFormat("Poskytovatel: {0}, IČZ {1}, IČO {2}, účet {3}", f.PoskytovatelJmeno, f.PoskytovatelICZ, f.PoskytovatelICO, f.PoskytovatelUcet).AppendLine();
                    foreach (Polozka p in f.Polozky)
                        sb.AppendFormat("Faktura: {0} ({1}), částka {2:#0.00}", p.CisloDavky, p.Obdobi, p.Cena).AppendLine();
                    foreach (Attachment a in value.Attachments)
                        sb.AppendFormat("Soubor: {0} ({1} B)", a.FileSource.Name, a.FileSource.Content == null ? 0 : a.FileSource.Content.Length).AppendLine();
                }
                lblRequest.Text = sb.ToString();
            }
        }
    }
}
