/*
 * Shows book-of-submissions records in a virtual-mode DataGridView that holds only as many rows as
 * fit on screen, while the loaded records live in _data under virtual indexes that may be
 * negative. _firstVisibleRowOffset maps grid row 0 to a virtual index. EnsureData moves that
 * offset and, through LoadDataToBegin, LoadDataToEnd and LoadInfoRecords, asks the persistor for
 * missing records on either side of an anchor: the start, the end or a chosen record. Keys, the
 * mouse wheel, drag-select and the paged scrollbar all go through ScrollGrid or EnsureData and
 * then reposition the cursor, and the selection is kept in _selection as virtual indexes. Most
 * entry points raise _eventsSuspendedCount while they work and call FireEvents once afterwards.
 * Copy and print can load every record and format the visible columns as HTML, text or CSV.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using VALVIVEX.Tools;
using VALVIVEX.Tools.UI;
using System.Linq;
using ECommunication.UI.GridSupport;
using ECommunication.Properties;
using ECommunication;

namespace ECommunication.UI.BookOfSubmissions
{
  internal partial class BookOfSubmissionsGridPagedCtr: BookOfSubmissionsGridBaseCtr
  {
    #region Consts
    private const int EXTRA_ROWS_TO_LOAD = 0;
    #endregion

    #region Data Members
    /// <summary>
    /// Loaded records keyed by virtual index; every range check in this class treats valid indexes
    /// as running from -NegativeCount to PositiveCount - 1. Backward loads are added on the begin
    /// side and forward loads on the end side.
    /// </summary>
    private AnchoredList<ECommunication.BookOfSubmissions.IBookOfSubmissionsRecordInfo> _data = new AnchoredList<ECommunication.BookOfSubmissions.IBookOfSubmissionsRecordInfo>();
    /// <summary>
    /// Where _data is rooted: DataAnchor.BOF, DataAnchor.EOF or a specific record exposed as
    /// ReferenceItem. EnsureData picks its loading strategy from it, and code that switches it to
    /// another kind of anchor clears _data with it.
    /// </summary>
    private DataAnchor<ECommunication.BookOfSubmissions.IBookOfSubmissionsRecordInfo> _anchor;
    /// <summary>
    /// Virtual index shown in grid row 0, so grid row r shows _data[_firstVisibleRowOffset + r].
    /// EnsureData commits it after loading, and LoadData resets it to 0.
    /// </summary>
    private int _firstVisibleRowOffset = 0;

    /// <summary>
    /// Selected rows kept as virtual indexes, so a selection survives scrolling and reloading
    /// around the same anchor; RefreshGridSelection projects it onto the grid rows.
    /// </summary>
    private DataSelection _selection = new DataSelection();
    /// <summary>
    /// Column the cursor keeps when GridCurrentRowIndex moves it to another row; updated from
    /// CurrentCellChanged.
    /// </summary>
    private int _gridCurrentColumnIndex = 0;
    /// <summary>
    /// Last cursor row assigned through GridCurrentRowIndex. It is kept even when that row is
    /// outside the grid and CurrentCell is null, and the getter then returns it.
    /// </summary>
    private int _gridCurrentRowIndex = 0;

    /// <summary>
    /// Current sort descriptors. ParseOrder always ends them with a UniqueID descriptor, and
    /// ReferenceItemValuesFromRecord builds the paging key in this same order.
    /// </summary>
    private ECommunication.BookOfSubmissions.ListSortDescriptor[] _order = null;

    /// <summary>
    /// Nesting counter. While it is above zero, OnRowActivated and OnSelectionChanged do nothing.
    /// Each increment is paired with a decrement in a finally block, and the caller calls
    /// FireEvents after the decrement.
    /// </summary>
    private int _eventsSuspendedCount = 0;
    /// <summary>
    /// Clone of the selection taken when SelectionChanged was last raised; OnSelectionChanged
    /// compares against it.
    /// </summary>
    private DataSelection _lastChangedSelection = null;
    /// <summary>
    /// Starts as a fresh sample record that is compared by reference, so the first unsuspended
    /// OnRowActivated sees a different object than any loaded record or null and raises the event.
    /// </summary>
    private ECommunication.BookOfSubmissions.IBookOfSubmissionsRecordInfo _lastActivatedRecord = new ECommunication.BookOfSubmissions.Sample.SampleBookOfSubmissionsRecord();

    /// <summary>
    /// Set by a plain left click on a cell. While it is true, MouseMove drives the auto-scroll
    /// timer, and MouseUp and OnRowActivated extend the selection to the cursor row.
    /// </summary>
    private bool _trackingMouseMoveSelection = false;
    /// <summary>
    /// Gate read by dataGridView1_Scroll. Vertical grid scrolling gets through only while
    /// MakeFirstGridRowFullyDisplayed or MakeLastGridRowFullyDisplayed set
    /// FirstDisplayedScrollingRowIndex.
    /// </summary>
    private bool _vertScrollingEnabled = false;

    /// <summary>
    /// PropertyInfo cache keyed by property name for reflection reads of record values. A name the
    /// interface lacks is cached as null.
    /// </summary>
    private Dictionary<string, PropertyInfo> _dataSourceProperties = new Dictionary<string, PropertyInfo>();
    #endregion

    /// <summary>
    /// Binds columns to record properties, switches the grid to virtual mode with programmatic
    /// sorting and hooks the grid events. It then sets the initial sort to Created with events
    /// suspended, so construction raises no RowActivated or SelectionChanged.
    /// </summary>
    public BookOfSubmissionsGridPagedCtr() : base()
    {
        this.InitializeComponent();

        // Put Paged Grid Scrollbar in front of the grid.
        this.Controls.SetChildIndex(this.pnlScroll, this.Controls.Count - 1);

        // Extend the grid columns with meta-info about bound properties
        this.createdDataGridViewTextBoxColumn.DataPropertyName = "Created";
        // These names must match properties of IBookOfSubmissionsRecordInfo. CellValueNeeded, the
        // paging key, printing and copying all read them by reflection, and ParseOrder rejects a
        // sort property that no column is bound to.
        this.sentDateDataGridViewTextBoxColumn.DataPropertyName = "SentDate";
        this.hicCodeDataGridViewTextBoxColumn.DataPropertyName = "HICCode";
        this.stateDataGridViewTextBoxColumn.DataPropertyName = "State";
        this.messagesDataGridViewTextBoxColumn.DataPropertyName = "Messages";
        this.submissionIDDataGridViewTextBoxColumn.DataPropertyName = "SubmissionID";
        this.invoiceNumberDataGridViewTextBoxColumn.DataPropertyName = "InvoiceNumber";
        this.totalSumDataGridViewTextBoxColumn.DataPropertyName = "TotalSum";
        this.periodFromDataGridViewTextBoxColumn.DataPropertyName = "PeriodFrom";
        this.periodToDataGridViewTextBoxColumn.DataPropertyName = "PeriodTo";
        this.requestTypeDataGridViewTextBoxColumn.DataPropertyName = "RequestType";
        this.hcpCodeDataGridViewTextBoxColumn.DataPropertyName = "HCPCode";
        this.hcpPersonNameDataGridViewTextBoxColumn.DataPropertyName = "HCPPersonName";
        this.userDescriptionDataGridViewTextBoxColumn.DataPropertyName = "UserDescription";
        this.attachmentCountGridViewTextBoxColumn.DataPropertyName = "AttachmentsCount";

        // The columns come from here and from the designer; with AutoGenerateColumns off, the grid
        // adds none of its own.
        this.dataGridView1.AutoGenerateColumns = false;

        // Disable programmatic sorting default grid's behavior
        // We will implement it on our own using LoadData method
        foreach (DataGridViewColumn column in this.dataGridView1.Columns)
        {
          // Programmatic mode keeps a header click from sorting the grid rows locally.
          // dataGridView1_ColumnHeaderMouseClick turns the click into a new Sort string, and the
          // persistor returns records already in that order.
          column.SortMode = DataGridViewColumnSortMode.Programmatic;
        }

        this.dataGridView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
        // Only a horizontal scrollbar is shown. Vertical movement is done by the paged scrollbar
        // panel and by reloading rows through EnsureData.
        this.dataGridView1.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
        // In virtual mode each cell value is requested through CellValueNeeded and computed from
        // _firstVisibleRowOffset and _data on demand.
        this.dataGridView1.VirtualMode = true;

        this.dataGridView1.CellMouseDown += new DataGridViewCellMouseEventHandler(dataGridView1_CellMouseDown);
        this.dataGridView1.CellValueNeeded += new DataGridViewCellValueEventHandler(dataGridView1_CellValueNeeded);
        this.dataGridView1.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(dataGridView1_ColumnHeaderMouseClick);
        this.dataGridView1.CurrentCellChanged += new System.EventHandler(this.dataGridView1_CurrentCellChanged);
        this.dataGridView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridView1_KeyDown);
        this.dataGridView1.Layout += new LayoutEventHandler(dataGridView1_Layout);
        this.dataGridView1.MouseMove += new MouseEventHandler(dataGridView1_MouseMove);
        this.dataGridView1.MouseUp += new MouseEventHandler(dataGridView1_MouseUp);
        this.dataGridView1.MouseWheel += new MouseEventHandler(dataGridView1_MouseWheel);
        this.dataGridView1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.dataGridView1_Scroll);

        // The counter is raised so the Sort setter's FireEvents call is ignored while the control
        // is still being built.
        ++_eventsSuspendedCount;
        Sort = "Created";
        --_eventsSuspendedCount;
      }

    #region Methods
    /// <summary>
    /// Defers LayoutRows with BeginInvoke so it runs after the current layout pass has finished.
    /// BeginInvoke needs a window handle, hence the IsHandleCreated check.
    /// </summary>
    private void dataGridView1_Layout(object sender, LayoutEventArgs e)
    {
      if (this.IsHandleCreated)
      {
        this.BeginInvoke(new MethodInvoker(this.LayoutRows));
      }
    }

    /// <summary>
    /// Sizes the grid to the rows that fit, refills data for the current offset and puts the cursor
    /// back on the same virtual row where it can. Example: Height 200, header 23 and row height 22
    /// give 1 + 177 / 22 = 9. The grid first gets 18 rows, and DisplayedRowCount(true), which
    /// counts a partly visible row, sets the final count.
    /// </summary>
    private void LayoutRows()
    {
      // A zero height would give a meaningless row count, so nothing happens until the grid has a
      // real size.
      if (this.dataGridView1.Height > 0)
      {
        int rowCount = this.dataGridView1.RowCount;

        int newRowCount = checked(1 + (this.dataGridView1.Height - this.dataGridView1.ColumnHeadersHeight) / this.dataGridView1.RowTemplate.Height);

        // Suspend the events while making layout temporary changes.
        try
        {
          ++_eventsSuspendedCount;

          // Saved first because changing RowCount and clearing rows can move or drop the current
          // cell.
          int gridCurrentRowIndex = this.GridCurrentRowIndex;
          try
          {
            // Make the grid layout filed up with rows on the screen.
            this.dataGridView1.RowCount = checked(2 * newRowCount);
            // With more rows than can fit, DisplayedRowCount shows how many the screen really
            // holds. If all of the doubled estimate were displayed, the estimate itself would be
            // wrong, so it throws.
            newRowCount = this.dataGridView1.DisplayedRowCount(true);
            if (newRowCount >= this.dataGridView1.RowCount)
              throw new System.InvalidOperationException("Unexpected row count");

            // Clearing and then setting the count leaves the grid with exactly the displayed row
            // count.
            this.dataGridView1.Rows.Clear();
            this.dataGridView1.RowCount = newRowCount;
          }
          finally
          {
            // Restores the cursor row. An out-of-range value leaves CurrentCell null but stays in
            // _gridCurrentRowIndex.
            this.GridCurrentRowIndex = gridCurrentRowIndex;
          }

          // Read after the restore, so it is the offset plus the restored grid row: the record the
          // cursor pointed at before resizing.
          int gridCurrentVirtualRowIndex = this.VirtualCurrentRowIndex;

          // Refills data for the same offset. EnsureData may move the offset and shrink RowCount
          // when there are fewer records.
          this.EnsureData(_firstVisibleRowOffset);

          // At the start of the data, with the cursor on or before the first record, the cursor
          // goes to the top row.
          if ((_anchor == DataAnchor.BOF) && gridCurrentVirtualRowIndex <= 0)
          {
            this.GridCurrentRowIndex = 0;
            this.MakeFirstGridRowFullyDisplayed();
          }
          else if ((_anchor == DataAnchor.EOF) && gridCurrentVirtualRowIndex >= 0)
          {
            // Under the EOF anchor the cursor goes to the last displayed row. With 9 displayed
            // rows and FirstDisplayedScrollingRowIndex 0, that is grid row 8.
            this.GridCurrentRowIndex = checked(dataGridView1.DisplayedRowCount(true) + this.dataGridView1.FirstDisplayedScrollingRowIndex - 1);
            this.MakeLastGridRowFullyDisplayed();
          }
          else
          {
            // Otherwise the cursor stays on the same virtual index, clamped into the loaded range.
            // With NegativeCount 3 and PositiveCount 5, index 7 becomes 4 and index -6 becomes -3.
            this.VirtualCurrentRowIndex =
              checked(System.Math.Min(System.Math.Max(gridCurrentVirtualRowIndex, (0 - _data.NegativeCount)),
                  (_data.PositiveCount - 1)));
          }
        }
        finally
        {
          --_eventsSuspendedCount;
        }

        // Raised once, after the counter is back down, so listeners see the final cursor and
        // selection.
        this.FireEvents(true, true);
      }
    }

    /// <summary>
    /// Records the grid's own cursor moves, so GridCurrentRowIndex has a fallback row and its
    /// setter keeps the same column.
    /// </summary>
    private void dataGridView1_CurrentCellChanged(object sender, EventArgs e)
    {
      if (this.dataGridView1.CurrentCell != null)
      {
        _gridCurrentRowIndex = this.dataGridView1.CurrentCell.RowIndex;
        _gridCurrentColumnIndex = this.dataGridView1.CurrentCell.ColumnIndex;
      }
    }

    /// <summary>
    /// Mouse selection works in virtual indexes (offset plus grid row), so selected records stay
    /// selected after scrolling. Right-click only adds a row, and other buttons or modifier
    /// combinations change nothing.
    /// </summary>
    private void dataGridView1_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
    {
      // Header clicks come with RowIndex -1 and are left to ColumnHeaderMouseClick.
      if (e.RowIndex >= 0)
      {
        // Clicked on a cell
        if (e.Button == MouseButtons.Right)
        {
          // Right-click adds the row to the selection.
          _selection.AddSelectedRow(checked(this._firstVisibleRowOffset + e.RowIndex));
        }
        else if (e.Button == MouseButtons.Left && (Control.ModifierKeys & Keys.Control) != 0)
        {
          // Ctrl + left-click toggles the selection

          // If the row is already selected, unselect it; otherwise select it.
          if (_selection.IsRowSelected(checked(this._firstVisibleRowOffset + e.RowIndex)))
            _selection.RemoveSelectedRow(checked(this._firstVisibleRowOffset + e.RowIndex));
          else
            _selection.AddSelectedRow(checked(this._firstVisibleRowOffset + e.RowIndex));
        }
        else if (e.Button == MouseButtons.Left && (Control.ModifierKeys & Keys.Shift) != 0)
        {
          // Shift + left-click extends selection.
          _selection.SetLastSelectedRow(checked(this._firstVisibleRowOffset + e.RowIndex));
        }
        else if (e.Button == MouseButtons.Left && Control.ModifierKeys == Keys.None)
        {
          // Left-click changes selection
          _selection.SetFirstSelectedRow(checked(this._firstVisibleRowOffset + e.RowIndex));

          // Also start drag-select
          _trackingMouseMoveSelection = true;
        }
      }
    }

    /// <summary>
    /// Ends auto-scroll and drag-select. The selection then runs from the drag's start row to the
    /// cursor row, and events fire once for the whole drag.
    /// </summary>
    private void dataGridView1_MouseUp(object sender, MouseEventArgs e)
    {
      vertScrollTimer.Stop();

      if (_trackingMouseMoveSelection)
      {
        _trackingMouseMoveSelection = false;

        // The end of the range is the virtual row under the cursor, which the timer may have moved
        // beyond the rows first seen.
        _selection.SetLastSelectedRow(VirtualCurrentRowIndex);

        this.RefreshGridSelection();
        this.FireEvents(true, true);
      }
    }

    /// <summary>
    /// During drag-select, decides whether the pointer is above or below the rows and runs
    /// vertScrollTimer (90 ms interval, set in the designer) in that direction. A pointer over the
    /// rows stops the timer.
    /// </summary>
    private void dataGridView1_MouseMove(object sender, MouseEventArgs e)
    {
      if (this._trackingMouseMoveSelection)
      {
        // Check if we need to scroll the grid up/down

        System.Windows.Forms.DataGridView.HitTestInfo hitTestInfo = this.dataGridView1.HitTest(e.X, e.Y);

        int scrollDirection = 0;

        // A pointer over the column headers or the top-left header counts as above the rows.
        if (hitTestInfo.Type == DataGridViewHitTestType.ColumnHeader || hitTestInfo.Type == DataGridViewHitTestType.TopLeftHeader)
        {
          scrollDirection = -1; // above the grid - scroll up
        }
        else if (hitTestInfo.Type == DataGridViewHitTestType.HorizontalScrollBar)
        {
          // The horizontal scrollbar lies below the rows, so hovering over it means below.
          scrollDirection = 1; // below the grid - scroll down
        }
        else if (hitTestInfo.Type == DataGridViewHitTestType.None)
        {
          // For empty area, the pointer is compared with the rectangles of the first and last
          // displayed rows to tell above from below.
          int firstDisplayedRowIndex = this.dataGridView1.Rows.GetFirstRow(DataGridViewElementStates.Displayed);
          if (firstDisplayedRowIndex >= 0)
          {
            Rectangle firstDisplayedRowRect = this.dataGridView1.GetRowDisplayRectangle(firstDisplayedRowIndex, true);
            if (e.Y < firstDisplayedRowRect.Top)
            {
              scrollDirection = -1; // Before the first displayed row - scroll up
            }
            if (scrollDirection == 0)
            {
              int lastDisplayedRowIndex = this.dataGridView1.Rows.GetLastRow(DataGridViewElementStates.Displayed);
              if (lastDisplayedRowIndex >= 0)
              {
                // firstDisplayedRowRect is reused for the last row's rectangle. With a single
                // displayed row it already holds the right one.
                if (lastDisplayedRowIndex != firstDisplayedRowIndex)
                  firstDisplayedRowRect = this.dataGridView1.GetRowDisplayRectangle(lastDisplayedRowIndex, true);

                if (e.Y > firstDisplayedRowRect.Bottom)
                {
                  scrollDirection = 1; // After the last displayed row - scroll down
                }
              }
            }
          }
        }

        if (scrollDirection != 0)
        {
          // Tag is updated even while the timer runs, so reversing the drag changes the direction
          // on the next tick.
          vertScrollTimer.Tag = scrollDirection;
          if (!vertScrollTimer.Enabled)
          {
            vertScrollTimer.Start();
          }
        }
        else
        {
          vertScrollTimer.Stop();
        }
      }
    }

    /// <summary>
    /// Each tick scrolls one row in the drag direction, puts the cursor on the edge row and extends
    /// the selection to it. Holding the mouse above or below the grid therefore keeps selecting
    /// further records.
    /// </summary>
    private void vertScrollTimer_Tick(object sender, System.EventArgs e)
    {
      try
      {
        // Suspend the events while scrolling the grid.
        ++_eventsSuspendedCount;

        int rowsToScroll = (int)vertScrollTimer.Tag;

        // Move the cursor one row up/down.

        int scrolledRows = this.ScrollGrid(rowsToScroll);

        if (rowsToScroll < 0)
        {
          this.GridCurrentRowIndex = 0;
        }
        else
        {
          // Moving down, the cursor goes to the last displayed row. If no more data could be
          // loaded (scrolledRows < 1), the grid is also scrolled so that row is fully visible.
          this.GridCurrentRowIndex = checked(dataGridView1.DisplayedRowCount(true) + this.dataGridView1.FirstDisplayedScrollingRowIndex - 1);

          if (scrolledRows < 1)
          {
            this.MakeLastGridRowFullyDisplayed();
          }
        }

        this._selection.SetLastSelectedRow(this.VirtualCurrentRowIndex);
        this.RefreshGridSelection();
      }
      finally
      {
        --_eventsSuspendedCount;
      }

      this.FireEvents(true, true);
    }

    /// <summary>
    /// Cancels vertical scroll attempts not made through MakeFirstGridRowFullyDisplayed or
    /// MakeLastGridRowFullyDisplayed by putting NewValue back to OldValue. The control otherwise
    /// scrolls only by reloading rows.
    /// </summary>
    private void dataGridView1_Scroll(object sender, ScrollEventArgs e)
    {
      // Forbid any vertical scrolling made by external framework code.
      if (e.ScrollOrientation == ScrollOrientation.VerticalScroll && !_vertScrollingEnabled)
      {
        e.NewValue = e.OldValue;
      }
    }

    /// <summary>
    /// Converts the wheel delta to rows. A Delta of 120 with 3 scroll lines gives (-120 * 3) / 120
    /// = -3, three rows up; a negative delta scrolls down.
    /// </summary>
    private void dataGridView1_MouseWheel(object sender, MouseEventArgs e)
    {
      // Scroll the grid.
      int rowsToScroll = checked((0 - e.Delta) * SystemInformation.MouseWheelScrollLines) / 120;

      // The event is marked handled only when the whole distance was covered; at a data edge the
      // grid also gets the event.
      if (System.Math.Abs(ScrollGrid(rowsToScroll)) == System.Math.Abs(rowsToScroll))
      {
        HandledMouseEventArgs hme = e as HandledMouseEventArgs;
        if (hme != null)
        {
          // Set Handled to true so the DataGridView will not use the mouse
          // wheel to scroll by three rows at a time.
          hme.Handled = true;
        }
      }
    }

    /// <summary>
    /// Moves the data window by rowsToScroll and returns how many rows it actually moved (negative
    /// for up). The count includes rows the grid had scrolled internally and the change in
    /// _firstVisibleRowOffset. GridCurrentRowIndex is shifted against the offset change, so the
    /// cursor stays on the same record.
    /// </summary>
    private int ScrollGrid(int rowsToScroll)
    {
      int scrolledRows = 0;

      // Correct the distance by the current positioning of the grid
      if (rowsToScroll < 0 && this.dataGridView1.FirstDisplayedScrollingRowIndex > 0)
      {
        // The grid may be scrolled inside itself to show a partial last row, and scrolling up uses
        // those rows first. Example: rowsToScroll -3 with FirstDisplayedScrollingRowIndex 1 gives
        // scrolledRows -1 and leaves -2 for the data.
        scrolledRows = 0 - this.dataGridView1.FirstDisplayedScrollingRowIndex;
        // Continuing the example, if EnsureData moves the offset from 10 to 8, scrolledRows
        // becomes -3. GridCurrentRowIndex grows by 2, so the cursor row still shows the same
        // record.
        rowsToScroll -= scrolledRows;
      }

      // Save the start point of the data
      int gridFirstVisibleRowOffset = _firstVisibleRowOffset;

      // Move the grid start point to the needed one.
      this.EnsureData(checked(_firstVisibleRowOffset + rowsToScroll));

      // Calculate how far the grid layout has been scrolled.
      scrolledRows += checked(_firstVisibleRowOffset - gridFirstVisibleRowOffset);

      // Detect how far the cursor has been moved to compensate the scrolling.
      this.GridCurrentRowIndex -= checked(this._firstVisibleRowOffset - gridFirstVisibleRowOffset);

      // Reset the grid scrolling position.
      if (scrolledRows < 0)
      {
        // Any upward move ends with grid row 0 at the top, so the first row is fully visible.
        MakeFirstGridRowFullyDisplayed();
      }
      else if (rowsToScroll > 0 && scrolledRows < rowsToScroll)
      {
        // A downward move cut short at the end of the data scrolls the grid so the last row is
        // fully shown rather than partly.
        MakeLastGridRowFullyDisplayed();
      }

      if (scrolledRows != 0)
      {
        // Refresh the grid appearance.
        this.RefreshGridSelection();
        // Repaints only when something moved, so CellValueNeeded re-reads the shifted rows.
        this.InvalidateRows();
      }

      return scrolledRows;
    }

    /// <summary>
    /// PageUp and PageDown move by the count of fully displayed rows, Previous and Next by one row,
    /// and First and Last reload from an edge anchor. ScrollGrid raises no events itself; the First
    /// and Last paths fire their own.
    /// </summary>
    private void pagedGridScrollbarCtr_ButtonClick(object sender, ScrollbarButtonEventArgs e)
    {
      switch (e.Button)
      {
        case ScrollbarButton.First:
          this.ScrollGridToStart();
          break;
        case ScrollbarButton.Previous:
          this.ScrollGrid(-1);
          break;
        case ScrollbarButton.PageUp:
          this.ScrollGrid(0 - dataGridView1.DisplayedRowCount(false));
          break;
        case ScrollbarButton.PageDown:
          this.ScrollGrid(dataGridView1.DisplayedRowCount(false));
          break;
        case ScrollbarButton.Next:
          this.ScrollGrid(1);
          break;
        case ScrollbarButton.Last:
          this.ScrollGridToEnd();
          break;
      }
    }

    /// <summary>
    /// Keyboard navigation over the virtual data window. Each move first brings the cursor into
    /// view and then either moves the cursor within the grid or shifts the data with EnsureData.
    /// Plain keys restart the selection at the cursor (SetFirstSelectedRow), and Shift-modified
    /// keys extend it (SetLastSelectedRow).
    /// </summary>
    private void dataGridView1_KeyDown(object sender, KeyEventArgs e)
    {
      if (!e.Handled)
      {
        // Suspend the events while scrolling the grid.
        try
        {
          ++_eventsSuspendedCount;

          switch (e.KeyData)
          {
            case Keys.Tab:
              {
                // Tab moves focus out of the grid instead of between cells, and wrapped=true
                // cycles through the parent's tab order.
                this.Parent.SelectNextControl(this, true /*forward*/, true /*tabstopOnly*/, true /*nested*/, true /*wrapped*/);
                break;
              }
            case Keys.Shift | Keys.Tab:
              {
                this.Parent.SelectNextControl(this, false /*backward*/, true /*tabstopOnly*/, true /*nested*/, true /*wrapped*/);
                break;
              }
            case Keys.Control | Keys.A:
              {
                // The selection lives in _selection, not in the grid rows, so only a repaint is
                // needed here; RefreshGridSelection after the switch updates each row's Selected
                // flag.
                this._selection.SelectAll();
                this.InvalidateRows();
                break;
              }
            case Keys.Control | Keys.C:
              {
                this.Copy();
                break;
              }
            case Keys.Down:
            case Keys.Shift | Keys.Down:
              {
                // If the cursor is outside the visible rows, the grid is first scrolled so the row
                // below it is visible.
                this.ScrollGridRowIntoView(checked(this.GridCurrentRowIndex + 1));
                // When the cursor is on the last fully displayed row, the data shifts by one row
                // instead of the cursor moving.
                if (this.GridCurrentRowIndex >= (dataGridView1.DisplayedRowCount(false) - 1))
                {
                  // The current cursor position IS the last row of the grid.
                  // So scroll the grid one row down.
                  int firstVisOffset = checked(_firstVisibleRowOffset + 1);
                  EnsureData(firstVisOffset);
                  // EnsureData changes the requested offset when the end of the data is reached,
                  // and the cursor then goes to the last displayed row, the final record. When the
                  // shift succeeds, the cursor index stays put and now points at the next record.
                  if (firstVisOffset != _firstVisibleRowOffset)
                  {
                    this.GridCurrentRowIndex = checked(dataGridView1.DisplayedRowCount(true) + this.dataGridView1.FirstDisplayedScrollingRowIndex - 1);
                    MakeLastGridRowFullyDisplayed();
                  }

                  this.InvalidateRows();
                }
                else
                {
                  // Move the cursor one row down.
                  ++this.GridCurrentRowIndex;
                }

                if (e.KeyData == (Keys.Shift | Keys.Down))
                {
                  this._selection.SetLastSelectedRow(this.VirtualCurrentRowIndex);
                }
                else
                {
                  this._selection.SetFirstSelectedRow(this.VirtualCurrentRowIndex);
                }

                e.Handled = true;

                break;
              }
            case Keys.Up:
            case Keys.Shift | Keys.Up:
              {
                // The cursor's position relative to the first displayed row; a negative value
                // means it is above the visible rows.
                this.ScrollGridRowIntoView(checked(this.GridCurrentRowIndex - this.dataGridView1.FirstDisplayedScrollingRowIndex));
                // When the cursor is on the top visible row, the view scrolls instead of the
                // cursor moving.
                if (checked(this.GridCurrentRowIndex - this.dataGridView1.FirstDisplayedScrollingRowIndex) < 1)
                {
                  // The current cursor position IS the first row of the grid.
                  // So scroll the grid one row up.
                  if (this.dataGridView1.FirstDisplayedScrollingRowIndex > 0)
                  {
                    // The grid's internal scroll is used up first, and the cursor lands on the new
                    // top row.
                    this.MakeFirstGridRowFullyDisplayed();
                    this.GridCurrentRowIndex = this.dataGridView1.FirstDisplayedScrollingRowIndex;
                  }
                  else
                  {
                    // Otherwise one earlier record is loaded. At the start under the BOF anchor,
                    // EnsureData clamps the offset to 0, so the cursor stays on the first record.
                    this.EnsureData(checked(this._firstVisibleRowOffset - 1));
                    this.GridCurrentRowIndex = 0;
                    MakeFirstGridRowFullyDisplayed();
                  }

                  this.InvalidateRows();
                }
                else
                {
                  // Move the cursor one row up.
                  --this.GridCurrentRowIndex;
                }

                if (e.KeyData == (Keys.Shift | Keys.Up))
                {
                  this._selection.SetLastSelectedRow(this.VirtualCurrentRowIndex);
                }
                else
                {
                  this._selection.SetFirstSelectedRow(this.VirtualCurrentRowIndex);
                }

                e.Handled = true;

                break;
              }
            case Keys.PageDown:
            case Keys.Shift | Keys.PageDown:
              {
                // PageDown makes the row after the cursor the new top row. With offset 20 and
                // cursor row 5, it asks for offset 26.
                this.ScrollGridRowIntoView(checked(this.GridCurrentRowIndex + 1));

                // Scroll the grid one page down.
                int firstVisOffset = checked(_firstVisibleRowOffset + this.GridCurrentRowIndex + 1);

                this.EnsureData(firstVisOffset);
                // The offset differs from the request when the end of the data was reached, and
                // the cursor then goes to the last displayed row. Otherwise it goes to the bottom
                // fully displayed row of the new page.
                if (firstVisOffset != this._firstVisibleRowOffset)
                {
                  this.GridCurrentRowIndex = checked(dataGridView1.DisplayedRowCount(true) + this.dataGridView1.FirstDisplayedScrollingRowIndex - 1);
                  MakeLastGridRowFullyDisplayed();
                }
                else
                {
                  this.GridCurrentRowIndex = checked(dataGridView1.DisplayedRowCount(false) + this.dataGridView1.FirstDisplayedScrollingRowIndex - 1);
                }

                if (e.KeyData == (Keys.Shift | Keys.PageDown))
                {
                  this._selection.SetLastSelectedRow(this.VirtualCurrentRowIndex);
                }
                else
                {
                  this._selection.SetFirstSelectedRow(this.VirtualCurrentRowIndex);
                }

                this.InvalidateRows();
                e.Handled = true;

                break;
              }
            // Ctrl+Home or Ctrl+Up and Ctrl+End or Ctrl+Down jump to the first or last record by
            // reloading from an edge anchor. Those methods fire their own events as well.
            case Keys.Control | Keys.Home:
            case Keys.Control | Keys.Up:
              {
                this.ScrollGridToStart();
                e.Handled = true;
                break;
              }
            case Keys.Control | Keys.End:
            case Keys.Control | Keys.Down:
              {
                this.ScrollGridToEnd();
                e.Handled = true;
                break;
              }
            // PageUp moves by the count of fully displayed rows and leaves the cursor on the top
            // row. Offset 30, cursor row 4 and 9 full rows request offset 25, so the cursor moves
            // from record 34 to record 25.
            case Keys.PageUp:
            case Keys.Shift | Keys.PageUp:
              {
                this.ScrollGridRowIntoView(this.GridCurrentRowIndex);

                // Scroll the grid one page up.
                this.EnsureData(checked(this._firstVisibleRowOffset - dataGridView1.DisplayedRowCount(false) + this.GridCurrentRowIndex));
                this.GridCurrentRowIndex = 0;
                this.MakeFirstGridRowFullyDisplayed();

                if (e.KeyData == (Keys.Shift | Keys.PageUp))
                {
                  this._selection.SetLastSelectedRow(this.VirtualCurrentRowIndex);
                }
                else
                {
                  this._selection.SetFirstSelectedRow(this.VirtualCurrentRowIndex);
                }

                this.InvalidateRows();
                e.Handled = true;
                break;
              }
            // Home, End, Left and Right stay unhandled, so the grid handles them itself.
            case Keys.Home:
            case Keys.End:
            case Keys.Left:
            case Keys.Right:
              {
                break;
              }
            // Every other key is marked handled, so the grid does not act on it.
            default:
              {
                e.Handled = true;
                break;
              }
          }

          // Row selection flags are redone after every key, because the offset or the cursor may
          // have changed.
          this.RefreshGridSelection();
        }
        finally
        {
          --_eventsSuspendedCount;
        }

        this.FireEvents(true, true);
      }
    }

    /// <summary>
    /// Switches to the BOF anchor and shows records from index 0. Data already loaded under BOF is
    /// kept; data loaded under another anchor is dropped, since its index 0 is not the first
    /// record.
    /// </summary>
    private void ScrollGridToStart()
    {
      if (this._anchor != DataAnchor.BOF)
      {
        this._data.Clear();
      }
      this._anchor = (DataAnchor<ECommunication.BookOfSubmissions.IBookOfSubmissionsRecordInfo>)DataAnchor.BOF;

      // Suspend the events while making all actions.
      try
      {
        ++_eventsSuspendedCount;

        this.EnsureData(0);

        this.GridCurrentRowIndex = 0;
        this.MakeFirstGridRowFullyDisplayed();

        this._selection.SetFirstSelectedRow(this.VirtualCurrentRowIndex);

        this.RefreshGridSelection();
        this.InvalidateRows();
      }
      finally
      {
        --_eventsSuspendedCount;
      }

      this.FireEvents(true, true);
    }

    /// <summary>
    /// Mirror of ScrollGridToStart using the EOF anchor. Requesting offset -RowCount puts the last
    /// loaded record (index -1) in the bottom row, so 9 grid rows ask for offset -9. With no grid
    /// rows nothing is loaded or fired, but the anchor has already been switched.
    /// </summary>
    private void ScrollGridToEnd()
    {
      if (this._anchor != DataAnchor.EOF)
      {
        this._data.Clear();
      }
      this._anchor = (DataAnchor<ECommunication.BookOfSubmissions.IBookOfSubmissionsRecordInfo>)DataAnchor.EOF;

      int rowsToGet = 0 - dataGridView1.RowCount;
      if (rowsToGet < 0)
      {
        // Suspend the events while making all actions.
        try
        {
          ++_eventsSuspendedCount;

          this.EnsureData(rowsToGet);

          // The cursor goes to the last grid row, which holds the last record.
          this.GridCurrentRowIndex = checked(dataGridView1.Rows.Count - 1);
          this.MakeLastGridRowFullyDisplayed();

          this._selection.SetFirstSelectedRow(this.VirtualCurrentRowIndex);

          this.RefreshGridSelection();
          this.InvalidateRows();
        }
        finally
        {
          --_eventsSuspendedCount;
        }

        this.FireEvents(true, true);
      }
    }

    /// <summary>
    /// Supplies each virtual-mode cell from _data, with grid row r mapping to virtual index offset
    /// + r. Rows outside the loaded range and columns without a DataPropertyName stay blank.
    /// Example: offset -9 and row 8 read _data[-1].
    /// </summary>
    private void dataGridView1_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
    {
      int gridRowIndex = checked(this._firstVisibleRowOffset + e.RowIndex);

      // Ensures that data was loaded, but it's not checked whether row index is valid.
      if (gridRowIndex >= (0 - this._data.NegativeCount) && gridRowIndex < this._data.PositiveCount)
      {
        // Bound cell: query data source to get value.
        string propName = dataGridView1.Columns[e.ColumnIndex].DataPropertyName;
        if (!string.IsNullOrWhiteSpace(propName))
        {
          // Detect the supplied data source.
          ECommunication.BookOfSubmissions.IBookOfSubmissionsRecordInfo dataSource = _data[gridRowIndex];

          // Query the bound value.
          PropertyInfo prop = GetDataSourceItemProperty(propName);
          // The value comes through the cached PropertyInfo found by the column's
          // DataPropertyName.
          e.Value = prop.GetValue(dataSource, null);
        }
      }
    }
    #endregion

    #region Private Support Methods
    /// <summary>
    /// The reflection lookup on the interface type runs once per name. A missing property is cached
    /// as null too, so later calls return null without another lookup.
    /// </summary>
    private PropertyInfo GetDataSourceItemProperty(string propName)
    {
      PropertyInfo prop;
      if (!_dataSourceProperties.TryGetValue(propName, out prop))
      {
        prop = typeof(ECommunication.BookOfSubmissions.IBookOfSubmissionsRecordInfo).GetProperty(propName);
        _dataSourceProperties[propName] = prop;
      }
      return prop;
    }

    /// <summary>
    /// Toggles the sort on the clicked column. If its glyph shows ascending, the new Sort is "Name
    /// DESC", otherwise "Name", so a first click on an unsorted column sorts ascending. The Sort
    /// setter then redoes the paging.
    /// </summary>
    private void dataGridView1_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
    {
      DataGridViewColumn column = this.dataGridView1.Columns[e.ColumnIndex];
      if (column.SortMode != DataGridViewColumnSortMode.NotSortable)
      {
        string order = column.DataPropertyName;
        if (!string.IsNullOrWhiteSpace(order))
        {
          if (column.HeaderCell.SortGlyphDirection == SortOrder.Ascending)
            //Descending

            order += " DESC";
          Sort = order;
        }
      }
    }

    /// <summary>
    /// Invalidates the control and its children, so the virtual cells are requested again through
    /// CellValueNeeded.
    /// </summary>
    private void InvalidateRows()
    {
      this.Invalidate(true);
    }

    /// <summary>
    /// Makes _data hold records for grid rows from the requested virtual offset, loading missing
    /// ones, then clamps the offset and RowCount to what exists. With BOF, offsets stay at or above
    /// 0 and the end side grows. With EOF, the whole window stays at negative indexes and the begin
    /// side grows. With a record anchor, both sides can grow.
    /// </summary>
    private void EnsureData(int firstVisibleRowOffset)
    {
      int gridAvailableRows;

      if (this._anchor == DataAnchor.BOF)
      {
        // BOF data starts at index 0, so a negative offset means the top of the data.
        if (firstVisibleRowOffset < 0)
        {
          firstVisibleRowOffset = 0;
        }

        // Example: offset 0, RowCount 10 and PositiveCount 5 need 5 more rows.
        int rowsNeededAtEnd = checked((firstVisibleRowOffset + this.dataGridView1.RowCount) - this._data.PositiveCount);
        if (rowsNeededAtEnd > 0)
        {
          // Populate more rows at the end, if needed
          this.LoadDataToEnd(rowsNeededAtEnd);
          rowsNeededAtEnd = checked((firstVisibleRowOffset + this.dataGridView1.RowCount) - this._data.PositiveCount);

          // Still short after loading means the data ends here. If only 3 came back, PositiveCount
          // is 8 and the offset becomes max(8 - 10, 0) = 0.
          if (rowsNeededAtEnd > 0)
          {
            // Scroll down to add new rows at the end
            firstVisibleRowOffset = System.Math.Max(checked(this._data.PositiveCount - this.dataGridView1.RowCount), 0);
          }
        }
      }
      else if (this._anchor == DataAnchor.EOF)
      {
        // The window must end at index -1 or earlier, so the largest allowed offset is -RowCount;
        // with 10 rows, offset 0 becomes -10.
        if (firstVisibleRowOffset > 0 - dataGridView1.RowCount)
        {
          firstVisibleRowOffset = 0 - dataGridView1.RowCount;
        }

        // Counts the records missing before the loaded range; NegativeCount 0 with offset -10
        // needs 10.
        int rowsNeededAtBegin = checked((0 - this._data.NegativeCount) - firstVisibleRowOffset);
        if (rowsNeededAtBegin > 0)
        {
          // Scroll up to add new rows at the beginning
          this.LoadDataToBegin(rowsNeededAtBegin);
          rowsNeededAtBegin = checked((0 - this._data.NegativeCount) - firstVisibleRowOffset);

          if (rowsNeededAtBegin > 0)
          {
            // When fewer exist, the offset moves to the first loaded one: with 4 loaded it becomes
            // -4, and never above -1. RowCount is then cut to fit below.
            firstVisibleRowOffset = System.Math.Min(checked(0 - this._data.NegativeCount), -1);
          }
        }
      }
      else
      {
        // With a record anchor both directions are possible; the end side is filled first.
        int rowsNeededAtEnd = checked((firstVisibleRowOffset + this.dataGridView1.RowCount) - this._data.PositiveCount);

        // Whether we fill the gap between NegativeCount and firstVisibleRowOffset
        // or between sumOfCounts and firstVisibleRowOffset + dataGridView1.Rows.Count
        // depends on the diferrence.
        if (rowsNeededAtEnd > 0)
        {
          // More data needed at the end.
          this.LoadDataToEnd(rowsNeededAtEnd);
          rowsNeededAtEnd = checked((firstVisibleRowOffset + this.dataGridView1.RowCount) - this._data.PositiveCount);

          // Too few records after the anchor moves the window up by the shortfall, so it shows
          // more earlier records.
          if (rowsNeededAtEnd > 0)
          {
            // Scroll up to add new rows at the beginning
            firstVisibleRowOffset -= rowsNeededAtEnd;
          }
        }

        int rowsNeededAtBegin = checked((0 - this._data.NegativeCount) - firstVisibleRowOffset);
        if (rowsNeededAtBegin > 0)
        {
          // More data needed at the begin.
          this.LoadDataToBegin(rowsNeededAtBegin);
          rowsNeededAtBegin = checked((0 - this._data.NegativeCount) - firstVisibleRowOffset);

          // Too few records before as well moves the window back down; the final end check then
          // fills any rows this uncovered.
          if (rowsNeededAtBegin > 0)
          {
            // Scroll down to add new rows at the end
            firstVisibleRowOffset += rowsNeededAtBegin;
          }
        }

        rowsNeededAtEnd = checked((firstVisibleRowOffset + this.dataGridView1.RowCount) - this._data.PositiveCount);
        if (rowsNeededAtEnd > 0)
        {
          this.LoadDataToEnd(rowsNeededAtEnd);
        }
      }

      // Counts the rows that have data from the offset on. PositiveCount 8 with offset 0 gives 8,
      // so a 10-row grid is cut to 8. Under EOF with PositiveCount 0 and offset -4, this gives 4.
      gridAvailableRows = checked(this._data.PositiveCount - firstVisibleRowOffset);
      if (this.dataGridView1.RowCount > gridAvailableRows)
      {
        this.dataGridView1.RowCount = gridAvailableRows;
      }

      // Committed last, after all loading, so CellValueNeeded and the cursor arithmetic see the
      // final offset.
      this._firstVisibleRowOffset = firstVisibleRowOffset;
    }

    /// <summary>
    /// Asks for up to rowsNeededAtBegin records before the first loaded one, going backward, and
    /// adds them on the begin side. The reference key comes from the first loaded record or, when
    /// nothing is loaded, from the anchor record, which is fetched on its own first. With no data
    /// and no anchor record, as under BOF or EOF, no reference values are set.
    /// </summary>
    private void LoadDataToBegin(int rowsNeededAtBegin)
    {
      ECommunication.BookOfSubmissions.ListSelector selector =
        new ECommunication.BookOfSubmissions.ListSelector() { Direction = ECommunication.BookOfSubmissions.RecordsetDirection.Backward };

      // The first loaded record sits at index -NegativeCount.
      if (_data.Count > 0)
      {
        selector.ReferenceItemValues =
          this.ReferenceItemValuesFromRecord(_data[checked(0 - this._data.NegativeCount)]);
      }
      else if (this._anchor.ReferenceItem != null)
      {
        selector.ReferenceItemValues = this.ReferenceItemValuesFromRecord(this._anchor.ReferenceItem);

        // RequestedLength 0 with ExtendToLength 1 fetches the anchor record itself, read from
        // AdditionalItems. It is added and becomes the new anchor, so the next request is keyed on
        // the freshly loaded copy.
        selector.RequestedLength = 0;
        selector.ExtendToLength = 1;

        ECommunication.BookOfSubmissions.IBosInfoList foundRecords = LoadInfoRecords(selector);
        ECommunication.BookOfSubmissions.IBookOfSubmissionsRecordInfo[] addtRecords = foundRecords != null && foundRecords.AdditionalItems != null ? foundRecords.AdditionalItems : new ECommunication.BookOfSubmissions.IBookOfSubmissionsRecordInfo[0];

        if (addtRecords.Length > 0)
        {
          this._data.AddToEnd(addtRecords[0]);
          this._anchor = new DataAnchor<ECommunication.BookOfSubmissions.IBookOfSubmissionsRecordInfo>(addtRecords[0]);
        }

        selector.ReferenceItemValues = this.ReferenceItemValuesFromRecord(this._anchor.ReferenceItem);
      }

      // The main request reads its records from Items; a null result or null Items adds nothing.
      selector.RequestedLength = rowsNeededAtBegin;
      selector.ExtendToLength = 0;

      ECommunication.BookOfSubmissions.IBosInfoList records = LoadInfoRecords(selector);
      ECommunication.BookOfSubmissions.IBookOfSubmissionsRecordInfo[] items = records != null && records.Items != null ? records.Items : new ECommunication.BookOfSubmissions.IBookOfSubmissionsRecordInfo[0];

      this._data.AddRangeToBegin(items);
    }

    /// <summary>
    /// Same as LoadDataToBegin, but forward from the last loaded record (index PositiveCount - 1),
    /// with the results added on the end side.
    /// </summary>
    private void LoadDataToEnd(int rowsNeededAtEnd)
    {
      ECommunication.BookOfSubmissions.ListSelector selector =
        new ECommunication.BookOfSubmissions.ListSelector() { Direction = ECommunication.BookOfSubmissions.RecordsetDirection.Forward };

      if (_data.Count > 0)
      {
        selector.ReferenceItemValues =
          this.ReferenceItemValuesFromRecord(_data[checked(this._data.PositiveCount - 1)]);
      }
      else if (this._anchor.ReferenceItem != null)
      {
        selector.ReferenceItemValues = this.ReferenceItemValuesFromRecord(this._anchor.ReferenceItem);

        selector.RequestedLength = 0;
        selector.ExtendToLength = 1;

        ECommunication.BookOfSubmissions.IBosInfoList foundRecords = LoadInfoRecords(selector);
        ECommunication.BookOfSubmissions.IBookOfSubmissionsRecordInfo[] addtRecords = foundRecords != null && foundRecords.AdditionalItems != null ? foundRecords.AdditionalItems : new ECommunication.BookOfSubmissions.IBookOfSubmissionsRecordInfo[0];

        if (addtRecords.Length > 0)
        {
          this._data.AddToEnd(addtRecords[0]);
          this._anchor = new DataAnchor<ECommunication.BookOfSubmissions.IBookOfSubmissionsRecordInfo>(addtRecords[0]);
        }

        selector.ReferenceItemValues = this.ReferenceItemValuesFromRecord(this._anchor.ReferenceItem);
      }

      selector.RequestedLength = rowsNeededAtEnd;
      selector.ExtendToLength = 0;

      ECommunication.BookOfSubmissions.IBosInfoList records = LoadInfoRecords(selector);
      ECommunication.BookOfSubmissions.IBookOfSubmissionsRecordInfo[] items = records != null && records.Items != null ? records.Items : new ECommunication.BookOfSubmissions.IBookOfSubmissionsRecordInfo[0];

      this._data.AddRangeToEnd(items);
    }

    /// <summary>
    /// Copies _selection onto every grid row's Selected flag by virtual index, with events
    /// suspended so nothing fires midway.
    /// </summary>
    private void RefreshGridSelection()
    {
      try
      {
        ++_eventsSuspendedCount;

        int rowsCount = dataGridView1.Rows.Count;
        for (int gridRowIndex = 0; gridRowIndex < rowsCount; ++gridRowIndex)
        {
          dataGridView1.Rows[gridRowIndex].Selected = _selection.IsRowSelected(checked(gridRowIndex + this._firstVisibleRowOffset));
        }
      }
      finally
      {
        --_eventsSuspendedCount;
      }
    }

    /// <summary>
    /// Builds the paging key for a record: one value per _order descriptor, read by reflection in
    /// the same order. The persistor gets it as the point to continue the list from. An order of
    /// Created DESC, UniqueID DESC gives { record.Created, record.UniqueID }.
    /// </summary>
    private object[] ReferenceItemValuesFromRecord(ECommunication.BookOfSubmissions.IBookOfSubmissionsRecordInfo record)
    {
      object[] itemValues = new object[this._order.Length];
      for (int index = 0; index < itemValues.Length; ++index)
      {
        string propName = this._order[index].PropertyName;
        object value = GetDataSourceItemProperty(propName).GetValue(record, null);

        if (value is DateTime)
        {
          // A DateTime equal to DateTime.FromOADate(0) goes into the key as null.
          if (DateTime.FromOADate(0).Equals(value))
          {
            value = null;
          }
        }

        // A negative TotalSum also goes into the key as null.
        if (propName == "TotalSum" && value is decimal && (decimal)value < 0.0M)
        {
          // This record contains erroneus data.
          value = null;
        }

        itemValues[index] = value;
      }

      return itemValues;
    }

    /// <summary>
    /// Sends the current filter, order and selector to whichever persistor interface Persistor
    /// implements, checking IBookOfSubmissionsPersistor2 first. Any other persistor gets
    /// NotSupportedException.
    /// </summary>
    private ECommunication.BookOfSubmissions.IBosInfoList LoadInfoRecords(ECommunication.BookOfSubmissions.ListSelector selector)
    {
      if (this.Persistor is ECommunication.BookOfSubmissions.IBookOfSubmissionsPersistor2)
      {
        return ((ECommunication.BookOfSubmissions.IBookOfSubmissionsPersistor2)this.Persistor).LoadInfoRecords(this.GetListStatus(), selector, null);
      }
      if (this.Persistor is ECommunication.BookOfSubmissions.IBookOfSubmissionsPersistor3)
      {
        return ((ECommunication.BookOfSubmissions.IBookOfSubmissionsPersistor3)this.Persistor).LoadInfoRecords(this.GetListStatus2(), selector, null);
      }
      throw new System.NotSupportedException();
    }

    /// <summary>
    /// Snapshot of filter and order for IBookOfSubmissionsPersistor2; GetListStatus2 builds the
    /// same for IBookOfSubmissionsPersistor3.
    /// </summary>
    private ECommunication.BookOfSubmissions.BosListStatus GetListStatus()
    {
      return new ECommunication.BookOfSubmissions.BosListStatus()
      {
        Filter = this.Filter,
        Order = this._order
      };
    }

    private ECommunication.BookOfSubmissions.BosListStatus2 GetListStatus2()
    {
      return new ECommunication.BookOfSubmissions.BosListStatus2()
      {
        Filter = this.Filter,
        Order = this._order
      };
    }

    /// <summary>
    /// Cursor row in grid coordinates. The getter prefers the grid's CurrentCell. The setter
    /// accepts out-of-range values such as -1 or RowCount by clearing CurrentCell and still storing
    /// the value, so VirtualCurrentRowIndex keeps working while the cursor is outside the rows.
    /// </summary>
    private int GridCurrentRowIndex
    {
      get
      {
        if (this.dataGridView1.CurrentCell != null)
        {
          return this.dataGridView1.CurrentCell.RowIndex;
        }
        return _gridCurrentRowIndex;
      }
      set
      {
        if (value < 0 || value >= dataGridView1.RowCount)
        {
          this.dataGridView1.CurrentCell = null;
        }
        else
        {
          // Keeps the last used column, so vertical moves do not change the horizontal position.
          this.dataGridView1.CurrentCell =
            dataGridView1.Rows[value].Cells[this._gridCurrentColumnIndex];
        }

        this._gridCurrentRowIndex = value;
      }
    }

    /// <summary>
    /// The cursor position as a virtual index. Offset 20 and grid row 3 give 23, and setting 23
    /// with offset 20 puts the cursor on grid row 3.
    /// </summary>
    private int VirtualCurrentRowIndex
    {
      get
      {
        return checked(this._firstVisibleRowOffset + this.GridCurrentRowIndex);
      }
      set
      {
        this.GridCurrentRowIndex = checked(value - this._firstVisibleRowOffset);
      }
    }

    /// <summary>
    /// Scrolls so a grid row becomes visible. A negative row scrolls up by that many rows. A row at
    /// or past DisplayedRowCount(true) scrolls down by how far it lies past the fully displayed
    /// rows, so row 10 with 8 full rows scrolls 2.
    /// </summary>
    private void ScrollGridRowIntoView(int gridRowIndex)
    {
      if (gridRowIndex < 0)
      {
        this.ScrollGrid(gridRowIndex);
      }
      else if (gridRowIndex >= dataGridView1.DisplayedRowCount(true))
      {
        int rowsBy = dataGridView1.DisplayedRowCount(false);
        this.ScrollGrid(checked(gridRowIndex - rowsBy));
      }
    }

    /// <summary>
    /// Sets the grid's internal scroll back to row 0 with _vertScrollingEnabled raised so
    /// dataGridView1_Scroll lets it through; the finally restores the block even if the assignment
    /// throws.
    /// </summary>
    private void MakeFirstGridRowFullyDisplayed()
    {
      if (this.dataGridView1.Rows.Count > 0 && this.dataGridView1.FirstDisplayedScrollingRowIndex > 0)
      {
        try
        {
          this._vertScrollingEnabled = true;
          this.dataGridView1.FirstDisplayedScrollingRowIndex = 0;
        }
        finally
        {
          this._vertScrollingEnabled = false;
        }
      }
    }

    /// <summary>
    /// Scrolls the grid by the number of partly displayed rows so the last row is fully visible.
    /// FirstDisplayedScrollingRowIndex 0, with 9 rows shown and 8 of them fully, gives 1.
    /// </summary>
    private void MakeLastGridRowFullyDisplayed()
    {
      if (this.dataGridView1.Rows.Count > 0)
      {
        int scrollIndex = this.dataGridView1.FirstDisplayedScrollingRowIndex;
        scrollIndex = checked(scrollIndex + (this.dataGridView1.DisplayedRowCount(true) -
            this.dataGridView1.DisplayedRowCount(false)));

        // If the resulting index is valid and wll change FirstDisplayedScrollingRowIndex
        // set it to make the last row fully displayed.
        if (scrollIndex >= 0 && scrollIndex < this.dataGridView1.Rows.Count
          && scrollIndex != this.dataGridView1.FirstDisplayedScrollingRowIndex)
        {
          try
          {
            this._vertScrollingEnabled = true;
            this.dataGridView1.FirstDisplayedScrollingRowIndex = scrollIndex;
          }
          finally
          {
            this._vertScrollingEnabled = false;
          }
        }
      }
    }
    #endregion

    #region Internal Methods and Properties
    /// <summary>
    /// The getter renders _order as "Prop[ DESC], ..." and leaves out a trailing UniqueID
    /// descriptor, so a value set as "Created DESC" reads back the same. Setting a different order
    /// resets the anchor to BOF, clears data, updates the header glyphs and reloads. An equal order
    /// changes nothing, and a blank value throws ArgumentNullException.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    internal override string Sort
    {
      get
      {
        StringBuilder sort = new StringBuilder();

        if (this._order != null)
        {
          for (int index = 0; index < this._order.Length; ++index)
          {
            ECommunication.BookOfSubmissions.ListSortDescriptor descrr = this._order[index];
            // UniqueID is left out only in the last position; anywhere else it is shown.
            if (index != checked(this._order.Length - 1) || !String.Equals(descrr.PropertyName, "UniqueID", StringComparison.OrdinalIgnoreCase))
            {
              // Add comma at boundary.
              if (sort.Length > 0) sort.Append(", ");

              // Add property.
              sort.Append(descrr.PropertyName);

              // Add 'descending' keyword if needed.
              if (descrr.SortDirection == ListSortDirection.Descending) sort.Append(" DESC");
            }
          }
        }

        return sort.ToString();
      }
      set
      {
        // Parse the order string.
        if (string.IsNullOrWhiteSpace(value))
          throw new ArgumentNullException("value");

        // ParseOrder throws FormatException for bad syntax or an unbound property before any state
        // changes.
        ECommunication.BookOfSubmissions.ListSortDescriptor[] order = ParseOrder(value);

        // Whether the specified value differs from the current one.
        if (!OrdersAreEqual(this._order, order))
        {
          // Reset the rood node
          this._order = order;
          this._anchor = (DataAnchor<ECommunication.BookOfSubmissions.IBookOfSubmissionsRecordInfo>)DataAnchor.BOF;
          this._data.Clear();

          // List direction indicator
          foreach (DataGridViewColumn column in this.dataGridView1.Columns)
          {
            // Only the first sort property gets a glyph, and ColumnHeaderMouseClick reads that
            // glyph to choose the next direction.
            if (_order.Length > 0 && string.Equals(column.DataPropertyName, _order[0].PropertyName))
            {
              column.HeaderCell.SortGlyphDirection = _order[0].SortDirection == ListSortDirection.Ascending ? SortOrder.Ascending : SortOrder.Descending;
            }
            else
            {
              column.HeaderCell.SortGlyphDirection = SortOrder.None;
            }
          }

          // Refresh the data contained in the grid
          try
          {
            ++_eventsSuspendedCount;

            // Data is loaded only while the control is visible; otherwise a later EnsureData call,
            // such as the one in LayoutRows, fills it.
            if (this.Visible)
            {
              this.EnsureData(0);
            }

            // Select the current record
            if (_data.Count > 0)
            {
              // Selects the cursor's record in the reloaded data.
              _selection.SetFirstSelectedRow(checked(_firstVisibleRowOffset + GridCurrentRowIndex));
            }

            this.RefreshGridSelection();
            this.InvalidateRows();
          }
          finally
          {
            --_eventsSuspendedCount;
          }

          this.FireEvents(true, true);
        }
      }
    }

    // Converts an order string to list of properties with which the grid may be sorted.
    private ECommunication.BookOfSubmissions.ListSortDescriptor[] ParseOrder(string sort)
    {
      // Trim supplied string.
      if (string.IsNullOrWhiteSpace(sort))
      {
        return new ECommunication.BookOfSubmissions.ListSortDescriptor[0] /* returns empty order - no records will be loaded. */;
      }

      // Detect props to be ordered by.
      string[] propNames = sort.Split(new char[] { ',' });
      // Capacity is one larger to make room for the UniqueID descriptor added at the end.
      List<ECommunication.BookOfSubmissions.ListSortDescriptor> tmpOrder = new List<ECommunication.BookOfSubmissions.ListSortDescriptor>(checked(propNames.Length + 1));

      // We will apply this regex on order string: the first group contains the property name
      // while the second group contains direction (ASC?, DESC?, empty).
      string directiveRegex = @"^\s*(?<prop>\S+)(\s+(?<dir>ASC|DESC)(ENDING)?)?\s*$";

      // Parse individual columns
      for (int propIndex = 0; propIndex < propNames.Length; ++propIndex)
      {
        // Each comma-separated part must be a property name, optionally followed by ASC, DESC,
        // ASCENDING or DESCENDING, in any case. " SentDate desc " gives prop "SentDate" and dir
        // "desc"; "Created" gives an empty dir, which means ascending; "A B C" fails.
        Match m = Regex.Match(propNames[propIndex], directiveRegex, RegexOptions.IgnoreCase);
        if (!m.Success)
        {
          throw new FormatException(string.Format("Invalid format of sort string: '{0}'", sort));
        }
        string propName = m.Result("${prop}");
        string direction = m.Result("${dir}");

        // Verify that there is a column in the grid bound to that property.
        if (!ExistsColumnWithBoundProperty(propName))
        {
          // The property must be bound to some grid column, matched ignoring case.
          throw new FormatException(string.Format("Invalid property '{0}' of sort string: '{1}'", propName, sort));
        }

        System.ComponentModel.ListSortDirection sortDirection = System.ComponentModel.ListSortDirection.Ascending;
        if (direction.StartsWith("DESC", StringComparison.InvariantCultureIgnoreCase))
        {
          sortDirection = System.ComponentModel.ListSortDirection.Descending;
        }

        tmpOrder.Add(new ECommunication.BookOfSubmissions.ListSortDescriptor(propName, sortDirection));
      }

      // The discriminative order should always contain the UniqueID property.
      if (!tmpOrder.Exists(delegate (ECommunication.BookOfSubmissions.ListSortDescriptor D) { return string.Equals(D.PropertyName, "UniqueID"); }))
      {
        // UniqueID takes the first property's direction, so "Created DESC" becomes Created DESC,
        // UniqueID DESC, and the Sort getter hides it again.
        tmpOrder.Add(new ECommunication.BookOfSubmissions.ListSortDescriptor("UniqueID", tmpOrder.Count > 0 ? tmpOrder[0].SortDirection : System.ComponentModel.ListSortDirection.Ascending));
      }

      return tmpOrder.ToArray();
    }

    /// <summary>
    /// Compares, ignoring case, against every column's DataPropertyName, whether the column is
    /// visible or not.
    /// </summary>
    private bool ExistsColumnWithBoundProperty(string propName)
    {
      foreach (DataGridViewColumn column in this.dataGridView1.Columns)
      {
        if (string.Equals(column.DataPropertyName, propName, StringComparison.InvariantCultureIgnoreCase))
        {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Null and empty arrays count as equal. Otherwise the lengths must match, and each pair must
    /// match in direction and in name, ignoring case.
    /// </summary>
    private bool OrdersAreEqual(ECommunication.BookOfSubmissions.ListSortDescriptor[] a, ECommunication.BookOfSubmissions.ListSortDescriptor[] b)
    {
      if (a == null || a.Length < 1)
      {
        return b == null || b.Length < 1;
      }
      else if (b == null || b.Length < 1)
      {
        return false;
      }
      else if (a.Length != b.Length)
      {
        return false;
      }

      for (int index = 0; index < a.Length; ++index)
      {
        if (a[index].SortDirection != b[index].SortDirection)
        {
          return false;
        }
        if (!string.Equals(a[index].PropertyName, b[index].PropertyName, StringComparison.OrdinalIgnoreCase))
        {
          return false;
        }
      }
      return true;
    }

    /// <summary>
    /// Returns the record under the cursor, or null when the cursor's virtual index is outside the
    /// loaded range, for example when nothing is loaded.
    /// </summary>
    internal override ECommunication.BookOfSubmissions.IBookOfSubmissionsRecordInfo GetCurrentRecord()
    {
      int index = checked(this._firstVisibleRowOffset + GridCurrentRowIndex);
      if (index < (0 - this._data.NegativeCount) || index >= this._data.PositiveCount)
      {
        return null;
      }
      return this._data[index];
    }

    /// <summary>
    /// Reloads the grid either around a given record or from scratch. A given record that exists
    /// and that the user may view becomes the anchor; otherwise a warning box is shown. Without
    /// one, ascending Created order switches to the EOF anchor so the grid opens at the last
    /// records, and any other order keeps the previous anchor. The offset then returns to 0, and
    /// LayoutRows does the sizing, loading and cursor placement.
    /// </summary>
    internal override void LoadData(string initUniqueID)
    {
      // If we're requested to init the grid around certain record,
      // create _anchor from it.
      bool anchorCreated = false;

      if (!string.IsNullOrEmpty(initUniqueID))
      {
        ECommunication.BookOfSubmissions.IBookOfSubmissionsRecordInfo anchorRecord = this.LoadInfoRecord(initUniqueID);
        if (anchorRecord != null)
        {
          if (ApplicationSettings.Instance.Permissions.ViewOnlyBookOfSubmissionRecordsCreatedByLoggedUser &&
              anchorRecord.Creator != ApplicationSettings.Instance.UserName)
          {
            // User can't view record created by others
            Cursor waitCursor = Cursor.Current;
            // The cursor in effect before the message box is put back afterwards.
            MessageBox.Show(this, Resources.NO_PERMISSION_TO_VIEW_INIT_RECORD, Resources.WARNING, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            Cursor.Current = waitCursor;
          }
          else
          {
            // ok - we loaded the record we're going to select

            // The first record is loaded in paged grid -> create new anchor at nit record
            this._anchor = new DataAnchor<ECommunication.BookOfSubmissions.IBookOfSubmissionsRecordInfo>(anchorRecord);
            this._data.Clear();
            // The anchor record becomes virtual index 0, and EnsureData grows the data around it.
            this._data.AddToEnd(anchorRecord);
            anchorCreated = true;
          }
        }
        else
        {
          // can't find the specified record. warn the user
          Cursor waitCursor = Cursor.Current;
          MessageBox.Show(this, Resources.INIT_RECORD_NO_FOUND, Resources.WARNING, MessageBoxButtons.OK, MessageBoxIcon.Warning);
          Cursor.Current = waitCursor;
        }
      }

      if (!anchorCreated)
      {
        // If the current order is by creation date in ascending order,
        // set _anchor to EOF.
        if (this._order != null && this._order.Length > 0 &&
          this._order[0].PropertyName == this.createdDataGridViewTextBoxColumn.DataPropertyName &&
            this._order[0].SortDirection == System.ComponentModel.ListSortDirection.Ascending)
        {
          // Under the EOF anchor, EnsureData clamps offset 0 to -RowCount, so the grid shows the
          // end of the list.
          this._anchor = (DataAnchor<ECommunication.BookOfSubmissions.IBookOfSubmissionsRecordInfo>)DataAnchor.EOF;
        }

        // Refresh display the result, clear data.
        this._data.Clear();
      }

      // Scroll the grid view to show the beginning of the data.
      this._firstVisibleRowOffset = 0;

      // Populate the grid cells with data as needed.
      try
      {
        ++_eventsSuspendedCount;

        // LayoutRows runs synchronously inside the suspension, so its own FireEvents call is
        // ignored and only the final call below counts.
        this.LayoutRows();

        // Select the created row.
        this._selection.SetFirstSelectedRow(this.VirtualCurrentRowIndex);
        this.RefreshGridSelection();
      }
      finally
      {
        --_eventsSuspendedCount;
      }

      this.FireEvents(true, true);
    }

    /// <summary>
    /// Drops the loaded records but keeps the anchor, order and offset, then lets LayoutRows reload
    /// the same window. The selection is reset to the cursor only when rows exist.
    /// </summary>
    internal override void LoadDataSource()
    {
      _data.Clear();

      // Resize the grid controls to display all rows.
      // This will result in loading all records.
      try
      {
        ++_eventsSuspendedCount;

        this.LayoutRows();

        if (this.dataGridView1.Rows.Count > 0)
        {
          this._selection.SetFirstSelectedRow(this.VirtualCurrentRowIndex);
          this.RefreshGridSelection();
          InvalidateRows();
        }
      }
      finally
      {
        --_eventsSuspendedCount;
      }

      this.FireEvents(true, true);
    }

    /// <summary>
    /// Replaces an already loaded record with a fresh copy fetched by UniqueID; records not in
    /// _data are ignored. If the fetch returns null, all loaded data is dropped and reloaded at the
    /// current offset. A null record throws ArgumentNullException.
    /// </summary>
    internal override void RefreshRecord(ECommunication.BookOfSubmissions.IBookOfSubmissionsRecordInfo record)
    {
      if (record == null)
        throw new System.ArgumentNullException("record");

      // IndexOf gives the virtual index, or null when the record is not loaded.
      int? index = this._data.IndexOf(record);
      if (index.HasValue)
      {
        // Load another copy of the record being refreshed.
        ECommunication.BookOfSubmissions.IBookOfSubmissionsRecordInfo newRecord = this.LoadInfoRecord(record.UniqueID);

        if (newRecord != null)
        {
          // Copy that record to our data collection.
          this._data[index.Value] = newRecord;
        }
        else
        {
          // Delete all data.
          this._data.Clear();

          // Sure we can refresh only records already loaded, but in the case
          // the refreshed record is deleted within a time frame,
          // this will deleted all loaded records.
          // The alternative approach will be to reload asynchronously
          // all other records.

          // Begin recollecting the data from the current grid position; use old data
          // if they're available in the data backstore.
          this.EnsureData(this._firstVisibleRowOffset);

          // Refresh the grid appearance.
          this.RefreshGridSelection();
          this.InvalidateRows();
        }
      }
    }

    /// <summary>
    /// Moves the cursor and selection to the record with the given UniqueID. A loaded record is
    /// scrolled into view in place. Otherwise the record is fetched and checked against the view
    /// permission, then becomes the new anchor with all other data dropped. Returns false, changing
    /// nothing, for an empty ID, a record not found or one the user may not view.
    /// </summary>
    internal override bool SetActiveRecordByID(string initUniqueID)
    {
      if (!string.IsNullOrEmpty(initUniqueID))
      {
        // Find the record within the current window.
        int? recordIndex = this._data.FindIndex(R => R.UniqueID == initUniqueID);

        // If the record with the supplied unique id is already
        // loaded, make it displayed and exit.
        if (recordIndex.HasValue)
        {
          try
          {
            // Suspend the events while scrolling the grid.
            ++_eventsSuspendedCount;

            // Display the record with supplied index within the grid.

            // Check if its enough to change the selection only.
            this.ScrollGridRowIntoView(checked(recordIndex.Value - _firstVisibleRowOffset));

            // Highlight the record
            VirtualCurrentRowIndex = recordIndex.Value;
            // The selection becomes just this record.
            _selection.SetFirstSelectedRow(VirtualCurrentRowIndex);

            // Refresh the selection within the grid.
            this.RefreshGridSelection();
          }
          finally
          {
            --_eventsSuspendedCount;
          }
          this.FireEvents(true, true);
          return true;
        }

        // Select the row manually.
        ECommunication.BookOfSubmissions.IBookOfSubmissionsRecordInfo initRecord = this.LoadInfoRecord(initUniqueID);
        if (initRecord != null)
        {
          if (!ApplicationSettings.Instance.Permissions.ViewOnlyBookOfSubmissionRecordsCreatedByLoggedUser
              || initRecord.Creator == ApplicationSettings.Instance.UserName)
          {
            // Create new anchor for the grid control and make it display the new anchor.
            this._anchor = new DataAnchor<ECommunication.BookOfSubmissions.IBookOfSubmissionsRecordInfo>(initRecord);
            this._data.Clear();

            // Clear the grid selection.
            this._selection.Clear();

            // Suspend the events while making layout
            try
            {
              ++_eventsSuspendedCount;

              // With a record anchor and no data, offset 0 makes LoadDataToEnd fetch the anchor
              // record into index 0 first and then fill the rows after it.
              this.EnsureData(0);
              this.InvalidateRows();

              // The only data loaded is our actual record.
              if (_data.Count > 0) this._selection.SetFirstSelectedRow(this.VirtualCurrentRowIndex);

              // Refresh the selection array.
              this.RefreshGridSelection();
            }
            finally
            {
              --_eventsSuspendedCount;
            }

            this.FireEvents(true, true);
            return true;
          }
        }
      }
      return false;
    }

    /// <summary>
    /// Returns the loaded selected records in virtual-index order. When the selection type is
    /// AllExceptSpecifiedItems, every record is loaded first so the scan covers all of them.
    /// </summary>
    internal override ECommunication.BookOfSubmissions.IBookOfSubmissionsRecordInfo[] GetSelectedRecords()
    {
      // Load all records.
      if (_selection.SelectionType == ECommunication.UI.GridSupport.DataSelectionType.AllExceptSpecifiedItems)
        this.LoadAllRecords();

      List<ECommunication.BookOfSubmissions.IBookOfSubmissionsRecordInfo> selectedRecords = new List<ECommunication.BookOfSubmissions.IBookOfSubmissionsRecordInfo>();

      // Begin finding from the beginning of the collection.
      int? nextIndex = 0 - this._data.NegativeCount - 1;
      // Starting one before -NegativeCount makes the first probe the first loaded record; the loop
      // ends when GetNextSelectedRowDataArrayIndex returns null.
      while ((nextIndex = this.GetNextSelectedRowDataArrayIndex(nextIndex.Value)) != null)
      {
        selectedRecords.Add(_data[nextIndex.Value]);
      }

      return selectedRecords.ToArray();
    }

    /// <summary>
    /// Loads all records and builds an XHTML page with one table row per record and one cell per
    /// visible column. Cells are formatted as in copy: FormatCellValue first, otherwise the
    /// column's Format through its FormatProvider. Cell texts are HTML-encoded.
    /// </summary>
    internal override string GetHtmlForPrint(string caption)
    {
      string htmlTemplate =
        @"
<!DOCTYPE html PUBLIC ""-//W3C//DTD XHTML 1.0 Transitional//EN"" ""http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd"">
<html xmlns=""http://www.w3.org/1999/xhtml"" >
<head>
  <title>{title}</title>
  <style type=""text/css"">
    .tableStyle
    {
      width: 100%;
    }
  </style>
</head>
<body>
    <table class=""tableStyle"">
        <caption>{tcaption}</caption>
        <thead>
          {theader_row}
        </thead>
        <tbody>
{trows}
        </tbody>
    </table>
</body>
</html>
";
      // Create table header.
      StringBuilder table_header = new StringBuilder();
      table_header.Append("<tr>");
      foreach (DataGridViewColumn column in this.dataGridView1.Columns)
      {
        if (column.Visible)
        {
          table_header.Append("<th>");
          table_header.Append(column.HeaderText);
          table_header.Append("</th>");
        }
      }
      table_header.Append("</tr>");


      // Get all records to fill the print sheet.
      StringBuilder table_rows = new StringBuilder();
      this.LoadAllRecords();

      for (int index = 0 - this._data.NegativeCount; index < this._data.PositiveCount; ++index)
      {
        table_rows.Append("<tr>");
        foreach (DataGridViewColumn column in this.dataGridView1.Columns)
        {
          // Print only visible columns.
          if (column.Visible)
          {
            table_rows.Append("<td>");
            PropertyInfo prop = GetDataSourceItemProperty(column.DataPropertyName);
            object value = prop.GetValue(_data[index], null);
            {
              string cellFormatted;
              if (FormatCellValue(column, value, column.InheritedStyle, out cellFormatted) == false)
              {
                // Default formatting
                if (string.IsNullOrWhiteSpace(column.InheritedStyle.Format))
                {
                  cellFormatted = string.Format(column.InheritedStyle.FormatProvider, "{0}", value);
                }
                else
                {
                  // Format "d", for instance, builds the pattern "{0:d}".
                  cellFormatted = string.Format(column.InheritedStyle.FormatProvider, "{0:" + column.InheritedStyle.Format + "}", value);
                }
              }
              table_rows.Append(VALVIVEX.Tools.HttpUtility.HtmlEncode(cellFormatted));
            }
            table_rows.Append("</td>");
          }
        }
        table_rows.AppendLine("</tr>");
      }

      StringBuilder builder = new StringBuilder();
      builder.Append(htmlTemplate);
      // The placeholders are replaced by plain text substitution on the whole template.
      builder.Replace("{title}", caption);
      builder.Replace("{tcaption}", caption);
      builder.Replace("{theader_row}", table_header.ToString());
      builder.Replace("{trows}", table_rows.ToString());

      return builder.ToString();
    }

    /// <summary>
    /// Shows the wait cursor while building the clipboard data, then restores the previous cursor.
    /// Nothing goes to the clipboard when GetClipboardContent returns null.
    /// </summary>
    internal override void Copy()
    {
      Cursor waitCursor = Cursor.Current;
      Cursor.Current = Cursors.WaitCursor;
      DataObject content = GetClipboardContent();
      if (content != null)
      {
        Clipboard.SetDataObject(content);
      }
      Cursor.Current = waitCursor;
    }

    /// <summary>
    /// Builds clipboard data from _selection rather than from grid cells, so selected records
    /// outside the visible rows are copied too. One loop produces HTML, text, Unicode text and CSV,
    /// each with the same row walk but different cell formatting. Returns null only when an
    /// all-records selection finds no records.
    /// </summary>
    private DataObject GetClipboardContent()
    {
      if (dataGridView1.ClipboardCopyMode == DataGridViewClipboardCopyMode.Disable)
      {
        throw new System.NotSupportedException("Generating Clipboard content is not supported when the ClipboardCopyMode property is Disable.");
      }

      // Load all records.
      if (this._selection.SelectionType == ECommunication.UI.GridSupport.DataSelectionType.AllExceptSpecifiedItems)
      {
        this.LoadAllRecords();
        if (this._data.Count < 1)
        {
          return null;
        }
      }

      string[] formats = new string[] { DataFormats.Html, DataFormats.Text, DataFormats.UnicodeText, DataFormats.CommaSeparatedValue };

      DataObject dataObject = new DataObject();

      bool includeHeadersInCopy = false;
      bool includeRowHeadersInCopy = false;
      string cellText = null;
      StringBuilder sb = null;

      // EnableWithAutoHeaderText includes column headers only when everything is selected and
      // always includes the row-header column. EnableAlwaysIncludeHeaderText includes both, and
      // other modes include neither. Either part is then dropped if those headers are hidden.
      if (this.dataGridView1.ClipboardCopyMode == DataGridViewClipboardCopyMode.EnableWithAutoHeaderText)
      {
        includeHeadersInCopy = this._selection.IsAllSelected;
        includeRowHeadersInCopy = true;
      }
      else
      {
        includeHeadersInCopy = includeRowHeadersInCopy = this.dataGridView1.ClipboardCopyMode == DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
      }

      includeHeadersInCopy &= this.dataGridView1.ColumnHeadersVisible;
      includeRowHeadersInCopy &= this.dataGridView1.RowHeadersVisible;

      foreach (string format in formats)
      {
        // One builder is reused across the formats; setting Length to 0 empties it.
        if (sb == null)
        {
          sb = new StringBuilder(1024);
        }
        else
        {
          sb.Length = 0;
        }

        if (includeHeadersInCopy)
        {
          // Add the row header
          if (includeRowHeadersInCopy)
          {
            // The top-left header cell opens the header line, and it is also the last cell when no
            // column is visible.
            if ((cellText = this.GetClipboardContentInternal((DataGridViewColumnHeaderCell)this.dataGridView1.TopLeftHeaderCell, true, this.dataGridView1.Columns.GetColumnCount(System.Windows.Forms.DataGridViewElementStates.Visible) == 0, false, format)) != null)
            {
              sb.Append(cellText);
            }
          }

          // Get column names.
          DataGridViewColumn dataGridViewColumn = dataGridView1.Columns.GetFirstColumn(DataGridViewElementStates.Visible);
          if (dataGridViewColumn != null)
          {
            DataGridViewColumn next_dataGridViewColumn = dataGridView1.Columns.GetNextColumn(dataGridViewColumn, DataGridViewElementStates.Visible, DataGridViewElementStates.None);
            // firstCell is false when a row-header cell already started the line, and lastCell is
            // true when no visible column follows.
            if ((cellText = GetClipboardContentInternal(dataGridViewColumn.HeaderCell, !includeRowHeadersInCopy, next_dataGridViewColumn == null, false, format)) != null)
            {
              sb.Append(cellText);
            }

            while (next_dataGridViewColumn != null)
            {
              dataGridViewColumn = next_dataGridViewColumn;
              next_dataGridViewColumn = dataGridView1.Columns.GetNextColumn(dataGridViewColumn, DataGridViewElementStates.Visible, DataGridViewElementStates.None);

              if ((cellText = this.GetClipboardContentInternal(dataGridViewColumn.HeaderCell, false, next_dataGridViewColumn == null, false, format)) != null)
              {
                sb.Append(cellText);
              }
            }
          }
        }

        // Get cell contents.
        bool isFirstRow = true;
        // The next selected index is found in advance, so each cell knows whether it belongs to
        // the last row (nextRowDataArrayIndex null).
        int? currentRowDataArrayIndex = GetNextSelectedRowDataArrayIndex(0 - this._data.NegativeCount - 1);
        int? nextRowDataArrayIndex = currentRowDataArrayIndex.HasValue ? GetNextSelectedRowDataArrayIndex(currentRowDataArrayIndex.Value) : null;

        while (currentRowDataArrayIndex != null)
        {
          DataGridViewColumn dataGridViewColumn = dataGridView1.Columns.GetFirstColumn(DataGridViewElementStates.Visible);
          if (includeRowHeadersInCopy)
          {
            // Row headers carry no text; only a separator or an empty HTML cell is written.
            if ((cellText = this.GetClipboardContentRowHeaderInternal(dataGridViewColumn == null, !includeHeadersInCopy && isFirstRow, nextRowDataArrayIndex == null, format)) != null)
            {
              sb.Append(cellText);
            }
          }

          if (dataGridViewColumn != null)
          {
            DataGridViewColumn next_dataGridViewColumn = dataGridView1.Columns.GetNextColumn(dataGridViewColumn, DataGridViewElementStates.Visible, DataGridViewElementStates.None);
            if ((cellText = this.GetClipboardContentCellInternal(dataGridViewColumn, currentRowDataArrayIndex.Value,
                                                                 !includeRowHeadersInCopy, next_dataGridViewColumn == null,
                                                                 !includeHeadersInCopy && isFirstRow, nextRowDataArrayIndex == null,
                                                                 format)) != null)
            {
              sb.Append(cellText);
            }

            while (next_dataGridViewColumn != null)
            {
              dataGridViewColumn = next_dataGridViewColumn;
              next_dataGridViewColumn = dataGridView1.Columns.GetNextColumn(dataGridViewColumn, DataGridViewElementStates.Visible, DataGridViewElementStates.None);
              if ((cellText = this.GetClipboardContentCellInternal(dataGridViewColumn, currentRowDataArrayIndex.Value,
                                                                   false, next_dataGridViewColumn == null,
                                                                   !includeHeadersInCopy && isFirstRow, nextRowDataArrayIndex == null,
                                                                   format)) != null)
              {
                sb.Append(cellText);
              }
            }
          }
          currentRowDataArrayIndex = nextRowDataArrayIndex;
          if (currentRowDataArrayIndex != null)
          {
            nextRowDataArrayIndex = GetNextSelectedRowDataArrayIndex(currentRowDataArrayIndex.Value);
          }
          isFirstRow = false;
        }

        // HTML goes onto the clipboard as a UTF-8 stream with the clipboard HTML header; the other
        // formats go as strings.
        if (String.Equals(format, DataFormats.Html, StringComparison.OrdinalIgnoreCase))
        {
          MemoryStream ms = null;
          GetClipboardContentForHtml(sb, out ms);
          dataObject.SetData(format, false, ms);
        }
        else
        {
          dataObject.SetData(format, false, sb.ToString());
        }
      }
      return dataObject;
    }

    /// <summary>
    /// Scans forward for the next selected virtual index after dataArrayIndex, within loaded
    /// records only, and returns null when there is none.
    /// </summary>
    private int? GetNextSelectedRowDataArrayIndex(int dataArrayIndex)
    {
      for (int index = checked(dataArrayIndex + 1); index < this._data.PositiveCount; ++index)
      {
        if (_selection.IsRowSelected(index))
        {
          return index;
        }
      }
      return null;
    }

    /// <summary>
    /// Renders one header cell for a format. HTML writes a TH cell, opening TABLE and THEAD at the
    /// first cell and closing them at the last. Text and CSV write the escaped value and then a
    /// comma or tab, or CRLF at the end of a line that is not the last. Other formats give null,
    /// and the caller skips them.
    /// </summary>
    private string GetClipboardContentInternal(DataGridViewColumnHeaderCell cell, bool firstCell, bool lastCell, bool inLastRow, string format)
    {
      object value = cell.Value;
      StringBuilder sb = new StringBuilder(64);

      if (String.Equals(format, DataFormats.Html, StringComparison.OrdinalIgnoreCase))
      {
        if (firstCell)
        {
          sb.Append("<TABLE>");
          sb.Append("<THEAD>");
        }
        sb.Append("<TH>");
        if (value != null)
        {
          sb.Append(VALVIVEX.Tools.HttpUtility.HtmlEncode(value.ToString()));
        }
        else
        {
          // No content => don't leave it blank.
          sb.Append("&nbsp;");
        }
        sb.Append("</TH>");
        if (lastCell)
        {
          sb.Append("</THEAD>");
          if (inLastRow)
          {
            sb.Append("</TABLE>");
          }
        }
        return sb.ToString();
      }

      bool csv;
      if ((csv = string.Equals(format, DataFormats.CommaSeparatedValue, StringComparison.OrdinalIgnoreCase))
        || string.Equals(format, DataFormats.Text, StringComparison.OrdinalIgnoreCase)
        || string.Equals(format, DataFormats.UnicodeText, StringComparison.OrdinalIgnoreCase))
      {
        if (value != null)
        {
          bool escapeApplied = false;
          int originalLength = sb.Length;
          // When escaping, FormatPlainText writes the closing quote and this inserts the opening
          // one at the cell's start; the CSV value a,b becomes "a,b".
          FormatPlainText(value.ToString(), csv, new StringWriter(sb, CultureInfo.CurrentCulture), ref escapeApplied);
          if (escapeApplied)
          {
            sb.Insert(originalLength, '"');
          }
        }
        if (lastCell)
        {
          if (!inLastRow)
          {
            sb.Append('\r');
            sb.Append('\n');
          }
        }
        else
        {
          sb.Append(csv ? ',' : '\t');
        }
        return sb.ToString();
      }
      return null;
    }

    /// <summary>
    /// Renders the row-header column of a data row. It has no text, so HTML gets an empty centered
    /// cell, opening TABLE on the first row, while text and CSV get only a separator or a line
    /// break.
    /// </summary>
    private string GetClipboardContentRowHeaderInternal(bool lastCell, bool inFirstRow, bool inLastRow, string format)
    {
      StringBuilder sb = new StringBuilder(64);

      if (String.Equals(format, DataFormats.Html, StringComparison.OrdinalIgnoreCase))
      {
        if (inFirstRow)
        {
          sb.Append("<TABLE>");
        }
        sb.Append("<TR>");
        sb.Append("<TD ALIGN=\"center\">");
        sb.Append("&nbsp;");
        sb.Append("</TD>");
        if (lastCell)
        {
          sb.Append("</TR>");
          if (inLastRow)
          {
            sb.Append("</TABLE>");
          }
        }
        return sb.ToString();
      }


      bool csv;
      if ((csv = String.Equals(format, DataFormats.CommaSeparatedValue, StringComparison.OrdinalIgnoreCase))
          || String.Equals(format, DataFormats.Text, StringComparison.OrdinalIgnoreCase)
          || String.Equals(format, DataFormats.UnicodeText, StringComparison.OrdinalIgnoreCase))
      {
        if (lastCell)
        {
          if (!inLastRow)
          {
            sb.Append('\r');
            sb.Append('\n');
          }
        }
        else
        {
          sb.Append(csv ? ',' : '\t');
        }
        return sb.ToString();
      }

      return null;
    }

    /// <summary>
    /// Renders one data cell of _data[rowIndex] for a format. rowIndex is a virtual index and must
    /// lie within the loaded range, or ArgumentOutOfRangeException is thrown. Values are formatted
    /// as in GetHtmlForPrint, and the HTML, text and CSV layout follows the header renderer.
    /// </summary>
    private string GetClipboardContentCellInternal(DataGridViewColumn dataGridViewColumn, int rowIndex,
        bool firstCell, bool lastCell,
        bool inFirstRow, bool inLastRow, string format)
    {
      if (rowIndex < (0 - _data.NegativeCount) || rowIndex >= _data.PositiveCount)
        throw new ArgumentOutOfRangeException("rowIndex");

      object value = GetDataSourceItemProperty(dataGridViewColumn.DataPropertyName).GetValue(this._data[rowIndex], null);

      string valueAsStr;
      if (FormatCellValue(dataGridViewColumn, value, dataGridViewColumn.InheritedStyle, out valueAsStr) == false)
      {
        // Default formatting
        if (string.IsNullOrWhiteSpace(dataGridViewColumn.InheritedStyle.Format))
        {
          valueAsStr = string.Format(dataGridViewColumn.InheritedStyle.FormatProvider, "{0}", value);
        }
        else
        {
          valueAsStr = string.Format(dataGridViewColumn.InheritedStyle.FormatProvider, "{0:" + dataGridViewColumn.InheritedStyle.Format + "}", value);
        }
      }

      StringBuilder sb = new StringBuilder(64);

      if (String.Equals(format, DataFormats.Html, StringComparison.OrdinalIgnoreCase))
      {
        if (firstCell)
        {
          if (inFirstRow)
          {
            sb.Append("<TABLE>");
          }
          sb.Append("<TR>");
        }
        sb.Append("<TD>");
        if (valueAsStr != null)
        {
          sb.Append(VALVIVEX.Tools.HttpUtility.HtmlEncode(valueAsStr));
        }
        else
        {
          // No content => don't leave it blank.
          sb.Append("&nbsp;");
        }
        sb.Append("</TD>");
        if (lastCell)
        {
          sb.Append("</TR>");
          if (inLastRow)
          {
            sb.Append("</TABLE>");
          }
        }
        return sb.ToString();
      }

      bool csv;
      if ((csv = String.Equals(format, DataFormats.CommaSeparatedValue, StringComparison.OrdinalIgnoreCase))
          || String.Equals(format, DataFormats.Text, StringComparison.OrdinalIgnoreCase)
          || String.Equals(format, DataFormats.UnicodeText, StringComparison.OrdinalIgnoreCase))
      {

        if (valueAsStr != null)
        {
          // A single copied cell, first and last in both directions, is written raw with no
          // quoting or tab replacement.
          if (firstCell && lastCell && inFirstRow && inLastRow)
          {
            sb.Append(valueAsStr.ToString());
          }
          else
          {
            bool escapeApplied = false;
            int originalLength = sb.Length;
            FormatPlainText(valueAsStr.ToString(), csv, new StringWriter(sb, CultureInfo.CurrentCulture), ref escapeApplied);
            if (escapeApplied)
            {
              sb.Insert(originalLength, '"');
            }
          }
        }
        if (lastCell)
        {
          if (!inLastRow)
          {
            sb.Append('\r');
            sb.Append('\n');
          }
        }
        else
        {
          sb.Append(csv ? ',' : '\t');
        }

        return sb.ToString();
      }
      return null;
    }

    /// <summary>
    /// Writes s as text or CSV. In CSV a double quote is doubled, and a quote or comma sets
    /// escapeApplied, which makes the method write a closing quote at the end; the caller inserts
    /// the opening one. In text, tabs become spaces so they do not split cells. For a"b in CSV it
    /// writes a""b", and the caller makes that "a""b".
    /// </summary>
    private static void FormatPlainText(string s, bool csv, TextWriter output, ref bool escapeApplied)
    {
      if (s == null)
      {
        return;
      }
      int length = s.Length;
      for (int index = 0; index < length; ++index)
      {
        char c = s[index];
        switch (c)
        {
          case '"':
            if (csv)
            {
              output.Write("\"\"");
              escapeApplied = true;
              continue;
            }
            output.Write('\"');
            continue;
          case ',':
            if (csv)
            {
              escapeApplied = true;
            }
            output.Write(',');
            continue;
          case '\t':
            if (!csv)
            {
              output.Write(' ');
              continue;
            }
            output.Write('\t');
            continue;
          default:
            output.Write(c);
            continue;
        }
      }
      if (escapeApplied)
      {
        output.Write('"');
      }
    }

    // The following static methods compose HTML clipboard syntax
    private const string DATAGRIDVIEW_htmlPrefix =
       "Version:1.0\r\nStartHTML:00000097\r\nEndHTML:{0}\r\nStartFragment:00000133\r\nEndFragment:{1}\r\n";

    /// <summary>
    /// Wraps the copied table in an HTML body with the StartFragment and EndFragment comment
    /// markers of the clipboard HTML format.
    /// </summary>
    private const string DATAGRIDVIEW_htmlStartFragment = "<HTML>\r\n<BODY>\r\n<!--StartFragment-->";
    private const string DATAGRIDVIEW_htmlEndFragment = "\r\n<!--EndFragment-->\r\n</BODY>\r\n</HTML>";

    /// <summary>
    /// Wraps sbContent in the clipboard HTML header and markers and returns it as UTF-8 bytes
    /// followed by a zero byte; sbContent is changed in place. The EndFragment and EndHTML offsets
    /// come from the content's UTF-8 byte length, so an accented letter adds two bytes, not one.
    /// Offsets are written as eight-digit, zero-padded numbers, so the header length does not
    /// depend on their values.
    /// </summary>
    private static void GetClipboardContentForHtml(StringBuilder sbContent, out MemoryStream utf8Stream)
    {
      // StringBuilder->string->UTF-16 byte[]->UTF-8 byte[]->UTF-16 string->UTF-16 byte[]

      byte[] utf16Bytes = Encoding.Unicode.GetBytes(sbContent.ToString());
      byte[] utf8Bytes = Encoding.Convert(Encoding.Unicode, Encoding.UTF8, utf16Bytes);

      int endFragment = checked(135 + utf8Bytes.Length);
      int endHTML = checked(endFragment + 36);
      string prefix = String.Format(CultureInfo.InvariantCulture, DATAGRIDVIEW_htmlPrefix,
                                           endHTML.ToString("00000000", CultureInfo.InvariantCulture),
                                           endFragment.ToString("00000000", CultureInfo.InvariantCulture)) + DATAGRIDVIEW_htmlStartFragment;

      sbContent.Insert(0, prefix);
      sbContent.Append(DATAGRIDVIEW_htmlEndFragment);

      // Recompute since we append HTML start and end fragment
      utf16Bytes = Encoding.Unicode.GetBytes(sbContent.ToString());
      utf8Bytes = Encoding.Convert(Encoding.Unicode, Encoding.UTF8, utf16Bytes);

      utf8Stream = new MemoryStream(checked(endHTML + 1));

      // Writes endHTML bytes of the re-encoded text, then the terminating zero byte.
      utf8Stream.Write(utf8Bytes, 0, endHTML);
      utf8Stream.WriteByte(0);
    }

    /// <summary>
    /// Fills _data completely around what is already loaded, using a backward request from the
    /// first loaded record and a forward request from the last. Each asks for int.MaxValue records.
    /// With nothing loaded, the backward request carries no reference values, and the forward one
    /// is keyed on whatever the backward one returned.
    /// </summary>
    private void LoadAllRecords()
    {
      // When loading backwards for extending we will get records to the current location of the cursor.
      ECommunication.BookOfSubmissions.ListSelector selector =
        new ECommunication.BookOfSubmissions.ListSelector();

      // Request loading all data records.
      selector.RequestedLength = int.MaxValue;

      // Extend the backward half.
      selector.Direction = ECommunication.BookOfSubmissions.RecordsetDirection.Backward;
      if (_data.Count > 0)
      {
        selector.ReferenceItemValues =
          this.ReferenceItemValuesFromRecord(_data[checked(0 - this._data.NegativeCount)]);
      }
      ECommunication.BookOfSubmissions.IBosInfoList records = LoadInfoRecords(selector);
      if (records != null && records.Items != null)
        _data.AddRangeToBegin(records.Items);

      // Extend the forward half.
      selector.Direction = ECommunication.BookOfSubmissions.RecordsetDirection.Forward;
      if (_data.Count > 0)
      {
        selector.ReferenceItemValues =
          this.ReferenceItemValuesFromRecord(_data[checked(_data.PositiveCount - 1)]);
      }
      records = LoadInfoRecords(selector);
      if (records != null && records.Items != null)
        _data.AddRangeToEnd(records.Items);
    }

    /// <summary>
    /// Returns the record shown in a given grid row, or null outside the loaded range.
    /// </summary>
    private ECommunication.BookOfSubmissions.IBookOfSubmissionsRecordInfo GetRecord(int gridRowIndex)
    {
      int index = checked(_firstVisibleRowOffset + gridRowIndex);
      if (index < (0 - this._data.NegativeCount) || index >= this._data.PositiveCount)
      {
        return null;
      }

      return this._data[index];
    }

    private void FireEvents(bool rowActivated, bool selectionChanged)
    {
      if (rowActivated) OnRowActivated(EventArgs.Empty);
      if (selectionChanged) OnSelectionChanged(EventArgs.Empty);
    }

    /// <summary>
    /// Raises RowActivated only when events are not suspended and the record under the cursor is a
    /// different object than last time, so repeated FireEvents calls on the same record stay quiet.
    /// </summary>
    protected override void OnRowActivated(EventArgs e)
    {
      // When we're using the drag-select method, the row becomes really
      // activated when we release the left mouse button somewhere above
      // or below the grid.
      if (this._trackingMouseMoveSelection)
      {
        // While dragging, the selection follows the cursor, even during suspension.
        this._selection.SetLastSelectedRow(this.VirtualCurrentRowIndex);
      }

      if (_eventsSuspendedCount < 1)
      {
        ECommunication.BookOfSubmissions.IBookOfSubmissionsRecordInfo currentRecord = this.GetCurrentRecord();
        if (currentRecord != this._lastActivatedRecord)
        {
          base.OnRowActivated(e);
          this._lastActivatedRecord = currentRecord;
        }
      }
    }

    /// <summary>
    /// Raises SelectionChanged only outside suspension and when _selection differs from the
    /// snapshot taken at the last raise. A clone is stored, so later edits to _selection are
    /// detected.
    /// </summary>
    protected override void OnSelectionChanged(EventArgs e)
    {
      if (_eventsSuspendedCount < 1 && _selection != _lastChangedSelection)
      {
        base.OnSelectionChanged(e);
        this._lastChangedSelection = this._selection.Clone();
      }
    }


    /// <summary>
    /// Returns the widest measured Messages text among the displayed rows, or 0 when nothing is
    /// displayed. SharedRow reads the style without unsharing rows, and rows without a loaded
    /// record are skipped.
    /// </summary>
    protected override int GetMessagesPreferredWidth(bool displayedCellsOnly, bool fixedHeight)
    {
      int messagesPreferredWidth = 0;
      DataGridViewElementStates statesDisplayed = DataGridViewElementStates.Displayed;
      int gridRowIndex = this.dataGridView1.Rows.GetFirstRow(statesDisplayed);
      while (gridRowIndex >= 0)
      {
        DataGridViewCellStyle inheritedStyle =
          this.dataGridView1.Rows.SharedRow(gridRowIndex).Cells[this.messagesDataGridViewTextBoxColumn.Index].GetInheritedStyle(null, gridRowIndex, false);
        ECommunication.BookOfSubmissions.IBookOfSubmissionsRecordInfo record = this.GetRecord(gridRowIndex);
        if (record != null)
        {
          messagesPreferredWidth = System.Math.Max(messagesPreferredWidth, UIHelper.MeasureMessagesCellPreferredWidth(record.Messages, inheritedStyle.Font));
        }
        gridRowIndex =
          this.dataGridView1.Rows.GetNextRow(gridRowIndex, statesDisplayed);
      }
      return messagesPreferredWidth;
    }
    #endregion

    #region Support Load Method
    /// <summary>
    /// Fetches one record by UniqueID with a filter on that ID and UniqueID order. The selector is
    /// keyed on the ID, asks for no list items plus one extended item, and the result is read from
    /// AdditionalItems. More than one result throws. The method returns null when none comes back
    /// or when the returned ID differs from the requested one beyond letter case.
    /// </summary>
    private ECommunication.BookOfSubmissions.IBookOfSubmissionsRecordInfo LoadInfoRecord(string uniqueID)
    {
      ECommunication.BookOfSubmissions.IBosInfoList records = null;

      ECommunication.BookOfSubmissions.ListSelector selector = new ECommunication.BookOfSubmissions.ListSelector();
      selector.ReferenceItemValues = new object[] { uniqueID };
      selector.Direction = ECommunication.BookOfSubmissions.RecordsetDirection.Forward;
      selector.RequestedLength = 0;
      selector.ExtendToLength = 1;

      if (this.Persistor is ECommunication.BookOfSubmissions.IBookOfSubmissionsPersistor2)
      {
        ECommunication.BookOfSubmissions.BosListStatus status = new ECommunication.BookOfSubmissions.BosListStatus()
        {
          Filter =
            ECommunication.BookOfSubmissions.BookOfSubmissionsFilter.GetFilterOnUniqueID(uniqueID),
          Order = new ECommunication.BookOfSubmissions.ListSortDescriptor[] { new ECommunication.BookOfSubmissions.ListSortDescriptor("UniqueID", System.ComponentModel.ListSortDirection.Ascending) }
        };
        records = ((ECommunication.BookOfSubmissions.IBookOfSubmissionsPersistor2)this.Persistor).LoadInfoRecords(status, selector, null);
      }
      else if (this.Persistor is ECommunication.BookOfSubmissions.IBookOfSubmissionsPersistor3)
      {
        ECommunication.BookOfSubmissions.BosListStatus2 status = new ECommunication.BookOfSubmissions.BosListStatus2()
        {
          Filter =
            ECommunication.BookOfSubmissions.BookOfSubmissionsFilter.GetFilterOnUniqueID(uniqueID),
          Order = new ECommunication.BookOfSubmissions.ListSortDescriptor[] { new ECommunication.BookOfSubmissions.ListSortDescriptor("UniqueID", System.ComponentModel.ListSortDirection.Ascending) }
        };
        records = ((ECommunication.BookOfSubmissions.IBookOfSubmissionsPersistor3)this.Persistor).LoadInfoRecords(status, selector, null);
      }
      else
      {
        throw new System.NotSupportedException();
      }

      // Validate results.
      ECommunication.BookOfSubmissions.IBookOfSubmissionsRecordInfo[] foundRecords;
      foundRecords = records.AdditionalItems;
      if (foundRecords.Length > 1)
      {
        throw new System.InvalidOperationException(string.Format("Multiple records with the same unique ID = '{0}'.", uniqueID));
      }
      else if (foundRecords.Length == 1 && string.Equals(foundRecords[0].UniqueID, uniqueID, StringComparison.OrdinalIgnoreCase))
      {
        return foundRecords[0];
      }

      return null;
    }
    #endregion
  }
}
