/*
 * Shows a filter panel for a number that comes in two kinds: the user picks electronic or paper
 * with two radio buttons and types into the matching text boxes. Each radio handler enables only
 * its own boxes. The CisloPNTyp setter sets both the radio and the box state, and the text
 * properties read and write the boxes directly. When the panel becomes visible, focus moves to an
 * enabled box.
 */
using System;
using System.Windows.Forms;

namespace valvivex.eneschopenka.UI.Sklad {
	public partial class CtrUserFilterCPN : UserControl {

		#region constructors
		public CtrUserFilterCPN() {
			InitializeComponent();
		}

		#endregion
		#region events
		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);
			// ParentForm must already exist at load. The close button then answers both Enter and
			// Esc on the hosting form.
			ParentForm.AcceptButton = btnZavri;
			ParentForm.CancelButton = btnZavri;
		}
		#endregion

		#region internal properties

		internal FiltrTypCislaPN CisloPNTyp {

			get {
				// Any state where the paper radio is not checked reads as Elektronicka, including
				// when neither radio is checked.
				FiltrTypCislaPN typ = FiltrTypCislaPN.Elektronicka;
				if (rdbPapirova.Checked) typ = FiltrTypCislaPN.Vystavujicipracovnika;
				return typ;
			}

			// Enabled is set here as well because CheckedChanged does not fire when the radio is
			// already checked, so the boxes could otherwise stay out of step.
			set {
				if (value == FiltrTypCislaPN.Vystavujicipracovnika) {
					rdbPapirova.Checked = true;
					txtCisloPNcpn.Enabled = true;
					txtCisloPNepn1.Enabled = false;
					txtCisloPNepn2.Enabled = false;
				}
				else {
					// Every value other than Vystavujicipracovnika lands in this branch.
					rdbElektronicka.Checked = true;
					txtCisloPNcpn.Enabled = false;
					txtCisloPNepn1.Enabled = true;
					txtCisloPNepn2.Enabled = true;
				}
			}

		}

		internal string CisloPNcpn {
			get { return txtCisloPNcpn.Text; }
			set { txtCisloPNcpn.Text = value; }
		}

		internal string cisloPNepn1 {
			get { return txtCisloPNepn1.Text; }
			set { txtCisloPNepn1.Text = value; }
		}

		internal string cisloPNepn2 {
			get { return txtCisloPNepn2.Text; }
			set { txtCisloPNepn2.Text = value; }
		}

		#endregion

		#region GUI events

		/// <summary>
		/// Only the first entry puts the caret at the start with nothing selected; later entries
		/// keep the default selection.
		/// </summary>
		bool cisloPNcpnFirstEnter = true;
		private void txtCisloPNcpn_Enter( object sender, EventArgs e ) {
			if( cisloPNcpnFirstEnter ) {
				txtCisloPNcpn.SelectionStart = 0;
				txtCisloPNcpn.SelectionLength = 0;
				cisloPNcpnFirstEnter = false;
			}
		}

		bool cisloPNepn1FirstEnter = true;
		private void txtCisloPNepn1_Enter( object sender, EventArgs e ) {
			if( cisloPNepn1FirstEnter ) {
				txtCisloPNepn1.SelectionStart = 0;
				txtCisloPNepn1.SelectionLength = 0;
				cisloPNepn1FirstEnter = false;
			}
		}

		bool cisloPNepn2FirstEnter = true;
		private void txtCisloPNepn2_Enter( object sender, EventArgs e ) {
			if( cisloPNepn2FirstEnter ) {
				txtCisloPNepn2.SelectionStart = 0;
				txtCisloPNepn2.SelectionLength = 0;
				cisloPNepn2FirstEnter = false;
			}
		}
		#endregion

		private void rdbPapirova_CheckedChanged( object sender, EventArgs e ) {
			if( rdbPapirova.Checked ) {
				txtCisloPNcpn.Enabled = true;
			}
			else {
				txtCisloPNcpn.Enabled = false;
			}
		}

		private void rdbElektronicka_CheckedChanged( object sender, EventArgs e ) {
			if( rdbElektronicka.Checked ) {
				txtCisloPNepn1.Enabled = true;
				txtCisloPNepn2.Enabled = true;
			}
			else {
				txtCisloPNepn1.Enabled = false;
				txtCisloPNepn2.Enabled = false;
			}
		}

		private void CtrUserFilterCPN_VisibleChanged( object sender, EventArgs e ) {
			// If both boxes are enabled, txtCisloPNepn1 ends up focused because it is selected
			// last. This happens when CisloPNTyp was never set, since the designer leaves all
			// boxes enabled.
			if( txtCisloPNcpn.Enabled ) txtCisloPNcpn.Select();
			if( txtCisloPNepn1.Enabled ) txtCisloPNepn1.Select();
		}
	}
}
