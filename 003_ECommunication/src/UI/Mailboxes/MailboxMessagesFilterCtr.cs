/*
 * Lets the user set a message filter (mailbox tree, year, read state, attachment state and deleted
 * messages) and tells the host when to reload messages through LoadDataClick. Once the control has
 * loaded, AfterLoad is queued; it fills the combo boxes from the configured persistor and restores
 * any filter stored under FILTER_CONFIG_KEY. Each change to a filter control raises
 * FilterConditionChanged and, after loading, starts or restarts timer1, which the designer sets to
 * 3000 ms. When timer1 ticks, or the refresh button is clicked, the timer stops and LoadDataClick
 * fires, so a burst of changes leads to a single reload. The save button stores the current
 * filter, and the reset button deletes it, applies a new default filter and reloads.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using VALVIVEX.Tools.UI.Common;
using ECommunication.Configuration;
using ECommunication.Mailboxes;


namespace ECommunication.UI.Mailboxes
{
    /// <summary>
    /// A control used for filtering mailbox messages.
    /// </summary>
    internal partial class MailboxMessagesFilterCtr : UserControl
    {
        /// <summary>
        /// A variable for an 'User Preferences' key is saved under which.
        /// The key contains a mailbox message filter - <see cref="MailboxMessageFilter"/>.
        /// </summary>
        private const string FILTER_CONFIG_KEY = "MailboxMessagesFilter";

        /// <summary>
        /// Stays false until AfterLoad finishes, and is set in a finally block, so it becomes true
        /// even if loading throws. Until then, change events caused by filling the combo boxes or
        /// by applying the saved filter do not start the reload timer.
        /// </summary>
        private bool _controlWasLoaded;

        /// <summary>
        /// Hidden from the designer so it is never serialized into designer code. IncludeDeleted
        /// reaches the filter only through the checkbox's data binding to mailboxMessageFilterCmp1,
        /// which is why the getter starts from InternalObject and then writes the other control
        /// values onto it.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal MailboxMessageFilterObj MailboxMessageFilter
        {
            get
            {
                MailboxMessageFilterObj filter = this.mailboxMessageFilterCmp1.InternalObject;
                filter.MailboxFilters = this.mailboxFilterCtr1.GetMailboxFilters();
                // The leading "all years" item has a null value, so selecting it, or having no
                // selection, gives a null Year.
                filter.Year = (string)this.cmbRok.SelectedValue;
                // Falls back to the enum default when no item is selected, for example before
                // LoadComboBoxesItems has set the data source.
                filter.Read = (this.cmbStav.SelectedValue != null) ? (ReadFilteringEnum)this.cmbStav.SelectedValue : default(ReadFilteringEnum);
                filter.Attachments = (this.cmpPriloha.SelectedValue != null) ? (AttachmentFilteringEnum)this.cmpPriloha.SelectedValue : default(AttachmentFilteringEnum);

                // validate the filter value, any unexpected condition will throw an exception
                filter.Validate();

                return filter;
            }
            // Expects the combo boxes to already hold their items, since it selects entries by
            // value and by index. AfterLoad and the reset handler both call it only after
            // LoadComboBoxesItems has run.
            private set
            {
                if (value == null)
                    throw new ArgumentNullException("value");

                this.mailboxMessageFilterCmp1.InternalObject = value;
                this.mailboxFilterCtr1.SetMailboxFilters(value.MailboxFilters);
                // A null or empty Year selects index 0, which is the "all years" entry that
                // LoadComboBoxesItems adds first.
                if (!string.IsNullOrEmpty(value.Year))
                    this.cmbRok.SelectedValue = value.Year;
                else
                    this.cmbRok.SelectedIndex = 0;

                // Because ValueMember is "Value", assigning an enum here selects the pair whose
                // Value matches it.
                this.cmbStav.SelectedValue = value.Read;
                this.cmpPriloha.SelectedValue = value.Attachments;
            }
        }

        public event EventHandler LoadDataClick;
        protected virtual void OnLoadDataClick(EventArgs e)
        {
            if (LoadDataClick != null)
                LoadDataClick(this, e);
        }

        public event EventHandler FilterConditionChanged;
        /// <summary>
        /// Debounces reloads: the first change enables the timer, and a later change while it is
        /// running restarts it, so the reload happens 3000 ms after the last change. Subscribers
        /// are notified in every case, even in design mode and before loading finishes.
        /// </summary>
        protected virtual void OnFilterConditionChanged(EventArgs e)
        {
            if (!UIHelper.IsDesignMode(this) && _controlWasLoaded)
            {
                if (!this.timer1.Enabled)
                {
                    this.timer1.Enabled = true;
                }
                else
                {
                    this.timer1.Stop();
                    this.timer1.Start();
                }
            }

            if (FilterConditionChanged != null)
                FilterConditionChanged(this, e);
        }

        public MailboxMessagesFilterCtr()
        {
            InitializeComponent();
        }

        /// <summary>
        /// BeginInvoke posts AfterLoad to the message queue, so it runs after the current load
        /// handling has returned rather than inside it.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (UIHelper.IsDesignMode(this))
            {
                // do not load for the designer
                return;
            }

            this.BeginInvoke(new MethodInvoker(AfterLoad));
        }

        /// <summary>
        /// The combo boxes must be filled before the stored filter is applied, because the setter
        /// selects existing items. An exception from either step still propagates after the finally
        /// block runs.
        /// </summary>
        private void AfterLoad()
        {
            try
            {
                LoadComboBoxesItems();

                MailboxMessageFilterObj defaultFilter = LoadFilter();
                if (defaultFilter != null)
                    MailboxMessageFilter = defaultFilter;
            }
            finally
            {
                _controlWasLoaded = true;
            }
        }

        /// <summary>
        /// Loads items for the filter-related combo boxes.
        /// </summary>
        private void LoadComboBoxesItems()
        {
            // check the settings
            if (ApplicationSettings.Instance.MailboxMessagePersistor == null)
                throw new InvalidOperationException("MailboxMessagePersistor is not specified");

            // Loads the mailbox tree with mailboxes that have no messages left out.
            MailboxFilterObj defaultMailboxFilter = new MailboxFilterObj();
            {
                defaultMailboxFilter.IncludeEmptyMailboxes = false;
            }

            IMailboxRecord[] mailboxes = ApplicationSettings.Instance.MailboxMessagePersistor.LoadMailboxes(defaultMailboxFilter, null);
            this.mailboxFilterCtr1.FillTreeView(mailboxes);

            string[] years = ApplicationSettings.Instance.MailboxMessagePersistor.LoadYears();
            // The capacity is one more than the number of years because of the leading "all years"
            // item. For example, two stored years give three entries, and the first has a null
            // value.
            ArrayList alYears = new ArrayList(years.Length + 1);
            alYears.Add(new ValueDisplayPair<string, string>(null, ECommunication.Properties.Resources.ALL_YEARS_FILTER)); // All years item
            foreach (string year in years)
                alYears.Add(new ValueDisplayPair<string, string>(year, year));
            // DisplayMember and ValueMember are set before DataSource so the items are bound with
            // these members from the start.
            this.cmbRok.DisplayMember = "Display";
            this.cmbRok.ValueMember = "Value";
            this.cmbRok.DataSource = alYears;

            ArrayList alReadValues = new ArrayList(3);
            alReadValues.Add(new ValueDisplayPair<ReadFilteringEnum, string>(ReadFilteringEnum.All, ECommunication.Properties.Resources.ALL_MESSAGES));
            alReadValues.Add(new ValueDisplayPair<ReadFilteringEnum, string>(ReadFilteringEnum.Read, ECommunication.Properties.Resources.READ_MESSAGES));
            alReadValues.Add(new ValueDisplayPair<ReadFilteringEnum, string>(ReadFilteringEnum.Unread, ECommunication.Properties.Resources.UNREAD_MESSAGES));
            this.cmbStav.DisplayMember = "Display";
            this.cmbStav.ValueMember = "Value";
            this.cmbStav.DataSource = alReadValues;

            ArrayList alAttachmentsValues = new ArrayList(3);
            alAttachmentsValues.Add(new ValueDisplayPair<AttachmentFilteringEnum, string>(AttachmentFilteringEnum.All, ECommunication.Properties.Resources.ALL_MESSAGES));
            alAttachmentsValues.Add(new ValueDisplayPair<AttachmentFilteringEnum, string>(AttachmentFilteringEnum.WithAttachment, ECommunication.Properties.Resources.MESSAGES_WITH_ATTACHMENT));
            alAttachmentsValues.Add(new ValueDisplayPair<AttachmentFilteringEnum, string>(AttachmentFilteringEnum.WithoutAttachment, ECommunication.Properties.Resources.MESSAGES_WITHOUT_ATTACHMENT));
            this.cmpPriloha.DisplayMember = "Display";
            this.cmpPriloha.ValueMember = "Value";
            this.cmpPriloha.DataSource = alAttachmentsValues;
        }

        /// <summary>
        /// Returns a filter that carries only the MailboxMessageFilterObj constructor defaults.
        /// </summary>
        private MailboxMessageFilterObj GetDefaultFilter()
        {
            return new MailboxMessageFilterObj();
        }

        #region Save & Load filter values from UserPreferences
        /// <summary>
        /// Removes every value under the key, including IsSaved, so the next LoadFilter returns
        /// null.
        /// </summary>
        private void DeleteFilter()
        {
            UserPreferencesKeyWrapper filterKey = ApplicationSettings.Instance.UserPreferences[FILTER_CONFIG_KEY];
            filterKey.DeleteAll();
            filterKey.Save();
        }

        /// <summary>
        /// The IsSaved marker tells a saved filter apart from a key that has never been written.
        /// Mailbox filters are stored as XML, or as null when there are none.
        /// </summary>
        private void SaveFilter(MailboxMessageFilterObj filter)
        {
            UserPreferencesKeyWrapper filterKey = ApplicationSettings.Instance.UserPreferences[FILTER_CONFIG_KEY];

            // mark as saved = has values
            filterKey.SetValue("IsSaved", true);

            filterKey["UniqueID"] = filter.UniqueID;
            filterKey["SubmissionID"] = filter.SubmissionID;
            filterKey["MessageID"] = filter.MessageID;
            filterKey["MailboxFilters"] = SerializeMailboxFilters(filter.MailboxFilters);
            filterKey["Year"] = filter.Year;
            filterKey.SetValue("Attachments", (Enum)filter.Attachments);
            filterKey.SetValue("Read", (Enum)filter.Read);
            filterKey.SetValue("New", (Enum)filter.New);
            filterKey.SetValue("IncludeDeleted", filter.IncludeDeleted);

            filterKey.Save();
        }

        /// <summary>
        /// Returns null unless IsSaved is true. The .Value calls expect every value that SaveFilter
        /// writes to be present under the key.
        /// </summary>
        private MailboxMessageFilterObj LoadFilter()
        {
            UserPreferencesKeyWrapper filterKey = ApplicationSettings.Instance.UserPreferences[FILTER_CONFIG_KEY];

            bool? isSaved = filterKey.GetBooleanValue("IsSaved");
            if (!isSaved.HasValue || !isSaved.Value)
                return null; // nothing left in config

            MailboxMessageFilterObj filter = new MailboxMessageFilterObj();
            filter.UniqueID = filterKey["UniqueID"];
            filter.SubmissionID = filterKey["SubmissionID"];
            filter.MessageID = filterKey["MessageID"];
            filter.MailboxFilters = DeserializeMailboxFilters(filterKey["MailboxFilters"]);
            filter.Year = filterKey["Year"];
            filter.Attachments = filterKey.GetEnumValue<AttachmentFilteringEnum>("Attachments").Value;
            filter.Read = filterKey.GetEnumValue<ReadFilteringEnum>("Read").Value;
            filter.New = filterKey.GetEnumValue<NewFilteringEnum>("New").Value;
            filter.IncludeDeleted = filterKey.GetBooleanValue("IncludeDeleted").Value;

            return filter;
        }

        private string SerializeMailboxFilters(IMailboxFilter[] mailboxFilters)
        {
            if (mailboxFilters == null)
                return null;

            return MailboxFilterObj.MailboxFilterArrayToXml(mailboxFilters, false);
        }

        /// <summary>
        /// Treats empty or whitespace text as no filters, which matches the null that
        /// SerializeMailboxFilters stores when there are no filters.
        /// </summary>
        private IMailboxFilter[] DeserializeMailboxFilters(string xml)
        {
            if (string.IsNullOrWhiteSpace(xml))
                return null;

            return MailboxFilterObj.MailboxFilterArrayFromXml(xml);
        }
        #endregion Save & Load filter values from UserPreferences

        #region Events handling
        /// <summary>
        /// These five handlers all route to OnFilterConditionChanged, so each of them takes part in
        /// the same debounce.
        /// </summary>
        private void mailboxFilterCtr1_FilterChanged(object sender, EventArgs e)
        {
            this.OnFilterConditionChanged(EventArgs.Empty);
        }

        private void cmbRok_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.OnFilterConditionChanged(EventArgs.Empty);
        }

        private void cmbStav_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.OnFilterConditionChanged(EventArgs.Empty);
        }

        private void cmpPriloha_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.OnFilterConditionChanged(EventArgs.Empty);
        }

        private void chbzmazane_CheckedChanged(object sender, EventArgs e)
        {
            this.OnFilterConditionChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Stops any pending tick so a manual refresh is not followed by a second reload from the
        /// timer.
        /// </summary>
        private void btLoad_Click(object sender, EventArgs e)
        {
            this.timer1.Stop();
            OnLoadDataClick(EventArgs.Empty);
        }

        /// <summary>
        /// Acts as a one-shot timer: it stops itself before requesting the reload.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            this.timer1.Stop();
            OnLoadDataClick(EventArgs.Empty);
        }

        /// <summary>
        /// The getter calls Validate, so an invalid filter is reported through ShowError and
        /// nothing is saved. The catch handles the error, so the cursor is restored on both paths.
        /// </summary>
        private void btnFilterSave_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                this.SaveFilter(this.MailboxMessageFilter);
            }
            catch (Exception ex)
            {
                BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, ex);
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// The steps run in this order: clear the stored preferences, put the default filter into
        /// the controls, then request a reload with that default.
        /// </summary>
        private void btnFilterReset_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                this.DeleteFilter();
                this.MailboxMessageFilter = GetDefaultFilter();
                OnLoadDataClick(EventArgs.Empty);
            }
            catch (Exception ex)
            {
                BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, ex);
            }
            Cursor.Current = Cursors.Default;
        }
        #endregion Events handling
    }
}
