/*
 * Shows a server invoice's provider and payer fields read-only and flags each one that differs
 * from the database invoice, putting an error icon on unsolvable differences and a warning icon on
 * solvable ones. Assigning either invoice property reruns UpdateControls, so assign
 * InvoiceFromServer before InvoiceInDatabase: with only the database invoice set, the refresh goes
 * on to GetIsConflict, which throws on a null server invoice. The overall verdict from
 * ConflictResolver sets the appendix text and whether the auto-resolve checkbox is shown. Picking
 * an organisation unit writes its data into the server invoice, refreshes, and raises
 * OrganizationUnitChanged.
 */
using VALVIVEX.Tools.Exceptions;
using VALVIVEX.Tools.UI.Common;
using ECommunication.Properties;
using ECommunication.SOLBEDEX;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ECommunication.SOLBEDEX.XML;
using static ECommunication.SOLBEDEX.XML.Execution;

namespace ECommunication.UI.SOLBEDEX
{
    internal partial class ConflictResolvingControl : UserControl
    {
        /// <summary>
        /// Both invoices start null; the database one is the reference each server field is
        /// compared against.
        /// </summary>
        private Faktura _invoiceInDatabase;
        private Faktura _invoiceFromServer;

        public ConflictResolvingControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reads and writes the checkbox directly, so a value set while the checkbox is hidden for
        /// an unsolvable conflict is still kept.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ResolveInvoiceConflictsAutomatically
        {
            get { return chbResolveInvoiceConflictsAutomatically.Checked; }
            set { chbResolveInvoiceConflictsAutomatically.Checked = value; }
        }


