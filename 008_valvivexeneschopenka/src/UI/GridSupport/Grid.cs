/*
 * DataGridView subclass that captures its columns' layout as a ColumnInfoCol, reapplies widths
 * from one, and sorts by a column chosen by name with fallbacks. GetColumnInfo records name,
 * header text, visibility, width and display index. ApplyColumnInfo restores only the width.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace valvivex.eneschopenka.UI.GridSupport
{
    internal class Grid : DataGridView
    {
        public ColumnInfoCol GetColumnInfo()
        {
            ColumnInfoCol columnInfo = new ColumnInfoCol();

            if (Columns != null)
            {
                foreach (DataGridViewColumn col in Columns)
                {
                    columnInfo.Add(new ColumnInfoObj()
                    {
                        Name = col.Name,
                        HeaderName = col.HeaderText,
                        Visible = col.Visible,
                        Width = col.Width,
                        DisplayIndex = col.DisplayIndex
                    });
                }
            }

            return columnInfo;
        }

        public void ApplyColumnInfo(ColumnInfoCol columnInfo)
        {
            if (columnInfo == null) throw new ArgumentNullException("columnInfo");

            // Entries whose name matches no column are skipped, since the name indexer returns
            // null for them. A width of -1 or less leaves the current width unchanged.
            foreach (ColumnInfoObj ci in columnInfo)
            {
                DataGridViewColumn col = Columns[ci.Name];

                if (col != null && ci.Width > -1)
                {
                    col.Width = ci.Width;
                }
            }
        }

        /// <summary>
        /// The sort column is picked in this order: a column whose Name equals sortColumn, else
        /// sortColumnDefault, else the column at index 1. Any order other than Descending sorts
        /// ascending.
        /// </summary>
        public void Sort(string sortColumn, SortOrder sortOrder, DataGridViewColumn sortColumnDefault)
        {
            // sort order
            ListSortDirection sortDirection = ListSortDirection.Ascending;
            if (sortOrder == SortOrder.Descending) sortDirection = ListSortDirection.Descending;

            // default column
            DataGridViewColumn column = null;
            if (sortColumnDefault != null) column = sortColumnDefault;

            // find column
            if (!String.IsNullOrEmpty(sortColumn))
            {
                foreach (DataGridViewColumn col in Columns)
                {
                    if (col.Name == sortColumn)
                    {
                        column = col;
                        break;
                    }
                }
            }

            // sort
            if (column == null) column = Columns[1];
            Sort(column, sortDirection);
        }
    }
}
