/*
 * Extends the WinForms DataGridView with record helpers for a bound list, extra row-change and
 * confirmation events, saving and restoring column layout, and a text watermark painted in the
 * empty space under the rows. Every change of current cell passes through the
 * SetCurrentCellAddressCore override, which raises the cancellable RowDeactivating and then
 * RowDeactivated and RowActivated around the base move. Enter and a double click on a cell or row
 * header both raise Confirmed. The record helpers read through the CurrencyManager that
 * BindingContext holds for the DataSource, and the code treats grid row indexes as positions in
 * that manager's list. The watermark path is GetWatermarkText, then PaintBackground, then
 * GetRectangleUnderRows, which the setters and OnResize also use to invalidate just that area.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Data;
using System.Windows.Forms;
using VALVIVEX.Tools.UI.Common;
using GS = XmlProps;

namespace ECommunication.UI
{
    internal class Grid : DataGridView
    {
        #region Constants
        /// <summary>
        /// This is also the value ResetWatermarkColor restores and ShouldSerializeWatermarkColor
        /// compares against, so the designer writes only a colour that differs from it.
        /// </summary>
        private static readonly Color WATERMARK_DEFAULT_COLOR = Color.FromKnownColor(KnownColor.Control);
        #endregion

        #region Fields
        private Color _watermarkColor = WATERMARK_DEFAULT_COLOR;
        /// <summary>
        /// Null and empty both mean no custom text; the property getter turns null into an empty
        /// string.
        /// </summary>
        private string _watermarkCustomText = null;
        #endregion

        #region Constructors
        /// <summary>
        /// Creates a new instance of this class.
        /// </summary>
        public Grid()
            :base()
        {
			// Process all data errors by throwing an exception
            DataError += delegate(object s, DataGridViewDataErrorEventArgs e){e.ThrowException = true;};
        }
        #endregion
    
        #region Public Properties
        [System.ComponentModel.Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int CurrentRowIndex
        {
            // When bound, the answer is the position of the CurrencyManager for DataSource and
            // DataMember; otherwise it is the current cell's row, which is -1 with no current
            // cell.
            get
            {
                if (this.DataSource != null && this.BindingContext != null)
                {
                    CurrencyManager cmgr = (CurrencyManager)this.BindingContext[this.DataSource, this.DataMember];
                    if (cmgr != null)
                    {
                        return cmgr.Position;
                    }
                }
        
                return this.CurrentCellAddress.Y;
            }
        
            set
            {
                // An unchanged value does no work, and an unbound grid is not moved at all; a
                // bound grid moves by setting the manager's position.
                if (this.CurrentRowIndex != value && this.DataSource != null)
                {
                    CurrencyManager cmgr = (CurrencyManager)this.BindingContext[this.DataSource, this.DataMember];
                    if (cmgr != null)
                    {
                        cmgr.Position = value;
                    }
                }
            }
        }
    
        [System.ComponentModel.Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int CurrentColumnIndex
        {
            get
            {
                // The result is -1 when there is no current cell, which OnCellMouseDown treats as
                // no usable column.
                if (this.CurrentCell != null)
                {
                    return this.CurrentCell.ColumnIndex;
                }
                else
                {
                    return -1;
                }
            }
        }

        [DefaultValue("")]
        [Localizable(true)]
        [Category("Appearance")]
        public string WatermarkCustomText
        {
            get { return _watermarkCustomText ?? System.String.Empty; }
            set
            {
                // Null is stored as empty so the getter, the comparison below and GetWatermarkText
                // all see one value for no text.
                if (value == null)
                {
                    value = System.String.Empty;
                }

                if (value != WatermarkCustomText)
                {
                    this._watermarkCustomText = value;
                    // Before the handle exists there is nothing on screen to repaint; only the
                    // area below the rows is invalidated, since that is where the watermark is
                    // drawn.
                    if (IsHandleCreated)
                    {
                        Invalidate(GetRectangleUnderRows(ClientRectangle), false);
                    }
                }
            }
        }

        private string GetWatermarkText()
        {
            string watermarkText = WatermarkCustomText;
            // Custom text wins whenever it is set, even when rows are present; the resource text
            // is only a fallback for a grid with zero rows. An empty result makes PaintBackground
            // skip the watermark.
            if (string.IsNullOrEmpty(watermarkText) && this.Rows.Count == 0)
            {
                watermarkText = ECommunication.Properties.Resources.NO_ROWS_IN_LIST;
            }

            return watermarkText;
        }

        [Category("Appearance")]
        public Color WatermarkColor
        {
            get { return _watermarkColor; }
            set
            {
                if (value != WatermarkColor)
                {
                    _watermarkColor = value;
                    if (IsHandleCreated)
                    {
                        Invalidate(GetRectangleUnderRows(ClientRectangle), false);
                    }
                }
            }
        }

        /// <summary>
        /// The WinForms designer finds this method by name, together with ResetWatermarkColor, so
        /// WatermarkColor is serialized only when it differs from the default.
        /// </summary>
        private bool ShouldSerializeWatermarkColor()
        {
            return WatermarkColor != WATERMARK_DEFAULT_COLOR;
        }

        private void ResetWatermarkColor()
        {
            WatermarkColor = WATERMARK_DEFAULT_COLOR;
        }
        #endregion

        #region Event Overrides
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            base.ScaleControl(factor, specified);

            // Rescale column widths
            if (factor.Width != 1)
            {
                // Each column width is multiplied by the horizontal factor and rounded; for a
                // factor of 1.25, a width of 80 becomes 100. A factor of exactly 1 skips the loop.
                foreach (DataGridViewColumn column in Columns)
                {
                    column.Width = System.Convert.ToInt32(Math.Round(column.Width * factor.Width));
                }
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            // A resize changes the free area under the rows, so the watermark's area is repainted;
            // when no watermark text applies there is nothing to refresh.
            if (!string.IsNullOrEmpty(GetWatermarkText()))
            {
                // Invalidate watermark area.
                Invalidate(GetRectangleUnderRows(ClientRectangle), false);
            }
        }

        protected override void OnCellMouseDown(DataGridViewCellMouseEventArgs e)
        {
            // A right click on a data row moves the current cell there and selects the row before
            // base handling, so the base click processing already sees that row as current.
            // RowIndex -1 is the column header row and is ignored.
            if (e.Button == MouseButtons.Right && e.RowIndex >= 0)
            {
                int columnIndex = e.ColumnIndex;
                if (columnIndex < 0)
                {
                    // A click on the row header reports column -1, so the current column is kept;
                    // if there is none, the row is not changed.
                    columnIndex = CurrentColumnIndex;
                }
                // This goes through SetCurrentCellAddressCore without resetting the anchor, so the
                // existing selection stays. RowDeactivating can still cancel the move, and then
                // the row is not selected.
                if (columnIndex >= 0 && SetCurrentCellWithoutClearSelection(columnIndex, e.RowIndex))
                {
                    Rows[e.RowIndex].Selected = true;
                }
            }

            base.OnCellMouseDown(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // KeyData includes modifiers, so only a plain Enter confirms; Shift+Enter or
            // Ctrl+Enter pass through untouched.
            if (e.KeyData == Keys.Enter)
            {
                e.Handled = true;
                OnConfirmed(new EventArgs());
            }

            base.OnKeyDown(e);
        }
        
        protected override void OnDoubleClick(EventArgs e)
        {
            // EventArgs carries no position, so the cursor's screen position is converted to
            // client coordinates for the hit test.
            Point p = Cursor.Position;
            p = this.PointToClient(p);

            HitTestInfo hti = this.HitTest(p.X, p.Y);
            // Double clicks on column headers, scroll bars or empty space do not confirm.
            if (hti.Type == DataGridViewHitTestType.Cell ||
                hti.Type == DataGridViewHitTestType.RowHeader)
            {
                OnConfirmed(new EventArgs());
            }

            base.OnDoubleClick(e);
        }

        protected override bool SetCurrentCellAddressCore(int newColumnIndex, int newRowIndex, bool setAnchorCellAddress, bool validateCurrentCell, bool throughMouseClick)
        {
            // These are read before the base call because afterwards CurrentCellAddress already
            // holds the new cell.
            int oldRowIndex = this.CurrentCellAddress.Y;
            int oldColumnIndex = this.CurrentCellAddress.X;

            // The cancellable event fires only for a real row change away from an existing row; a
            // column-only move, or the first activation from row -1, skips it. Cancelling returns
            // false without calling base.
            if (oldRowIndex != newRowIndex && oldRowIndex > -1)
            {
                DataGridViewCellCancelEventArgs args = new DataGridViewCellCancelEventArgs(oldColumnIndex, oldRowIndex);
                OnRowDeactivating(args);
                if (args.Cancel)
                {
                    return false;
                }
            }

            bool result = base.SetCurrentCellAddressCore(newColumnIndex, newRowIndex, setAnchorCellAddress, validateCurrentCell, throughMouseClick);

            // RowDeactivated and RowActivated follow only a successful row change, in that order.
            // A move to row -1 raises only RowDeactivated, and a move from row -1 raises only
            // RowActivated.
            if (result && oldRowIndex != newRowIndex)
            {
                if (oldRowIndex > -1)
                {
                    OnRowDeactivated(new DataGridViewCellEventArgs(oldColumnIndex, oldRowIndex));
                }
                if (newRowIndex > -1)
                {
                    OnRowActivated(new DataGridViewCellEventArgs(newColumnIndex, newRowIndex));
                }
            }

            return result;
        }

        public override void Sort(DataGridViewColumn dataGridViewColumn, ListSortDirection direction)
        {
            // The previous cursor is restored in finally, so it comes back even if the base sort
            // throws.
            Cursor oldCursor = Cursor.Current;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                base.Sort(dataGridViewColumn, direction);
            }
            finally
            {
                Cursor.Current = oldCursor;
            }
        }
        #endregion

        #region Client Events

        /// <summary>
        /// Occurs when Confirm is requested (using Enter key or double click)
        /// </summary>
        public event EventHandler Confirmed;

        /// <summary>
        /// Raises the <see cref="Confirmed"/> event.
        /// </summary>
        protected virtual void OnConfirmed(EventArgs e)
        {
            if (Confirmed != null)
            {
                Confirmed(this, e);
            }
        }

        /// <summary>
        /// Occurs before deactivation of the current row.
        /// </summary>
        public event DataGridViewCellCancelEventHandler RowDeactivating;

        /// <summary>
        /// Raises the <see cref="RowDeactivating"/> event.
        /// </summary>
        protected virtual void OnRowDeactivating(DataGridViewCellCancelEventArgs e)
        {
            if( RowDeactivating != null) 
            {
                RowDeactivating(this, e);
            }
        }

        /// <summary>
        /// Occurs after deactivation of the current row.
        /// </summary>
        public event DataGridViewCellEventHandler RowDeactivated;

        /// <summary>
        /// Raises the <see cref="RowDeactivated"/> event.
        /// </summary>
        protected virtual void OnRowDeactivated(DataGridViewCellEventArgs e)
        {
            if( RowDeactivated != null) 
            {
                RowDeactivated(this, e);
            }
        }
        
        /// <summary>
        /// Occurs aftre activation of the current row.
        /// </summary>
        public event DataGridViewCellEventHandler RowActivated;

        /// <summary>
        /// Raises the <see cref="RowActivated"/> event.
        /// </summary>
        protected virtual void OnRowActivated(DataGridViewCellEventArgs e)
        {
            if( RowActivated !=null) 
            {
                RowActivated(this, e);
            }
        }
        #endregion

        #region Record manipulation methods
        // The following methods support improved work with current record.

        public T GetRecord<T>(int rowIndex)
        {
            // Returns default(T), which is null for reference types, when there is no data source
            // or the list is empty. The item is cast to T, so a mismatched T throws
            // InvalidCastException.
            if (this.DataSource != null)
            {
                CurrencyManager cm = (CurrencyManager)this.BindingContext[this.DataSource];
                if (cm != null && cm.List.Count > 0)
                {
                    return (T)cm.List[rowIndex];
                }
            }

            return default(T);
        }

        public T GetCurrentRecord<T>()
        {
            CurrencyManager cm = this.DataSource != null ? (CurrencyManager)this.BindingContext[this.DataSource] : null;
            if (cm != null && cm.List.Count > 0)
            {
                // Current is the item at the manager's position, the same position CurrentRowIndex
                // reports for a bound grid.
                return (T)cm.Current;
            }

            return default(T);
        }

        public T[] GetSelectedRecords<T>()
        {
            DataGridViewSelectedRowCollection rows = this.SelectedRows;
            // The result is an empty array, never null, when no row is selected.
            if (rows == null || rows.Count == 0)
            {
                return new T[0];
            }

            CurrencyManager cm = (CurrencyManager)this.BindingContext[this.DataSource, this.DataMember];
            T[] records = new T[rows.Count];

            // Each selected row's Index is used as a position in the manager's list; the array
            // follows the order of the SelectedRows collection.
            for (int i = 0; i < records.Length; i++)
            {
                DataGridViewRow row = rows[i];
                records[i] = (T)cm.List[row.Index];
            }

            return records;
        }

        /// <summary>
        /// Sets the current record according to its uniquer ID.
        /// </summary>
        /// <returns>True if current record has been set.</returns>
        public bool SetActiveRecordByUniqueID(string uniqueIDColumnName, string uniqueIDValue)
        {
            // Empty strings are rejected like null, both with ArgumentNullException.
            if (string.IsNullOrEmpty(uniqueIDColumnName))
            {
                throw new ArgumentNullException("uniqueIDColumnName");
            }
        
            if (string.IsNullOrEmpty(uniqueIDValue))
            {
                throw new ArgumentNullException("uniqueIDValue");
            }
        
            CurrencyManager cm = (CurrencyManager)this.BindingContext[this.DataSource];
            if (cm != null && cm.List.Count > 0)
            {
                // Item properties describe the bound items, so uniqueIDColumnName must match a
                // property name of the item, not a grid column header.
                PropertyDescriptorCollection properties = cm.GetItemProperties();

                for (int i = 0; i < cm.List.Count; i++)
                {
                    object value = properties[uniqueIDColumnName].GetValue(cm.List[i]);
                    // Values are compared as strings with ordinal, case-sensitive equality, so an
                    // integer ID 42 matches "42" but not "042". The first match becomes the
                    // manager's position, which moves the grid's current row.
                    if (value.ToString() == uniqueIDValue)
                    {
                        cm.Position = i;
                        return true;
                    }
                }
            }
        
            // The method also returns false when the list is empty or no item matches; the
            // position is then left unchanged.
            return false;
        }

        public bool SetCurrentCellWithoutClearSelection(int columnIndex, int rowIndex)
        {
            // setAnchorCellAddress is false, which keeps the selection anchor; validateCurrentCell
            // is true, so the old cell is validated first; throughMouseClick is false.
            return this.SetCurrentCellAddressCore(columnIndex, rowIndex, false, true, false);
        }

        protected virtual SizeF GetCombinedDpi()
        {
            // The system DPI is multiplied by the application's scaling percentage, so 96 DPI with
            // a factor of 125 gives 120 by 120.
            SizeF dpi = BaseFormTemplate<ECommunicationGuiParams>.GetCurrentSystemDpi();
            float appScale = ApplicationSettings.Instance.FormScalingFactor / 100f;
            dpi.Width *= appScale;
            dpi.Height *= appScale;
            return dpi;
        }

        public GS.ColumnInfoCol GetColumnInfo()
        {
            GS.ColumnInfoCol coll = new GS.ColumnInfoCol();
            // The DPI in effect at capture time is stored so that ApplyColumnInfo can rescale
            // widths saved under another DPI or scaling.
            coll.DPI = GetCombinedDpi();

            if (this.Columns != null)
            {
                foreach (DataGridViewColumn col in this.Columns)
                {
                    GS.ColumnInfoObj info = new GS.ColumnInfoObj();
                    info.Name = col.Name;
                    info.HeaderName = col.HeaderText;
                    info.Visible = col.Visible;
                    info.Width = col.Width;
                    info.DisplayIndex = col.DisplayIndex;
                    coll.Add(info);
                }
            }

            return coll;
        }

        public void ApplyColumnInfo(GS.ColumnInfoCol columnInfo)
        {
            if (columnInfo == null)
            {
                throw new ArgumentNullException("columnInfo");
            }

            float scale = 1;
            // Without a stored DPI, widths are used as saved. Only horizontal DPI sets the ratio:
            // a layout saved at 96 and applied at 144 gives a scale of 1.5, so a width of 100
            // becomes 150.
            if (columnInfo.DPI != null)
            {
                SizeF dpi = GetCombinedDpi();
                scale = dpi.Width / columnInfo.DPI.Value.Width;
            }

            foreach (GS.ColumnInfoObj col in columnInfo)
            {
                // Entries are matched by column name, and names the grid does not have are
                // skipped. Header text from the entry is not applied.
                DataGridViewColumn column = this.Columns[col.Name];

                if (column != null)
                {
                    column.Visible = col.Visible;
                    // A width of -1 keeps the current width, and a display index outside the
                    // column range is ignored rather than passed to the grid.
                    if (col.Width > -1)
                    {
                        column.Width = System.Convert.ToInt32(Math.Round(col.Width * scale));
                    }
                    if (col.DisplayIndex > -1 && col.DisplayIndex < this.Columns.Count)
                    {
                        column.DisplayIndex = col.DisplayIndex;
                    }
                }
            }
        }

        public DialogResult ShowColumnSettings(IWin32Window owner)
        {
            DialogResult result = DialogResult.None;

            GS.ColumnInfoCol columnInfo = GetColumnInfo();
            if (columnInfo != null)
            {
                // The dialog edits the snapshot, and changes reach the grid only through
                // ApplyColumnInfo after OK, so Cancel leaves the columns as they were.
                using (ECommunication.UI.GridSupport.ColumnSettingsFrm frm = new ECommunication.UI.GridSupport.ColumnSettingsFrm())
                {
                    frm.ColumnInfoCollection = columnInfo;
                    result = frm.ShowDialog(this);
                    if (result == DialogResult.OK)
                    {
                        ApplyColumnInfo(frm.ColumnInfoCollection);
                    }
                }
            }

            return result;
        }
        #endregion

        #region background
        protected override void PaintBackground(Graphics graphics, Rectangle clipBounds, Rectangle gridBounds)
        {
            // With no watermark text, the normal background is painted directly.
            string watermarkText = GetWatermarkText();

            if (string.IsNullOrEmpty(watermarkText))
            {
                base.PaintBackground(graphics, clipBounds, gridBounds);
                return;
            }

            // The background and text are drawn into an off-screen bitmap the size of the grid
            // bounds, using coordinates from 0,0, then copied to the grid's location with one
            // DrawImage call.
            using (Bitmap bitmap = new Bitmap(gridBounds.Width, gridBounds.Height))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    Rectangle rect = new Rectangle(Point.Empty, bitmap.Size);
                    base.PaintBackground(g, rect, rect);
                    PaintWatermarkText(g, rect, watermarkText);
                }

                graphics.DrawImage(bitmap, gridBounds.Location);
            }
        }

        private void PaintWatermarkText(Graphics graphics, Rectangle bounds, string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            // An empty rectangle means headers, rows and scroll bars leave no room, so nothing is
            // drawn.
            Rectangle rectangle = GetRectangleUnderRows(bounds);
            if (rectangle == Rectangle.Empty)
            {
                return;
            }

            // This keeps a 5 pixel margin on every side, shrinking both width and height by 10.
            rectangle.Inflate(-5, -5);

            using (StringFormat format = new StringFormat())
            {
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                format.FormatFlags = StringFormatFlags.NoClip;

                // The text is centred both ways in the free area, in the watermark colour and a
                // bold font 1.5 times the grid font size, so 8.25 pt becomes 12.375 pt. NoClip
                // lets the text run past the rectangle.
                using (Brush brush = new SolidBrush(WatermarkColor))
                using (Font font = new Font(this.Font.FontFamily, 1.5f * this.Font.Size, FontStyle.Bold, GraphicsUnit.Point))
                {
                    graphics.DrawString(text, font, brush, rectangle, format);
                }
            }
        }

        private Rectangle GetRectangleUnderRows(Rectangle bounds)
        {
            // For example, bounds of 300x200 with 23 px headers and three displayed rows of 22 px
            // give a Y of 89 and a height of 111. Removing the border pixel gives 299x110, and a
            // 17 px horizontal scroll bar leaves 299x93.
            Rectangle area = bounds;

            if (this.ColumnHeadersVisible)
            {
                area.Y += ColumnHeadersHeight;
                area.Height -= ColumnHeadersHeight;
            }

            // Only displayed rows count, so a scrolled grid uses the height of the rows currently
            // on screen.
            int rowsHeight = this.Rows.GetRowsHeight(DataGridViewElementStates.Displayed);

            area.Y += rowsHeight;
            area.Height -= rowsHeight;

            // Remove border lines
            area.Width -= 1;
            area.Height -= 1;

            if (this.HorizontalScrollBar.Visible)
            {
                area.Height -= this.HorizontalScrollBar.Height;
            }

            if (this.VerticalScrollBar.Visible)
            {
                area.Width -= this.VerticalScrollBar.Width;
            }

            // A zero or negative width or height gives Rectangle.Empty, which PaintWatermarkText
            // treats as nothing to draw.
            if (area.Width > 0 && area.Height > 0)
            {
                return area;
            }

            return Rectangle.Empty;
        }
        #endregion
    }
}