        /// <summary>
        /// The setter refreshes at once, so the invoice must be fully populated before it is
        /// assigned.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Faktura InvoiceInDatabase
        {
            get { return _invoiceInDatabase; }
            set
            {
                _invoiceInDatabase = value;
                UpdateControls();
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Faktura InvoiceFromServer
        {
            get { return _invoiceFromServer; }
            set
            {
                _invoiceFromServer = value;
                UpdateControls();
            }
        }

        /// <summary>
        /// Needs both invoices; the overall verdict is left wholly to ConflictResolver.
        /// </summary>
        public ConflictTypeEnum GetIsConflict()
        {
            if (InvoiceInDatabase == null)
                throw new InvalidOperationException("InvoiceInDatabase property must not be null");
            if (InvoiceFromServer == null)
                throw new InvalidOperationException("InvoiceFromServer property must not be null");

            return ConflictResolver.GetIsConflict(InvoiceInDatabase, InvoiceFromServer);
        }

        /// <summary>
        /// With a null server invoice the text boxes keep whatever they showed before, but both
        /// icon providers are still cleared.
        /// </summary>
        public void UpdateControls()
        {
            if (InvoiceFromServer != null)
            {
                txtPoskytovatelICZ.Text = InvoiceFromServer.PoskytovatelICZ;
                txtPoskytovatelICO.Text = InvoiceFromServer.PoskytovatelICO;
                txtPoskytovatelJmeno.Text = InvoiceFromServer.PoskytovatelJmeno;
                txtPoskytovatelZarizeni.Text = InvoiceFromServer.PoskytovatelZarizeni;
                txtPoskytovatelUcet.Text = InvoiceFromServer.PoskytovatelUcet;
                txtPoskytovatelSpsym.Text = InvoiceFromServer.PoskytovatelSpsym;
                txtPoskytovatelEmail.Text = InvoiceFromServer.PoskytovatelEmail;

                txtPlatceKodZP.Text = InvoiceFromServer.PlatceKod;
                txtPlatceJmeno.Text = InvoiceFromServer.PlatceJmeno;
                txtPlatceUlice.Text = InvoiceFromServer.PlatceAdresaUlice;
                txtPlatceMesto.Text = InvoiceFromServer.PlatceAdresaMesto;
                txtPlatcePSC.Text = InvoiceFromServer.PlatceAdresaPsc;
            }

            // Clearing first stops marks from an earlier invoice from lingering on fields the
            // checks below mark as unchanged.
            errorProvider.Clear();
            warningProvider.Clear();

            if (InvoiceInDatabase != null)
            {
                // Each resolver call overwrites this out value before SetErrorProviders reads it,
                // so one variable serves all twelve checks.
                string error;
                SetErrorProviders(ConflictResolver.GetPoskytovatelICZIsInConflict(InvoiceInDatabase, InvoiceFromServer, out error), txtPoskytovatelICZ, error);
                SetErrorProviders(ConflictResolver.GetPoskytovatelICOIsInConflict(InvoiceInDatabase, InvoiceFromServer, out error), txtPoskytovatelICO, error);
                SetErrorProviders(ConflictResolver.GetPoskytovatelJmenoIsInConflict(InvoiceInDatabase, InvoiceFromServer, out error), txtPoskytovatelJmeno, error);
                SetErrorProviders(ConflictResolver.GetPoskytovatelZarizeniIsInConflict(InvoiceInDatabase, InvoiceFromServer, out error), txtPoskytovatelZarizeni, error);
                SetErrorProviders(ConflictResolver.GetPoskytovatelUcetIsInConflict(InvoiceInDatabase, InvoiceFromServer, out error), txtPoskytovatelUcet, error);
                SetErrorProviders(ConflictResolver.GetPoskytovatelSpsymIsInConflict(InvoiceInDatabase, InvoiceFromServer, out error), txtPoskytovatelSpsym, error);
                SetErrorProviders(ConflictResolver.GetPoskytovatelEmailIsInConflict(InvoiceInDatabase, InvoiceFromServer, out error), txtPoskytovatelEmail, error);

                SetErrorProviders(ConflictResolver.GetPlatceKodIsInConflict(InvoiceInDatabase, InvoiceFromServer, out error), txtPlatceKodZP, error);
                SetErrorProviders(ConflictResolver.GetPlatceJmenoIsInConflict(InvoiceInDatabase, InvoiceFromServer, out error), txtPlatceJmeno, error);
                SetErrorProviders(ConflictResolver.GetPlatceUliceIsInConflict(InvoiceInDatabase, InvoiceFromServer, out error), txtPlatceUlice, error);
                SetErrorProviders(ConflictResolver.GetPlatceMestoIsInConflict(InvoiceInDatabase, InvoiceFromServer, out error), txtPlatceMesto, error);
                SetErrorProviders(ConflictResolver.GetPlatcePscIsInConflict(InvoiceInDatabase, InvoiceFromServer, out error), txtPlatcePSC, error);

                // Only this overall verdict, not the per-field results, decides the appendix
                // message and whether auto-resolve is offered.
                if (ConflictTypeEnum.Unsolvable == GetIsConflict())
                {
                    labApendix.Text = Resources.IT_IS_NOT_POSSIBLE_RESOLVE_THIS_CONFLICTS;
                    labApendix.ForeColor = Color.DarkRed;
                    chbResolveInvoiceConflictsAutomatically.Visible = false;
                }
                else
                {
                    labApendix.Text = Resources.IF_YOU_CONTINUE_INVOICE_WILL_BE_ADJUSTED;
                    labApendix.ForeColor = Color.FromKnownColor(KnownColor.WindowText);
                    chbResolveInvoiceConflictsAutomatically.Visible = true;
                }
            }
        }

        /// <summary>
        /// Keeps at most one icon per field by blanking the other provider; for example, Solvable
        /// puts the resolver's message on the warning icon and removes any error icon. Any value
        /// outside the three handled cases throws.
        /// </summary>
        private void SetErrorProviders(ConflictTypeEnum conflictType, Control control, string error)
        {
            switch (conflictType)
            {
                case ConflictTypeEnum.NoConflict:
                    errorProvider.SetError(control, String.Empty);
                    warningProvider.SetError(control, String.Empty);
                    break;
                case ConflictTypeEnum.Solvable:
                    errorProvider.SetError(control, String.Empty);
                    warningProvider.SetError(control, error);
                    break;
                case ConflictTypeEnum.Unsolvable:
                    errorProvider.SetError(control, error);
                    warningProvider.SetError(control, String.Empty);
                    break;
                default:
                    throw new InvalidEnumArgumentException("conflictType", (int)conflictType, typeof(ConflictTypeEnum));
            }
        }

        /// <summary>
        /// The wait cursor is restored after the try block, and because the catch shows the error
        /// instead of rethrowing, it is restored on failure too.
        /// </summary>
        private void btnSelectOrgJednotka_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                SelectOrgUnit();
            }
            catch (Exception ex)
            {
                BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, ex);
            }

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Throws on a missing invoice and raises a UserException when the server invoice offers no
        /// organisation units.
        /// </summary>
        private void SelectOrgUnit()
        {
            if (InvoiceFromServer == null)
                throw new InvalidOperationException("No InvoiceFromServer");
            if (InvoiceInDatabase == null)
                throw new InvalidOperationException("No InvoiceInDatabase");

            if (InvoiceFromServer.OrgJednotky.Count < 1)
                throw new UserException(Resources.NO_ORG_UNITS_AVAILABLE);

            using (SelectOrgUnitFrm frm = new SelectOrgUnitFrm())
            {
                frm.DataSource = InvoiceFromServer.OrgJednotky;
                // Preselects the unit matching the database invoice's ICZ, ICO and account, so the
                // dialog opens on the current choice.
                if (InvoiceInDatabase != null)
                    frm.SetCurrentOrgUnit(InvoiceInDatabase.PoskytovatelICZ, InvoiceInDatabase.PoskytovatelICO, InvoiceInDatabase.PoskytovatelUcet);

                if (frm.ShowDialog(this) == DialogResult.OK)
                {
                    // A dialog closed with OK but no selected unit changes nothing and raises no
                    // event.
                    OrgJednotka org = frm.CurrentOrgUnit;
                    if (org != null)
                    {
                        // Only these five provider fields are replaced; Spsym and e-mail keep
                        // their server values. The server invoice object itself is modified, so
                        // whoever assigned it sees the change.
                        InvoiceFromServer.PoskytovatelICZ = org.ICZ;
                        InvoiceFromServer.PoskytovatelICO = org.ICO;
                        InvoiceFromServer.PoskytovatelJmeno = org.Oznaceni;
                        InvoiceFromServer.PoskytovatelZarizeni = org.Oznaceni2;
                        InvoiceFromServer.PoskytovatelUcet = org.Ucet;

                        // Refreshing reruns every field comparison, so the new unit may add or
                        // remove conflicts.
                        UpdateControls();

                        // Raised after the refresh, so handlers see the updated invoice and icons.
                        OnOrganizationUnitChanged(EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Raised only when the user picks a unit in the dialog, not when the invoice properties
        /// are assigned.
        /// </summary>
        public event EventHandler OrganizationUnitChanged;
        protected virtual void OnOrganizationUnitChanged(EventArgs e)
        {
            if (this.OrganizationUnitChanged != null)
                this.OrganizationUnitChanged(this, e);
        }
    }
}
