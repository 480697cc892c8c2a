/*
 * A WinForms user control for narrowing a list of submission records by author, provider code,
 * insurer code, year, submission type and a set of state checkboxes, and for keeping that choice
 * in user preferences. The state checkboxes are data-bound to filterCmp1, which holds the filter
 * object. The combo boxes are set and read by hand in the BookOfSubmissionsFilter property. After
 * the control loads, AfterLoad fills the combos, restores any saved filter and only then arms the
 * change handling. From that point each change restarts a 3000 ms timer. The timer tick, the
 * refresh button and the reset button raise LoadDataClick.
 */
#region Usings

using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using VALVIVEX.Tools.UI.Common;
using ECommunication.BookOfSubmissions;
using ECommunication.Configuration;

#endregion

namespace ECommunication.UI.BookOfSubmissions {
    internal partial class BookOfSubmissionsFilterCtr : UserControl {

        #region Private Constants

        /// <summary>
        /// Preference key under which SaveFilter, LoadFilter and DeleteFilter all store the filter,
        /// so the three must agree on it.
        /// </summary>
        private const string FILTER_CONFIG_KEY = "BookOfSubmissionsFilter";

        #endregion

        #region Private Filds

        /// <summary>
        /// Stays false while AfterLoad assigns combo data sources and applies the saved filter. The
        /// SelectedIndexChanged events fired during that work therefore do not start the refresh
        /// timer. It is set in a finally block, so it becomes true even if loading throws.
        /// </summary>
        private bool _controlWasLoaded = false;

        #endregion

        /// <summary>
        /// The designer gives tooltips only to the buttons and the type label; the state checkboxes
        /// get their explanatory tooltips here, from resource strings.
        /// </summary>
        public BookOfSubmissionsFilterCtr() {
            InitializeComponent();
            stateFilterInfo.SetToolTip(chbCancelByUserFilter, Properties.Resources.CANCEL_BY_USER_STATE_INFO);
            stateFilterInfo.SetToolTip(chbDeletedFilter, Properties.Resources.DELETED_STATE_INFO);
            stateFilterInfo.SetToolTip(chbErrorFilter, Properties.Resources.SERVER_RETURNED_ERROR_STATE_INFO);
            stateFilterInfo.SetToolTip(chbReadyToSendFilter, Properties.Resources.READY_TO_SEND_STATE_INFO);
            stateFilterInfo.SetToolTip(chbSendingFailed, Properties.Resources.SENDING_FAILED_STATE_INFO); 
            stateFilterInfo.SetToolTip(chbSentOKFilter, Properties.Resources.SENT_OK_STATE_INFO);
            stateFilterInfo.SetToolTip(chbSavedToDisk, Properties.Resources.SAVED_TO_DISK_STATE_INFO);
            stateFilterInfo.SetToolTip(chbPartiallySuccess, Properties.Resources.PARTIALLY_SENT_OK_INFO);
            stateFilterInfo.SetToolTip(chbManuallyMarkedAsSend, Properties.Resources.MANUALLY_MARKED_AS_SEND_INFO);
        }

        /// <summary>
        /// The combo's own Enabled flag is the only storage for this setting. The filter getter
        /// reads it to decide whether to take the chosen type or force NONE.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false), DefaultValue(false)]
        internal bool SubmissionTypeEnabled {
            get {
                return cmbTypPodani.Enabled;
            }
            set {
                SetSubmissionTypeEnabled(value);
            }
        }

        /// <summary>
        /// Hides and disables the label and the combo together, so a hidden type selector can never
        /// feed a value into the filter.
        /// </summary>
        private void SetSubmissionTypeEnabled(bool enabled) {
            labTyp.Enabled = enabled;
            labTyp.Visible = enabled;

            cmbTypPodani.Enabled = enabled;
            cmbTypPodani.Visible = enabled;
        }

