/*
 * InvoiceFromServer and InvoiceInDatabase must be set before Activate, which binds the list to the
 * portal invoice's units and preselects one by ICZ. Pressing Next then overwrites five provider
 * fields of InvoiceFromServer with the chosen unit and raises OnNext.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ECommunication.SOLBEDEX.XML;
using ECommunication.UI.PVZP;

namespace ECommunication.UI.SOLBEDEX
{
    /// <summary>
    /// Stranka pruvodce SOLBEDEX pro vyber organizacni jednotky, kdyz jich portal vratil vic.
    /// Vybrana jednotka se zapise do hlavicky faktury z portalu.
    /// </summary>
    internal class WizzardOrgUnitControl : WizzardBaseContentControl
    {
        private readonly ListBox lbOrgUnits = new ListBox { Dock = DockStyle.Fill, FormattingEnabled = true };

        public WizzardOrgUnitControl()
        {
            Controls.Add(lbOrgUnits);
            Controls.Add(new Label { Text = "Vyberte organizační jednotku:", Dock = DockStyle.Top, AutoSize = true });
            Controls.Add(WizzardButtons.Create(
                WizzardButtons.New("Další", btnNext_Click),
                WizzardButtons.New("Zpět", (s, e) => OnBack(EventArgs.Empty)),
                WizzardButtons.New("Přerušit", (s, e) => OnInterrupt(EventArgs.Empty))));
            // Uses the same one-line format as SelectOrgUnitFrm: both names, then IČZ, IČO and
            // account.
            lbOrgUnits.Format += (s, e) =>
            {
                OrgJednotka org = (OrgJednotka)e.ListItem;
                e.Value = string.Format("{0} {1} (IČZ {2}, IČO {3}, účet {4})", org.Oznaceni, org.Oznaceni2, org.ICZ, org.ICO, org.Ucet);
            };
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Faktura InvoiceFromServer { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Faktura InvoiceInDatabase { get; set; }

        /// <summary>
        /// Naplni seznam jednotkami z portalu a vybere tu s ICZ faktury z AIS.
        /// </summary>
        public void Activate()
        {
            // Clearing DataSource first makes the list rebind even when the same list object is
            // assigned again.
            lbOrgUnits.DataSource = null;
            lbOrgUnits.DataSource = InvoiceFromServer.OrgJednotky;
            // Matches on ICZ alone. With no database invoice the predicate is always false, so
            // index is -1 and the default selection stays.
            int index = InvoiceFromServer.OrgJednotky.FindIndex(o => InvoiceInDatabase != null && o.ICZ == InvoiceInDatabase.PoskytovatelICZ);
            if (index >= 0)
                lbOrgUnits.SelectedIndex = index;
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            OrgJednotka org = lbOrgUnits.SelectedItem as OrgJednotka;
            // Without a selected unit the click does nothing and the page stays.
            if (org == null)
                return;
            // ICZ, ICO and account are copied as they are; Oznaceni becomes the provider name and
            // Oznaceni2 the facility.
            InvoiceFromServer.PoskytovatelICZ = org.ICZ;
            InvoiceFromServer.PoskytovatelICO = org.ICO;
            InvoiceFromServer.PoskytovatelJmeno = org.Oznaceni;
            InvoiceFromServer.PoskytovatelZarizeni = org.Oznaceni2;
            InvoiceFromServer.PoskytovatelUcet = org.Ucet;
            OnNext(EventArgs.Empty);
        }
    }
}
