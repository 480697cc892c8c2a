/*
 * Wizard page that wraps ConflictResolvingControl, passing it the portal and database invoices and
 * the automatic-resolution flag. Activate writes the header line, lets the inner control refresh,
 * and enables Continue unless the conflict is Unsolvable. Whenever the inner control reports a
 * changed organisational unit, the page runs Activate again, so the header, the view and the
 * button follow the new choice.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ECommunication.SOLBEDEX.XML;
using ECommunication.UI.PVZP;
using static ECommunication.SOLBEDEX.XML.Execution;

namespace ECommunication.UI.SOLBEDEX
{
    /// <summary>
    /// Stranka pruvodce SOLBEDEX s rozpory hlavicky faktury z AIS a faktury podle smlouvy na portalu
    /// (ConflictResolvingControl). Pri neresitelnem rozporu nelze pokracovat.
    /// </summary>
    internal class WizzardConflictResolvingControl : WizzardBaseContentControl
    {
        private readonly Label lblHeader = new Label { Dock = DockStyle.Top, AutoSize = true };
        private readonly ConflictResolvingControl conflictResolvingControl = new ConflictResolvingControl { Dock = DockStyle.Fill };
        private readonly Button btnNext;

        public WizzardConflictResolvingControl()
        {
            btnNext = WizzardButtons.New("Pokračovat", (s, e) => OnNext(EventArgs.Empty));
            // The Fill control is added before the Top header so that docking gives it the
            // remaining space.
            Controls.Add(conflictResolvingControl);
            Controls.Add(lblHeader);
            Controls.Add(WizzardButtons.Create(btnNext,
                WizzardButtons.New("Zpět", (s, e) => OnBack(EventArgs.Empty)),
                WizzardButtons.New("Přerušit", (s, e) => OnInterrupt(EventArgs.Empty))));
            conflictResolvingControl.OrganizationUnitChanged += (s, e) => Activate();
        }

        /// <summary>
        /// These four values only feed the header line built in Activate; a change shows up at the
        /// next Activate.
        /// </summary>
        public string HealthInsuranceCompanyCode { get; set; }
        public string HealthInsuranceCompanyName { get; set; }
        public string HealthCareProviderCode { get; set; }
        public string User { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ResolveInvoiceConflictsAutomatically
        {
            get { return conflictResolvingControl.ResolveInvoiceConflictsAutomatically; }
            set { conflictResolvingControl.ResolveInvoiceConflictsAutomatically = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Faktura InvoiceFromServer
        {
            get { return conflictResolvingControl.InvoiceFromServer; }
            set { conflictResolvingControl.InvoiceFromServer = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Faktura InvoiceInDatabase
        {
            get { return conflictResolvingControl.InvoiceInDatabase; }
            set { conflictResolvingControl.InvoiceInDatabase = value; }
        }

        /// <summary>
        /// Delegates to the inner control, so the result reflects the invoices and choices
        /// currently set there.
        /// </summary>
        public ConflictTypeEnum GetIsConflict()
        {
            return conflictResolvingControl.GetIsConflict();
        }

        public void Activate()
        {
            lblHeader.Text = string.Format("{0} {1}, IČZ {2}, {3}", HealthInsuranceCompanyCode, HealthInsuranceCompanyName, HealthCareProviderCode, User);
            conflictResolvingControl.UpdateControls();
            // Only Unsolvable blocks moving on; any other ConflictTypeEnum value leaves Continue
            // enabled.
            btnNext.Enabled = GetIsConflict() != ConflictTypeEnum.Unsolvable;
        }
    }
}
