using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace valvivex.eneschopenka.UI.Sklad
{
    /// <summary>Ovládací prvek pro zobrazení a nastavení filtru.</summary>
    public partial class CtrUserFilter : UserControl
	{
		private string[] nenastaven = new string[] { "Nenastaven" };
		private string[] nenastaveno = new string[] { "Nenastaveno" };
		/// <summary>
		/// The number filter is kept in these fields. cmbCisloPN only shows a one-item summary of
		/// them.
		/// </summary>
		private FiltrTypCislaPN cisloPNTyp = FiltrTypCislaPN.Elektronicka;
		private string cisloPNcpn = "";
		private string cisloPNepn1 = "";
		private string cisloPNepn2 = "";

		private bool reactEvents;


		/// <summary>Konstruktor</summary>
		public CtrUserFilter()
		{
			InitializeComponent();
			// Placeholder sources keep the combos non-empty until real data is loaded.
			cmbUzivatel.DataSource = nenastaven;
			cmbCisloPN.DataSource = nenastaveno;
			// Set only after the designer setup and placeholder binding, so events raised by them
			// start no reload.
			reactEvents = true;
		}
		/// <summary>Událost vyvolá požadavek na načtení záznamů.</summary>
		internal event EventHandler CtrFilterSet_LoadClick;
		/// <summary>Událost vyvolá požadavek na datový zdroj pro seznam uživatelů.</summary>
		internal event CtrFilterUsersNeededHandler CtrFilterSet_UsersNeeded;

		/// <summary>Klik na tlačítko pro načtení</summary>
		private void btnLoad_Click( object sender, EventArgs e )
		{
			// Stops a pending delayed reload so that a click does not load twice.
			timerLoadData.Enabled = false;
			if (CtrFilterSet_LoadClick != null)
				CtrFilterSet_LoadClick( this, e );
		}
		/// <summary>Změna některého filtrovacího pravidla.</summary>
		/// <param name="e">Argumenty události</param>
		protected virtual void OnFilterConditionChanged( EventArgs e )
		{
			if (!UIHelper.IsDesignMode( this ) && reactEvents)
			{
				// Debounce: every change restarts the 3000 ms wait, so the reload runs 3 s after
				// the last change, not after the first one.
				if (!timerLoadData.Enabled)
					timerLoadData.Enabled = true;
				else
				{
					timerLoadData.Stop();
					timerLoadData.Start();
				}
			}
		}

		/// <summary>Uplynutí času po změně filtru - načtení záznamů.</summary>
		private void timerLoadData_Tick( object sender, EventArgs e )
		{
			// Disabled first so the timer fires only once per series of changes.
			timerLoadData.Enabled = false;
			btnLoad_Click( sender, e );
		}

		/// <summary>Vrací se true, když je zaškrtnuto "Zahrnout smazané".</summary>
		internal bool DeletedChecked
		{
            get { return chbDeleted.Checked; }
        }

		/// <summary>Vrací se true, když je zaškrtnuto "Období".</summary>
		internal bool PeriodChecked
		{
            get { return chbPeriod.Checked; }
        }
		/// <summary>Vrací dolní mez intervalu pro období vytvoření neschopenky.</summary>
		internal DateTime PeriodFrom
		{
            get { return dtpPeriodFrom.Value; }
        }
		/// <summary>Vrací horní mez intervalu pro období vytvoření neschopenky.</summary>
		internal DateTime PeriodTo
		{
            get { return dtpPeriodTo.Value; }
        }

		/// <summary>Vrací se true, když je zaškrtnuto "RČ pacienta".</summary>
		internal bool PacientRCChecked
		{
            get { return chbPacientRC.Checked; }
        }
		/// <summary>Vrací rodné číslo pacienta pro filtr.</summary>
		internal string PacientRC
		{
            // The birth number is compared without the slash. For example "855101/1234 " gives
            // "8551011234".
            get { return txtPacientRC.Text.Replace( "/", "" ).Trim().ToUpper(); }
        }
		/// <summary>Vrací se true, když je zaškrtnuto "Příjmení pac.".</summary>
		internal bool PacientPrijmeniChecked
		{
            get { return chbPacientPrijmeni.Checked; }
        }
		/// <summary>Vrací příjmení pacienta pro filtr.</summary>
		internal string PacientPrijmeni
		{
            get { return txtPacientPrijmeni.Text.Trim(); }
        }
		/// <summary>Vrací se true, když je zaškrtnuto "Jméno pac.".</summary>
		internal bool PacientJmenoChecked
		{
            get { return chbPacientJmeno.Checked; }
        }
		/// <summary>Vrací jméno pacienta pro filtr.</summary>
		internal string PacientJmeno
		{
            get { return txtPacientJmeno.Text.Trim(); }
        }

		/// <summary>Vrací se true, když je zaškrtnuto "Uživatel".</summary>
		internal bool UzivatelChecked
		{
            get { return chbUzivatel.Checked; }
        }
		/// <summary>Vrací Id vybraného uživatele pro filtr.</summary>
		internal int UzivatelId
		{
			get
			{
				// int.MinValue is returned when there is no selected value. When there is one, the
				// cast requires UserId to be an int.
				int id = int.MinValue;
				if (cmbUzivatel.SelectedValue != null)
					id = (int)cmbUzivatel.SelectedValue;
				return id;
            }
        }

		/// <summary>Vrací se true, když je zaškrtnuto "Číslo PN".</summary>
		internal bool CisloPNChecked
		{
			get { return chbCisloPN.Checked; }
		}
		/// <summary>Vrací se typ pro filtr Čísla neschopenky. </summary>
		internal FiltrTypCislaPN CisloPNTyp
		{
			get { return this.cisloPNTyp; }
		}
		/// <summary>Vrací se klasické číslo neschopenky pro filtr.</summary>
		internal string CisloPNcpn
		{
			// The classic number is trimmed and upper-cased. The electronic parts below are only
			// trimmed.
			get { return this.cisloPNcpn.Trim().ToUpper(); }
		}
		/// <summary>
		/// Vrací se první část el.čísla neschopenky (první číselný blok) pro filtr.
		/// </summary>
		internal string CisloPNepn1
		{
			get { return this.cisloPNepn1.Trim(); }
		}
		/// <summary>
		/// Vrací se druhá část el.čísla neschopenky
		/// (kontrolní číslo-dvě číslice za pomlčkou) pro filtr.
		/// </summary>
		internal string CisloPNepn2
		{
			get { return this.cisloPNepn2.Trim(); }
		}

		/// <summary>Událost - změna stavu čekboxu "Zahrnout smazané"</summary>
		private void chbDeleted_CheckedChanged( object sender, EventArgs e )
		{
			// No reload is requested while the control is hidden or disabled, or while reactEvents
			// is false.
			if (!UIHelper.IsDesignMode( this ) && this.Visible && this.Enabled && reactEvents)
				OnFilterConditionChanged( new EventArgs() );
		}

		/// <summary>Událost - změna stavu čekboxu "Období"</summary>
		private void chbPeriod_CheckedChanged( object sender, EventArgs e )
		{
			// The pickers are merely disabled. PeriodFrom and PeriodTo still return their values,
			// so callers must test PeriodChecked.
			if (chbPeriod.Checked)
			{
				dtpPeriodFrom.Enabled = true;
				dtpPeriodTo.Enabled = true;
			}
			else
			{
				dtpPeriodFrom.Enabled = false;
				dtpPeriodTo.Enabled = false;
			}
			if (!UIHelper.IsDesignMode( this ) && this.Visible && this.Enabled && reactEvents)
				OnFilterConditionChanged( new EventArgs() );
		}
		/// <summary>Událost - změna datumu v DataPikeru - dtpPeriodFrom</summary>
		private void dtpPeriodFrom_ValueChanged( object sender, EventArgs e )
		{
			if (!UIHelper.IsDesignMode( this ) && this.Visible && this.Enabled && reactEvents)
				OnFilterConditionChanged( new EventArgs() );
		}
		/// <summary>
		/// Událost - úvolnění akceptování vybraného data v DataPikeru - dtpPeriodFrom
		/// </summary>
		private void dtpPeriodFrom_CloseUp( object sender, EventArgs e )
		{
			// Both CloseUp and ValueChanged only restart the same timer, so together they cause a
			// single reload.
			if (!UIHelper.IsDesignMode( this ) && this.Visible && this.Enabled && reactEvents)
				OnFilterConditionChanged( new EventArgs() );
		}
		/// <summary>Událost - změna datumu v DataPikeru - dtpPeriodTo</summary>
		private void dtpPeriodTo_ValueChanged( object sender, EventArgs e )
		{
			if (!UIHelper.IsDesignMode( this ) && this.Visible && this.Enabled && reactEvents)
				OnFilterConditionChanged( new EventArgs() );
		}
		/// <summary>
		/// Událost - úvolnění akceptování vybraného data v DataPikeru - dtpPeriodTo
		/// </summary>
		private void dtpPeriodTo_CloseUp( object sender, EventArgs e )
		{
			if (!UIHelper.IsDesignMode( this ) && this.Visible && this.Enabled && reactEvents)
				OnFilterConditionChanged( new EventArgs() );
		}

		/// <summary>Událost - změna stavu čekboxu "RČ pacienta"</summary>
		private void chbPacientRC_CheckedChanged( object sender, EventArgs e )
		{
			if (chbPacientRC.Checked)
			{
				txtPacientRC.Enabled = true;
			}
			else
			{
				txtPacientRC.Enabled = false;
			}
			if (!UIHelper.IsDesignMode( this ) && this.Visible && this.Enabled && reactEvents)
				OnFilterConditionChanged( new EventArgs() );
		}
		/// <summary>Událost - změna textu v textboxu "RČ pacienta"</summary>
		private void txtPacientRC_TextChanged( object sender, EventArgs e )
		{
			if (!UIHelper.IsDesignMode( this ) && this.Visible && this.Enabled && reactEvents)
				OnFilterConditionChanged( new EventArgs() );
		}

		/// <summary>Událost - změna stavu čekboxu "Příjmení pac."</summary>
		private void chbPacientPrijmeni_CheckedChanged( object sender, EventArgs e )
		{
			if (chbPacientPrijmeni.Checked)
			{
				txtPacientPrijmeni.Enabled = true;
			}
			else
			{
				txtPacientPrijmeni.Enabled = false;
			}
			if (!UIHelper.IsDesignMode( this ) && this.Visible && this.Enabled && reactEvents)
				OnFilterConditionChanged( new EventArgs() );
		}
		/// <summary>Událost - změna textu v textboxu "Příjmení pacienta"</summary>
		private void txtPacientPrijmeni_TextChanged( object sender, EventArgs e )
		{
			if (!UIHelper.IsDesignMode( this ) && this.Visible && this.Enabled && reactEvents)
				OnFilterConditionChanged( new EventArgs() );
		}

		/// <summary>Událost - změna stavu čekboxu "Jméno pac."</summary>
		private void chbPacientJmeno_CheckedChanged( object sender, EventArgs e )
		{
			if (chbPacientJmeno.Checked)
			{
				txtPacientJmeno.Enabled = true;
			}
			else
			{
				txtPacientJmeno.Enabled = false;
			}
			if (!UIHelper.IsDesignMode( this ) && this.Visible && this.Enabled && reactEvents)
				OnFilterConditionChanged( new EventArgs() );
		}
		/// <summary>Událost - změna textu v textboxu "Jméno"</summary>
		private void txtPacientJmeno_TextChanged( object sender, EventArgs e )
		{
			if (!UIHelper.IsDesignMode( this ) && this.Visible && this.Enabled && reactEvents)
				OnFilterConditionChanged( new EventArgs() );
		}

		/// <summary>Událost - změna stavu čekboxu "Uživatel"</summary>
		private void chbUzivatel_CheckedChanged( object sender, EventArgs e )
		{
			if (chbUzivatel.Checked)
			{
				// A reference comparison with the placeholder array means the user list is
				// requested only on the first check. Later checks reuse it.
				if (cmbUzivatel.DataSource == nenastaven)
				{
					// A handler must be attached before the box is first checked, otherwise this
					// throws.
					if (CtrFilterSet_UsersNeeded == null)
						throw new NullReferenceException(
							"Není nastaven CtrFilterSet_UsersNeeded, nelze načíst seznam uživateů do filtru" );

					var args = new CtrFilterUsersNeededEventArgs();
					CtrFilterSet_UsersNeeded( this, args );
					// The handler must fill UsersList. DisplayMember and ValueMember name
					// properties of FiltrUserRowList, so renaming those breaks the binding.
					cmbUzivatel.DataSource = args.UsersList;
					cmbUzivatel.DisplayMember = "UserJmeno";
					cmbUzivatel.ValueMember = "UserId";
				}
				cmbUzivatel.Enabled = true;
			}
			else
			{
				cmbUzivatel.Enabled = false;
			}
			if (!UIHelper.IsDesignMode( this ) && this.Visible && this.Enabled && reactEvents)
				OnFilterConditionChanged( new EventArgs() );
		}

		/// <summary>Událost - změna vybraného uživatele</summary>
		private void cmbUzivatel_SelectedIndexChanged( object sender, EventArgs e )
		{
			if (!UIHelper.IsDesignMode( this ) && this.Visible && this.Enabled && reactEvents)
				OnFilterConditionChanged( new EventArgs() );
        }
		/// <summary>Událost - uzavření seznamu uživatelů</summary>
		private void cmbUzivatel_DropDownClosed( object sender, EventArgs e )
		{
			// Like SelectedIndexChanged, this only restarts the timer, so both together lead to
			// one reload.
			if (!UIHelper.IsDesignMode( this ) && this.Visible && this.Enabled && reactEvents)
				OnFilterConditionChanged( new EventArgs() );
		}

		/// <summary>
		/// Událost - změna stavu čekboxu "Číslo PN:"
		/// </summary>
		private void chbCisloPN_CheckedChanged( object sender, EventArgs e )
		{
			if (chbCisloPN.Checked)
			{
				cmbCisloPN.Enabled = true;
			}
			else
			{
				cmbCisloPN.Enabled = false;
			}
			if (!UIHelper.IsDesignMode( this ) && this.Visible && this.Enabled && reactEvents)
				OnFilterConditionChanged( new EventArgs() );
		}
		/// <summary>
		/// Událost - rozbalení combo boxu "Číslo PN" pro nastavení čísla neschopenky pro filtr
		/// </summary>
		private void cmbCisloPN_DropDown( object sender, EventArgs e )
		{
			// The number is edited in a modal dialog instead of the list. The four values are read
			// back whatever the dialog result is.
			using (var frm = new UserFilterCPNFrm( "" ))
			{
				frm.CisloPNTyp = this.cisloPNTyp;
				frm.CisloPNcpn = this.cisloPNcpn;
				frm.CisloPNepn1 = this.cisloPNepn1;
				frm.CisloPNepn2 = this.cisloPNepn2;
				frm.ShowDialog( UIHelper.WindowFromHandle( this.Handle ) );
				cisloPNTyp = frm.CisloPNTyp;
				cisloPNcpn = frm.CisloPNcpn;
				cisloPNepn1 = frm.CisloPNepn1;
				cisloPNepn2 = frm.CisloPNepn2;
            }
			// Closing the list and refreshing the box text are left to timerZavritCombo, which
			// ticks after 10 ms.
			timerZavritCombo.Start();
		}
		/// <summary>
		/// Událost - uplynutí času pro ůplné uzavření listboxe comboboxu "Číslo PN"
		/// </summary>
		private void timerZavritCombo_Tick( object sender, EventArgs e )
		{
			timerZavritCombo.Stop();
			// The list is closed on a separate timer tick so that it happens after the DropDown
			// handler has returned. The dialog replaces the list, whose drop-down height is set to
			// 1.
			cmbCisloPN.DroppedDown = false;
			// An empty electronic number shows "El.", otherwise the two parts are joined. For
			// example "123" and "45" give "123-45".
			if (cisloPNTyp == FiltrTypCislaPN.Elektronicka)
			{
				if (string.IsNullOrEmpty( cisloPNepn1 ) && string.IsNullOrEmpty( cisloPNepn2 ))
					cmbCisloPN.DataSource = new string[] { "El." };
				else
					cmbCisloPN.DataSource = new string[] { cisloPNepn1.Trim() + "-" + cisloPNepn2.Trim() };
			}
			else
			{
				if (string.IsNullOrEmpty( cisloPNcpn ))
					cmbCisloPN.DataSource = new string[] { "Pap." };
				else
					cmbCisloPN.DataSource = new string[] { cisloPNcpn.Trim() };
			}
			// The data source always has exactly one item, so index 0 shows the summary.
			cmbCisloPN.SelectedIndex = 0;
			cmbCisloPN.Select();
			if (!UIHelper.IsDesignMode( this ) && this.Visible && this.Enabled && reactEvents)
				OnFilterConditionChanged( new EventArgs() );
		}
	}

	/// <summary>Datová struktura pro položku seznamu uživatelů.</summary>
	internal class FiltrUserRowList
	{
		/// <summary>Id uživatelského účtu v aplikaci.</summary>
		public int UserId { get; set; }
		/// <summary>Jméno uživatelského účtu v aplikaci.</summary>
		public string UserJmeno { get; set; }

	}

	/// <summary>Argumenty pro událost požadavku na datový zdroj pro seznam uživatelů.</summary>
	internal class CtrFilterUsersNeededEventArgs : EventArgs
	{
		/// <summary>Seznam uživatelů pro filtr.</summary>
		internal IList<FiltrUserRowList> UsersList { get; set; }
	}

}