        /// <summary>
        /// Reading and writing this property is the single place where combo selections meet the
        /// bound filter object.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        internal BookOfSubmissionsFilter BookOfSubmissionsFilter {
            get {
                // Starts from the object held by filterCmp1, whose state flags the checkbox
                // bindings have already updated, and then writes the combo values onto it.
                // Choosing an "all" entry yields a null string, because those entries carry a null
                // Value.
                BookOfSubmissionsFilter filter = filterCmp1.InternalObject;
                filter.Year = (string)cmbRok.SelectedValue;
                filter.HCPCode = (string)cmbICZ.SelectedValue;
                filter.HICCode = (string)cmbZP.SelectedValue;
                filter.HCPPersonName = (string)cmbAutor.SelectedValue;
                // With the selector hidden, the type is forced to NONE, so a stale selection in
                // the invisible combo cannot narrow the results.
                if(SubmissionTypeEnabled) {
                    filter.SubmissionType = (SubmissionTypeFilterEnum)cmbTypPodani.SelectedValue;
                } else {
                    filter.SubmissionType = SubmissionTypeFilterEnum.NONE;
                }
                // Users limited to their own records always get Creator set to the logged user
                // name, whatever the combos hold.
                if(ApplicationSettings.Instance.Permissions.ViewOnlyBookOfSubmissionRecordsCreatedByLoggedUser) {
                    filter.Creator = ApplicationSettings.Instance.UserName;
                }
                return filter;
            }
            // Null is rejected up front. The same Creator override as in the getter is applied
            // before the object is handed to filterCmp1.
            private set {
                if(value == null) {
                    throw new ArgumentNullException("value");
                }
                if(ApplicationSettings.Instance.Permissions.ViewOnlyBookOfSubmissionRecordsCreatedByLoggedUser) {
                    value.Creator = ApplicationSettings.Instance.UserName;
                }
                // Assigning the object first lets the checkbox bindings pick up its state flags;
                // the combos are then set one by one below.
                filterCmp1.InternalObject = value;
                //Rozsireny filtr nejde pouzit na bindingu
                if(!string.IsNullOrEmpty(value.Year)) {
                    cmbRok.SelectedValue = value.Year;
                } else {
                    cmbRok.SelectedIndex = 0;
                }
                if(!string.IsNullOrEmpty(value.HCPCode)) {
                    cmbICZ.SelectedValue = value.HCPCode;
                } else {
                    cmbICZ.SelectedIndex = 0;
                }
                if(!string.IsNullOrEmpty(value.HICCode)) {
                    cmbZP.SelectedValue = value.HICCode;
                } else {
                    cmbZP.SelectedIndex = 0;
                }
                if(!string.IsNullOrEmpty(value.HCPPersonName)) {
                    cmbAutor.SelectedValue = value.HCPPersonName;
                } else {
                    cmbAutor.SelectedIndex = 0;
                }

                // Set even when the type selector is hidden; the getter ignores it in that case.
                cmbTypPodani.SelectedValue = value.SubmissionType;
            }
        }

