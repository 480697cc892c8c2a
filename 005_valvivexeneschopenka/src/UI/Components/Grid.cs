/*
 * Extends DataGridView so a grid's column layout can be saved as a ColumnInfoCol and later
 * reapplied by column name, and so it can be sorted by a column named in a string.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using XmlProps;

namespace valvivex.eNeschopenka.UI.Components
{
	class Grid : DataGridView
	{
		public ColumnInfoCol GetColumnInfo()
		{
			ColumnInfoCol columnInfo = new ColumnInfoCol();

			if (this.Columns != null)
			{
				foreach (DataGridViewColumn column in this.Columns)
				{
					columnInfo.Add(
						new ColumnInfoObj()
						{
							Name = column.Name,
							HeaderName = column.HeaderText,
							Visible = column.Visible,
							Width = column.Width,
							DisplayIndex = column.DisplayIndex
						}
					);
				}
			}

			return columnInfo;
		}

		public void ApplyColumnInfo(ColumnInfoCol columnInfo)
		{
			if (columnInfo == null)
			{
				throw new ArgumentNullException("columnInfo");
			}

			foreach (ColumnInfoObj column in columnInfo)
			{
				// Indexing Columns by name gives null for a name the grid lacks, so saved entries
				// for missing columns are skipped.
				DataGridViewColumn columnDataGrid = this.Columns[column.Name];

				if (columnDataGrid != null)
				{
					// Only Width is restored, and a saved width of -1 or less keeps the current
					// width.
					if (column.Width > -1)
						columnDataGrid.Width = column.Width;
				}
			}
		}
		
		public void Sort(string sortColumn,
						 SortOrder sortOrder,
						 DataGridViewColumn sortColumnDefault)
		{
			ListSortDirection direction = (sortOrder == SortOrder.Descending ? ListSortDirection.Descending : ListSortDirection.Ascending);

			// Without a default, index 1 is used, so the grid needs at least two columns; a
			// sortColumn that matches no column name keeps this fallback.
			DataGridViewColumn column = (sortColumnDefault == null ? this.Columns[1] : sortColumnDefault);

			if (!String.IsNullOrEmpty(sortColumn))
			{
				foreach (DataGridViewColumn item in this.Columns)
				{
					if (item.Name == sortColumn)
					{
						column = item;
						break;
					}
				}
			}

			if (this != null)
				this.Sort(column, direction);
		}
	}
}
