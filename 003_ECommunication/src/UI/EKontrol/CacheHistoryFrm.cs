/*
 * Shows a modal grid of cached B2B service responses and opens the full stored response of a
 * chosen row in a dialog that matches its type. The static ShowDialog is the entry point: it may
 * first let the user edit a CacheFilter, then builds the form, gives it a ClientContext and the
 * filter, and loads the rows before showing it. RefreshData asks the context for history matching
 * Filter and assigns the result to Records, whose setter pushes it into the bound
 * cacheInfoRecordCollection. The Enter key, a left double-click and the Detail button all turn a
 * row index into a collection item and call ShowRecord, which fetches the record by UniqueID,
 * deserializes its bytes and picks a viewer by record type; errors go to ShowError.
 */
using System;
using System.Windows.Forms;
using ECommunicationServer;
using ECommunicationServer.Cache;
using ECommunicationServer.Persistence;
using System.ComponentModel;
using VALVIVEX.Tools.Exceptions;
using ECommunication.Properties;
using ECommunicationServer.Services.RegistracePojistenceWebReference;

namespace ECommunication.UI.EKontrol
{
    internal partial class CacheHistoryFrm : EKontrolGraphicForm
    {
        /// <summary>
        /// B2B cache history form.
        /// </summary>
        private CacheHistoryFrm()
        {
            InitializeComponent();

            // The sort is set while the list is still empty, so this only stores Created
            // descending as the current sort; every later Fill calls Resort and applies it, newest
            // first. If CacheInfoRecord had no Created property this would throw
            // ArgumentException.
            this.cacheInfoRecordCollection.ApplySort("Created", System.ComponentModel.ListSortDirection.Descending);
        }

        /// <summary>
        /// Get or set the filter.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        private CacheFilter Filter { get; set; }

        /// <summary>
        /// Get or set the context.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        private ClientContext Context { get; set; }

        /// <summary>
        /// Handles the key down event.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Only a bare Enter opens the detail; other keys, and Enter with modifiers, go
            // straight to the base handler.
            if (e.KeyData == Keys.Enter)
            {
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    // The key is marked handled before the lookup, so it counts as consumed even
                    // if the record cannot be shown.
                    e.Handled = true;

                    // The grid index is used directly on the collection, which relies on the grid
                    // being bound to cacheInfoRecordCollection and showing its items in the same
                    // order; -1 means there is no current row and nothing happens.
                    int idx = this.dataGridView.CurrentRowIndex;
                    if (idx >= 0)
                    {
                        CacheInfoRecord record = this.cacheInfoRecordCollection[idx];
                        ShowRecord(record);
                    }
                }
                catch (Exception ex)
                {
                    ShowError(ex);
                }
                // This line is also reached after a caught exception, so the wait cursor is reset
                // on both paths.
                Cursor.Current = Cursors.Default;
            }

