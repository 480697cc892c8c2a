/*
 * First page of the wizard: assigning Request rebuilds a read-only text summary of it, and its
 * buttons only raise Next, Settings or Interrupt, with no way back.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using ECommunication.PVZP;

namespace ECommunication.UI.PVZP
{
    /// <summary>
    /// Prvni stranka pruvodce PVZP: ukaze fakturu a soubory podani pred prihlasenim.
    /// </summary>
    internal class WizzardRequestViewControl : WizzardBaseContentControl
    {
        private readonly Label lblRequest = new Label { Dock = DockStyle.Fill };
        private PortalPvzpRequest _request;

        public WizzardRequestViewControl()
        {
            FlowLayoutPanel buttons = WizzardButtons.Create(
                WizzardButtons.New("Další", (s, e) => OnNext(EventArgs.Empty)),
                WizzardButtons.New("Nastavení", (s, e) => OnSettings(EventArgs.Empty)),
                WizzardButtons.New("Přerušit", (s, e) => OnInterrupt(EventArgs.Empty)));
            Controls.Add(lblRequest);
            Controls.Add(buttons);
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public PortalPvzpRequest Request
        {
            get { return _request; }
            set
            {
                // The text is rebuilt on each assignment; a null request leaves the label empty.
                _request = value;
                StringBuilder sb = new StringBuilder();
                if (value != null)
                {
                    sb.AppendFormat("Pojišťovna: {0} {1}", value.HicCode, value.Invoice.Odb_Nazev).AppendLine();
                    // The date prints as day.month.year and the amount with two decimals in the
                    // current culture, e.g. 1234.5 becomes 1234.50 or 1234,50.
                    sb.AppendFormat("Faktura: {0} ({1:dd.MM.yyyy}), částka {2:#0.00}", value.Invoice.Cislo_faktury, value.Invoice.Datum_vystaveni, value.Invoice.Castka).AppendLine();
                    sb.AppendFormat("IČZ: {0}, IČO: {1}", value.Invoice.ICZ, value.Invoice.ICO).AppendLine();
                    // One line per file with its Zdroj and the count of its Davky; a request with
                    // no files adds no such lines.
                    foreach (var soubor in value.Files)
                        sb.AppendFormat("Soubor: {0} ({1} dávek)", soubor.Zdroj, soubor.Davky.Count).AppendLine();
                }
                lblRequest.Text = sb.ToString();
            }
        }
    }
}
