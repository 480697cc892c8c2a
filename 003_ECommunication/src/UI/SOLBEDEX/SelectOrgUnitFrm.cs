/*
 * Dialog listing organisational units for the user to pick one. The list is bound through
 * DataSource and each item is formatted into one line. SetCurrentOrgUnit preselects a unit, and
 * CurrentOrgUnit returns the selection after OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ECommunication.SOLBEDEX.XML;
using ECommunication.UI.PVZP;

namespace ECommunication.UI.SOLBEDEX
{
    /// <summary>
    /// Vyber organizacni jednotky poskytovatele ze seznamu, ktery vratil portal.
    /// </summary>
    internal class SelectOrgUnitFrm : Form
    {
        private readonly ListBox lbOrgUnits = new ListBox { Dock = DockStyle.Fill, FormattingEnabled = true };

        public SelectOrgUnitFrm()
        {
            Text = "Výběr organizační jednotky";
            Button btnOk = WizzardButtons.New("OK", (s, e) => DialogResult = DialogResult.OK);
            Controls.Add(lbOrgUnits);
            Controls.Add(WizzardButtons.Create(WizzardButtons.New("Storno", (s, e) => DialogResult = DialogResult.Cancel), btnOk));
            AcceptButton = btnOk;
            // Each OrgJednotka is shown as its two names followed by IČZ, IČO and account.
            lbOrgUnits.Format += (s, e) =>
            {
                OrgJednotka org = (OrgJednotka)e.ListItem;
                e.Value = string.Format("{0} {1} (IČZ {2}, IČO {3}, účet {4})", org.Oznaceni, org.Oznaceni2, org.ICZ, org.ICO, org.Ucet);
            };
        }

        public List<OrgJednotka> DataSource
        {
            get { return (List<OrgJednotka>)lbOrgUnits.DataSource; }
            set { lbOrgUnits.DataSource = value; }
        }

        /// <summary>
        /// Vybrana jednotka; null, kdyz neni vybrana zadna.
        /// </summary>
        public OrgJednotka CurrentOrgUnit
        {
            get { return lbOrgUnits.SelectedItem as OrgJednotka; }
        }

        /// <summary>
        /// Vybere jednotku s danym ICZ, ICO a uctem (faktura z AIS); jinak zustane prvni.
        /// </summary>
        public void SetCurrentOrgUnit(string icz, string ico, string ucet)
        {
            List<OrgJednotka> list = DataSource;
            if (list == null)
                return;
            // An exact match on all three values wins; otherwise the first unit with the same ICZ
            // is taken. For example, with units (A, 1, x) and (A, 2, y) and arguments (A, 3, z)
            // there is no exact match, so the first unit is selected by ICZ. With no ICZ match the
            // selection is left unchanged.
            int index = list.FindIndex(o => o.ICZ == icz && o.ICO == ico && o.Ucet == ucet);
            if (index < 0)
                index = list.FindIndex(o => o.ICZ == icz);
            if (index >= 0)
                lbOrgUnits.SelectedIndex = index;
        }
    }
}