        /// <summary>
        /// Lets the host start or stop the pending automatic refresh directly.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool TimerEnabled {
            get {
                return timer1.Enabled;
            }
            set {
                timer1.Enabled = value;
            }
        }

        #region Eventy

        public event EventHandler LoadDataClick;

        protected virtual void OnLoadDataClick(EventArgs e) {
            if(LoadDataClick != null) {
                LoadDataClick(this, e);
            }
        }

        public event EventHandler FilterConditionChanged;

        /// <summary>
        /// The timer logic runs only at run time and after AfterLoad. The first change enables the
        /// timer, and later changes Stop and Start it so the countdown begins again. For example,
        /// changes at 0 s and 2 s produce one tick at 5 s. The event itself is raised in every
        /// case, including before load.
        /// </summary>
        protected virtual void OnFilterConditionChanged(EventArgs e) {
            if(!UIHelper.IsDesignMode(this) && _controlWasLoaded) {
                //Zapnuti timeru pro automaticky refresh
                if(!timer1.Enabled) {
                    timer1.Enabled = true;
                } else {
                    timer1.Stop();
                    timer1.Start();
                }
            }
            if(FilterConditionChanged != null) {
                FilterConditionChanged(this, e);
            }
        }

        #endregion

        #region UI

        /// <summary>
        /// BeginInvoke queues AfterLoad on the message loop instead of running it inside OnLoad.
        /// The designer is skipped because it has no persistor or settings to read.
        /// </summary>
        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            if(!UIHelper.IsDesignMode(this)) {
                //Protoze dochazelo k nejakemu bugu s rozmerama controlu, tak 
                //se vse provede azpracuje az kdyz dojde k dokonceni inicializace UI
                BeginInvoke(new MethodInvoker(AfterLoad));
            }
        }

        /// <summary>
        /// Re-applies the combo's current Enabled flag to both Visible flags and to the label, so a
        /// value set directly on the combo is shown consistently. The combos are filled before the
        /// saved filter is applied, because the setter selects by value and by index 0.
        /// </summary>
        private void AfterLoad() {
            try {
                SetSubmissionTypeEnabled(SubmissionTypeEnabled);
                //Nastaveni obsahu comboboxu
                LoadComboBoxesItems();

                //Nacteni a nastaveni ulozeneho filtru
                BookOfSubmissionsFilter filter = LoadFilter();
                if(filter != null) {
                    BookOfSubmissionsFilter = filter;
                }
            } finally {
                _controlWasLoaded = true;
            }            
        }

        /// <summary>
        /// Each list is an ArrayList of anonymous objects bound through the Display and Value
        /// member names. Assigning DataSource fires SelectedIndexChanged, which has no effect on
        /// the timer here because _controlWasLoaded is still false.
        /// </summary>
        private void LoadComboBoxesItems() {
            ArrayList submissionTypeItems = new ArrayList();
            submissionTypeItems.Add(new { Value = SubmissionTypeFilterEnum.NONE, Display = Properties.Resources.ALL_SUBMISSION_TYPE_FILTER });
            submissionTypeItems.Add(new { Value = SubmissionTypeFilterEnum.RegistrationCards, Display = Helpers.LocalizationHelper.FormatSubmissionType(SubmissionTypeEnum.RegistrationCards) });
            submissionTypeItems.Add(new { Value = SubmissionTypeFilterEnum.HealthCareBilling, Display = Helpers.LocalizationHelper.FormatSubmissionType(SubmissionTypeEnum.HealthCareBilling) });
            submissionTypeItems.Add(new { Value = SubmissionTypeFilterEnum.KDavkaFile, Display = Helpers.LocalizationHelper.FormatSubmissionType(SubmissionTypeEnum.KDavkaFile) });
            submissionTypeItems.Add(new { Value = SubmissionTypeFilterEnum.B2BCertificateRegistration, Display = Helpers.LocalizationHelper.FormatSubmissionType(SubmissionTypeEnum.B2BCertificateRegistration) });
            submissionTypeItems.Add(new { Value = SubmissionTypeFilterEnum.PZPCertificateRegistration, Display = Helpers.LocalizationHelper.FormatSubmissionType(SubmissionTypeEnum.PZPCertificateRegistration) });
            cmbTypPodani.DisplayMember = "Display";
            cmbTypPodani.ValueMember = "Value";
            cmbTypPodani.DataSource = submissionTypeItems;

            // Capacity is the count plus one for the leading "all" entry. For example, two stored
            // years give three items: "all" with a null Value, then the two years.
            string[] availableYears = ApplicationSettings.Instance.BookOfSubmissionsPersistor.LoadYears();
            ArrayList items = new ArrayList(availableYears.Length + 1);
            items.Add(new { Value = (string)null, Display = Properties.Resources.ALL_YEARS_FILTER });
            foreach(string year in availableYears) {
                items.Add(new { Value = year, Display = year });
            }
            cmbRok.DisplayMember = "Display";
            cmbRok.ValueMember = "Value";
            cmbRok.DataSource = items;

            // The values loaded here are HCP codes and fill cmbICZ, whose selection becomes
            // filter.HCPCode in the getter.
            string[] availableHICCodes = ApplicationSettings.Instance.BookOfSubmissionsPersistor.LoadHCPCodes();
            items = new ArrayList(availableHICCodes.Length + 1);
            items.Add(new { Value = (string)null, Display = Properties.Resources.ALL_HCP_CODES_FILTER });
            foreach(string hicCode in availableHICCodes) {
                items.Add(new { Value = hicCode, Display = hicCode });
            }
            cmbICZ.DisplayMember = "Display";
            cmbICZ.ValueMember = "Value";
            cmbICZ.DataSource = items;

            string[] hicCodes = ApplicationSettings.Instance.BookOfSubmissionsPersistor.LoadHICCodes();
            items = new ArrayList(hicCodes.Length + 1);
            items.Add(new { Value = (string)null, Display = Properties.Resources.ALL_HIC_CODES_FILTER });
            foreach(string hicCode in hicCodes) {
                items.Add(new { Value = hicCode, Display = hicCode });
            }
            cmbZP.DisplayMember = "Display";
            cmbZP.ValueMember = "Value";
            cmbZP.DataSource = items;

            items = new ArrayList();
            //Pokud uzivatel nema prava zobrazi vsecny, nacte se pouze
            //osoba prihlaseneho uzivatele.
            if(ApplicationSettings.Instance.Permissions.ViewOnlyBookOfSubmissionRecordsCreatedByLoggedUser) {
                string personName = ApplicationSettings.Instance.UserName;
                //Nastaveni prihlaseneho uzivatele
                if(!string.IsNullOrEmpty(personName)) {
                    items.Add(new { Value = personName, Display = personName });
                }
            } else {
                string[] hcpPeople = ApplicationSettings.Instance.BookOfSubmissionsPersistor.LoadHCPPeople();
                items.Add(new { Value = (string)null, Display = Properties.Resources.ALL_HCP_PEOPLE_FILTER });
                foreach(string hcpPerson in hcpPeople) {
                    items.Add(new { Value = hcpPerson, Display = hcpPerson });
                }
            }
            cmbAutor.DisplayMember = "Display";
            cmbAutor.ValueMember = "Value";
            cmbAutor.DataSource = items;
        }

        /// <summary>
        /// Used by reset; the setter maps any empty string fields of the new object to the "all"
        /// entries.
        /// </summary>
        private BookOfSubmissionsFilter GetDefaultFilter() {
            return new BookOfSubmissionsFilter();
        }

        #endregion

        #region Nacitani a ukladani filtru

        /// <summary>
        /// Calls DeleteAll on the filter key and persists the result. After that, LoadFilter
        /// returns null unless the IsSaved flag is written again.
        /// </summary>
        private void DeleteFilter() {
            UserPreferencesKeyWrapper wr = ApplicationSettings.Instance.UserPreferences[FILTER_CONFIG_KEY];
            wr.DeleteAll();
            wr.Save();
        }

        /// <summary>
        /// IsSaved is the marker LoadFilter checks first. The type is stored as its enum name and
        /// read back with GetEnumValue; the state flags are stored as booleans.
        /// </summary>
        private void SaveFilter(BookOfSubmissionsFilter filter) {
            UserPreferencesKeyWrapper wr = ApplicationSettings.Instance.UserPreferences[FILTER_CONFIG_KEY];
            wr.SetValue("IsSaved", true);
            wr["HCPPersonName"] = filter.HCPPersonName;
            wr["HCPCode"] = filter.HCPCode;
            wr["HICCode"] = filter.HICCode;
            wr["Year"] = filter.Year;
            wr["SubmissionType"] = filter.SubmissionType.ToString();
            wr.SetValue("StateSentOK", filter.StateSentOK);
            wr.SetValue("StatePartiallySentOK", filter.StatePartiallySentOK);
            wr.SetValue("StateServerReturnedError", filter.StateServerReturnedError);
            wr.SetValue("StateReadyToSend", filter.StateReadyToSend);
            wr.SetValue("StateCancelledByUser", filter.StateCancelledByUser);
            wr.SetValue("StateDeleted", filter.StateDeleted);
            wr.SetValue("StateSendingFailed", filter.StateSendingFailed);
            wr.SetValue("StateSavedToDisk", filter.StateSavedToDisk);
            wr.SetValue("StateManuallyMarkedAsSent", filter.StateManuallyMarkedAsSent);
            wr["UniqueID"] = filter.UniqueID;

            wr["Creator"] = filter.Creator;
            wr["SubmissionID"] = filter.SubmissionID;
            wr.Save();
        }

        /// <summary>
        /// Returns null when IsSaved is missing or false, so AfterLoad keeps the defaults that
        /// InitializeComponent set up.
        /// </summary>
        private BookOfSubmissionsFilter LoadFilter() {
            UserPreferencesKeyWrapper wr = ApplicationSettings.Instance.UserPreferences[FILTER_CONFIG_KEY];
            bool? isSaved = wr.GetBooleanValue("IsSaved");
            if(!isSaved.HasValue || !isSaved.Value) {
                return null;
            }
            BookOfSubmissionsFilter filter = new BookOfSubmissionsFilter();
            filter.HCPPersonName = wr["HCPPersonName"];
            filter.HCPCode = wr["HCPCode"];
            filter.HICCode = wr["HICCode"];
            filter.Year = wr["Year"];
            filter.StateSentOK = (bool)wr.GetBooleanValue("StateSentOK");
            filter.StatePartiallySentOK = (bool)wr.GetBooleanValue("StatePartiallySentOK");
            filter.StateServerReturnedError = (bool)wr.GetBooleanValue("StateServerReturnedError");
            filter.StateReadyToSend = (bool)wr.GetBooleanValue("StateReadyToSend");
            filter.StateCancelledByUser = (bool)wr.GetBooleanValue("StateCancelledByUser");
            filter.StateDeleted = (bool)wr.GetBooleanValue("StateDeleted");
            filter.StateSendingFailed = (bool)wr.GetBooleanValue("StateSendingFailed");
            filter.StateSavedToDisk = (bool)wr.GetBooleanValue("StateSavedToDisk");
            filter.StateManuallyMarkedAsSent = (bool)wr.GetBooleanValue("StateManuallyMarkedAsSent");
            filter.UniqueID = wr["UniqueID"];

            filter.Creator = wr["Creator"];
            filter.SubmissionID = wr["SubmissionID"];
            // An empty stored type leaves the constructor's SubmissionType in place, which is the
            // same outcome as a value that no longer parses.
            if(!String.IsNullOrEmpty(wr["SubmissionType"])) {
                try {
                    filter.SubmissionType = (SubmissionTypeFilterEnum)wr.GetEnumValue<SubmissionTypeFilterEnum>("SubmissionType");
                } catch(Exception) {
                    //Pri zmene enumu typu podani nemusi filter projit takze se nahradi ALL
                }
            }
            return filter;
        }

        #endregion

        #region Eventy controlu

        /// <summary>
        /// Every combo and checkbox handler below does the same thing, so each change takes the
        /// single path through OnFilterConditionChanged. The designer also wires cmbTypPodani to
        /// cmbRok_SelectedIndexChanged.
        /// </summary>
        private void cmbAutor_SelectedIndexChanged(object sender, EventArgs e) {
            OnFilterConditionChanged(EventArgs.Empty);
        }

        private void cmbICZ_SelectedIndexChanged(object sender, EventArgs e) {
            OnFilterConditionChanged(EventArgs.Empty);
        }

        private void cmbZP_SelectedIndexChanged(object sender, EventArgs e) {
            OnFilterConditionChanged(EventArgs.Empty);
        }

        private void cmbRok_SelectedIndexChanged(object sender, EventArgs e) {
            OnFilterConditionChanged(EventArgs.Empty);
        }

        private void chbSentOKFilter_CheckedChanged(object sender, EventArgs e) {
            OnFilterConditionChanged(EventArgs.Empty);
        }

        private void chbReadyToSendFilter_CheckedChanged(object sender,EventArgs e) {
            OnFilterConditionChanged(EventArgs.Empty);
        }

        private void chbErrorFilter_CheckedChanged(object sender, EventArgs e) {
            OnFilterConditionChanged(EventArgs.Empty);
        }

        private void chbSendingFailed_CheckedChanged(object sender, EventArgs e) {
            OnFilterConditionChanged(EventArgs.Empty);
        }

        private void chbSavedToDisk_CheckedChanged(object sender, EventArgs e) {
            OnFilterConditionChanged(EventArgs.Empty);
        }

        private void chbCancelByUserFilter_CheckedChanged(object sender, EventArgs e) {
            OnFilterConditionChanged(EventArgs.Empty);
        }

        private void chbDeletedFilter_CheckedChanged(object sender, EventArgs e) {
            OnFilterConditionChanged(EventArgs.Empty);
        }

        private void chbPartiallySuccess_CheckedChanged(object sender, EventArgs e) {
            OnFilterConditionChanged(EventArgs.Empty);
        }

        private void chbManuallyMarkedAsSend_CheckedChanged(object sender, EventArgs e) {
            OnFilterConditionChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Disabling the timer first cancels any pending automatic refresh, so a manual load is not
        /// followed by a second one when the countdown ends.
        /// </summary>
        private void btLoad_Click(object sender,EventArgs e) {
            timer1.Enabled = false;
            OnLoadDataClick(EventArgs.Empty);
        }

        /// <summary>
        /// The timer acts as a one-shot: each tick disables it, and only the next filter change
        /// arms it again.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e) {
            timer1.Enabled = false;
            OnLoadDataClick(EventArgs.Empty);
        }

        /// <summary>
        /// Saving goes through the property getter, so the current combo selections and the Creator
        /// override are captured along with the bound flags. Any failure is shown to the user
        /// rather than thrown.
        /// </summary>
        private void btnFilterSave_Click(object sender, EventArgs e) {
            Cursor.Current = Cursors.WaitCursor;
            try {
                SaveFilter(BookOfSubmissionsFilter);
            } catch(Exception ex) {
                BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, ex);
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// The order matters. The stored filter is removed first, then the default is applied to
        /// the controls, and then a load is requested so the list matches the cleared filter at
        /// once.
        /// </summary>
        private void btnFilterReset_Click(object sender, EventArgs e) {
            Cursor.Current = Cursors.WaitCursor;
            try {
                DeleteFilter();
                this.BookOfSubmissionsFilter = GetDefaultFilter();
                OnLoadDataClick(EventArgs.Empty);
            } catch(Exception ex) {
                BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, ex);
            }
            Cursor.Current = Cursors.Default;
        }

        #endregion

    }
}