            base.OnKeyDown(e);
        }

        /// <summary>
        /// Gets or sets the cache info records.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        private CacheInfoRecord[] Records
        {
            get { return _records; }
            set
            {
                // Reference comparison: assigning the same array instance again does not refill
                // the grid.
                if (value != _records)
                {
                    _records = value;
                    // Fill clears the collection, copies the array in, re-applies the stored sort
                    // and raises one reset; a null array leaves the grid empty.
                    this.cacheInfoRecordCollection.Fill(this.Records);
                }
            }
        }
        private CacheInfoRecord[] _records;

        private void btnFilter_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                CacheFilter filter = this.Filter;
                if (FilterFrm.EditFilter(this, ref filter))
                {
                    this.Filter = filter;
                    RefreshData();
                }
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
            Cursor.Current = Cursors.Default;
        }

        private void RefreshData()
        {
            // Context and Filter must already be set; ShowDialog sets both before its first call.
            this.Records = this.Context.LoadCacheHistory(this.Filter);
        }

        private void dataGridView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                if (e.Button == MouseButtons.Left)
                {
                    DataGridView.HitTestInfo hitTest = this.dataGridView.HitTest(e.X, e.Y);
                    // Hits on column headers or on empty space below the rows are ignored; only a
                    // cell or row-header hit yields a row index.
                    if (hitTest.Type == DataGridViewHitTestType.Cell || hitTest.Type == DataGridViewHitTestType.RowHeader)
                    {
                        int idx = hitTest.RowIndex;
                        if (idx >= 0)
                        {
                            CacheInfoRecord record = this.cacheInfoRecordCollection[idx];
                            ShowRecord(record);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
            Cursor.Current = Cursors.Default;
        }

        private void btnDetail_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                int idx = this.dataGridView.CurrentRowIndex;
                if (idx >= 0)
                {
                    CacheInfoRecord record = this.cacheInfoRecordCollection[idx];
                    ShowRecord(record);
                }
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
            Cursor.Current = Cursors.Default;
        }

        private void ShowRecord(CacheInfoRecord infoRecord)
        {
            // History rows hold only summary data, so the full record with its serialized response
            // is loaded again by UniqueID.
            CacheFilter filter = new CacheFilter() { UniqueID = infoRecord.UniqueID };
            CacheRecord[] records = this.Context.LoadCacheRecords(filter);
            // No match becomes a user-facing message and more than one match is treated as an
            // internal error; both reach ShowError in the calling handler.
            if (records.Length < 1)
            {
                throw new UserException(Resources.RECORD_NOT_FOUND);
            }
            if (records.Length > 1)
            {
                throw new InvalidOperationException(string.Format("Multiple records with UniqueId = '{0}' were found.",
                    infoRecord.UniqueID));
            }
            CacheRecord record = records[0];
            // Each record type maps to one response class and one viewer dialog; a type not listed
            // here raises a UserException instead of being shown.
            switch (record.Type)
            {
                case RecordType.B2BPojKeKapitaciRegistrace:
                    ECommunicationServer.Services.InfoRegPojKeKapitaciWebReference.kapitacniRegistraceResponse RsInfoRegPojKeKapitaciB2B = 
                        this.DeserializeResponse<ECommunicationServer.Services.InfoRegPojKeKapitaciWebReference.kapitacniRegistraceResponse>(record.Data);
                    Response_InfoRegPojKeKapitaciB2BFrm.ShowDialog(this, RsInfoRegPojKeKapitaciB2B);
                    break;
                case RecordType.B2BRegistracePojistence:
                    registracePojistenceResponse RsRegistracePojistencePZSB2B =
                        this.DeserializeResponse<registracePojistenceResponse>(record.Data);
                    Response_RegistracePojistencePZSB2BFrm.ShowDialog(this, RsRegistracePojistencePZSB2B);
                    break;
                case RecordType.B2BStavPojisteni:
                    ECommunicationServer.Services.StavPojisteniWebReference.stavPojisteniB2BOdpoved RsStavPojisteniB2B =
                        this.DeserializeResponse<ECommunicationServer.Services.StavPojisteniWebReference.stavPojisteniB2BOdpoved>(record.Data);
                    Response_StavPojisteniB2BFrm.ShowDialog(this, RsStavPojisteniB2B);
                    break;
                case RecordType.B2BStavSmlouvy:
                    ECommunicationServer.Services.StavSmlouvyWebReference.stavSmlouvyICPICPPB2BOdpoved RsStavSmlouvyICPICPPB2B =
                        this.DeserializeResponse<ECommunicationServer.Services.StavSmlouvyWebReference.stavSmlouvyICPICPPB2BOdpoved>(record.Data);
                    Response_StavSmlouvyICPICPPB2BFrm.ShowDialog(this, RsStavSmlouvyICPICPPB2B);
                    break;
                case RecordType.B2BOvereniPoskytnutePece:
                    ECommunicationServer.Services.OvereniPoskytnutePeceWebReference.overeniPoskytnutePeceOdpovedTyp RsOverPosPece =
                        this.DeserializeResponse<ECommunicationServer.Services.OvereniPoskytnutePeceWebReference.overeniPoskytnutePeceOdpovedTyp>(record.Data);
                    Response_OvereniPoskytnutePeceB2BFrm.ShowDialog(this, RsOverPosPece);
                    break;
                default:
                    throw new UserException(Resources.UNKNOWN_RECORD_TYPE);
            }
        }

        /// <summary>
        /// Forwards to ResponseSerializer; the constraint requires a reference type with a
        /// parameterless constructor.
        /// </summary>
        private T DeserializeResponse<T>(byte[] data) where T : class, new()
        {
            return ResponseSerializer.DeserializeResponse<T>(data);
        }

        /// <summary>
        /// Shows the B2B cache history form.
        /// </summary>
        /// <param name="dlgOwner">The dialog owner</param>
        /// <param name="context">The client context instance</param>
        /// <param name="filter">The filter</param>
        /// <param name="showFilterFirst">Specify whether the filter form will be displayed first</param>
        public static void ShowDialog(IWin32Window dlgOwner, ClientContext context, CacheFilter filter, bool showFilterFirst)
        {
            // A null filter is allowed and replaced by an empty CacheFilter, but a missing context
            // is rejected because every load goes through it.
            if (context == null) { throw new ArgumentNullException("context"); }
            if (filter == null) { filter = new CacheFilter(); }
            // The filter is passed by ref, so the edited filter replaces the local one; cancelling
            // the filter form returns without opening the history.
            if (showFilterFirst && !FilterFrm.EditFilter(dlgOwner, ref filter)) { return; }
            using (CacheHistoryFrm form = new CacheHistoryFrm())
            {
                form.Context = context;
                form.Filter = filter;
                // Data is loaded before ShowDialog so the grid is filled when the form first
                // appears; if this load throws, the exception leaves the method and the using
                // block disposes the form.
                form.RefreshData();
                // The caller's cursor is saved and restored around the modal loop, because the
                // handlers inside reset the cursor to the default.
                Cursor prevCursor = Cursor.Current;
                form.ShowDialog(dlgOwner);
                Cursor.Current = prevCursor;
            }
        }

    }
}
