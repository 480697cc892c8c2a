/*
 * Hosts three book-of-submissions grids, one unpaged and two paged, each on its own page of a tab
 * control with hidden tabs, and forwards each operation to whichever grid is current. The current
 * tab index picks the grid: index 0 is the unpaged one, and UsePagedGrid switches to the index
 * given by the default paged-grid version. Sort and Filter are written to all three grids at once,
 * so switching grids keeps the same criteria, while reads come from the active grid. Confirmed and
 * RowActivated from each grid are re-raised as this control's own events.
 */
using ECommunication.BookOfSubmissions;
using ECommunication.GridSupport;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ECommunication.UI.BookOfSubmissions
{
	// Universalni ovladac pro zobrazovani zaznamu knihy podani
	// - pouziti univerzalniho ovladace pri aktualizaci UI muze zjednodusit muze aplikaci provadet aktualizaci UI bez ohledu
	// na to, zda je grid stronkovany ci nestronkovany
	// - po aktualizaci UI je mozne ridit pouzitym gridem pomoci UsePagedGrid vlastnosti
	// - dalsi vyhodou oddeleni od konkretniho gridu je moznost spravovat dodatecna UI a obslugu konkretni
	// obrazovky v tomhle ovladaci a ne samostatne na pouzite obrazovce.
	internal class BookOfSubmissionsGridUniversalCtr : UserControl
	{
		private IContainer components;
		private MultiViewTabControl tabControl1;
		private TabPage tpNonPagedGrid;
		private TabPage tpPagedGrid;
		private BookOfSubmissionsGridNonPagedCtr nonPagedGrid;
		private BookOfSubmissionsGridPagedCtr pagedGrid;
		private TabPage tpPagedGrid2;
		private BookOfSubmissionsGridPagedCtr2 pagedGrid2;

		public BookOfSubmissionsGridUniversalCtr()
		{
			InitializeComponent();
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		internal bool UsePagedGrid
		{
			// Any index above 0 counts as paged, so both paged versions report true.
			get { return this.tabControl1.CurrentTabIndex > 0; }
			set
		    {
		        if (value)
				{
                    // The returned value is used directly as a tab index: 1 shows pagedGrid and 2
                    // shows pagedGrid2.
                    int i = Defaults.GetDefaultPagedGridVersion();
                    this.tabControl1.CurrentTabIndex = i;
				}
				else
				{
					this.tabControl1.CurrentTabIndex = 0;
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		internal virtual string Sort
		{ 
			get
			{
				return this.ActiveGrid.Sort;
			}
			set
			{
				// The chained assignment gives all three grids the same value, so the grid that
				// becomes active later sorts the same way.
				this.nonPagedGrid.Sort =
					this.pagedGrid.Sort =
					this.pagedGrid2.Sort =
					value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		internal BookOfSubmissionsFilter Filter
		{
			get
			{
				return this.ActiveGrid.Filter;
			}
			set
			{
				this.nonPagedGrid.Filter =
					this.pagedGrid.Filter =
					this.pagedGrid2.Filter =
					value;
			}
		}

		internal bool HasRows
		{ 
			get
			{
				return this.ActiveGrid.HasRows;
			}
		}

		/// <summary>
		/// Each tab page holds exactly one grid, added in InitializeComponent, so the first control
		/// on the current page is the active grid.
		/// </summary>
		private BookOfSubmissionsGridBaseCtr ActiveGrid
		{
			get
			{
				int tabIndex = this.tabControl1.CurrentTabIndex;
				TabPage tabPage = this.tabControl1.TabPages[tabIndex];
				return (tabPage.Controls[0] as BookOfSubmissionsGridBaseCtr);
			}
		}

		public event EventHandler Confirmed;
		
		protected virtual void OnConfirmed(EventArgs e)
		{
			if (this.Confirmed != null)
			{
				this.Confirmed(this, e);
			}
		}

		public event EventHandler RowActivated;
		
		protected virtual void OnRowActivated(EventArgs e)
		{
			if (this.RowActivated != null)
			{
				this.RowActivated(this, e);
			}
		}

		/// <summary>
		/// Re-raised with this control as sender, so subscribers see the universal control rather
		/// than the inner grid.
		/// </summary>
		private void Grid_Confirmed(object sender, EventArgs e)
		{
			this.OnConfirmed(e);
		}

		private void Grid_RowActivated(object sender, EventArgs e)
		{
			this.OnRowActivated(e);
		}

		internal ColumnInfoCol GetColumnInfo()
		{
			return this.ActiveGrid.GetColumnInfo();
		}

		internal void ApplyColumnInfo(ColumnInfoCol columnInfo)
		{
			this.ActiveGrid.ApplyColumnInfo(columnInfo);
		}	
		
		internal virtual IBookOfSubmissionsRecordInfo GetCurrentRecord()
        {
            return this.ActiveGrid.GetCurrentRecord();
		}

		internal void Copy()
		{
			this.ActiveGrid.Copy();
		}

		internal IBookOfSubmissionsRecordInfo[] GetSelectedRecords()
		{
            return this.ActiveGrid.GetSelectedRecords();
		}

		#region X-layer
		// Methods working with grid control wich we want to see but we do not 
		// want to carry out in their originally built way (like LINQ).
		// If we do not create these methods, we would have to use grid control 
		// in applications which could lead to possible problems in the future. 

		// Show column settings dialog
		internal void ShowColumnSettings(IWin32Window dlgOwner)
		{
			this.ActiveGrid.ShowColumnSettings(dlgOwner);
		}

		internal string GetHtmlForPrint(string caption)
		{
            return this.ActiveGrid.GetHtmlForPrint(caption);
		}

		#endregion

		#region Data Methods (Load/Refresh)
		

        /// <summary>
        /// Loads and refreshes reach only the active grid; the other grids keep their older rows
        /// until they are made active and loaded themselves.
        /// </summary>
        internal virtual void LoadData(string initUniqueID)
        {
            this.ActiveGrid.LoadData(initUniqueID);
        }

        internal virtual void LoadDataSource()
        {
            this.ActiveGrid.LoadDataSource();
        }

        internal virtual void RefreshRecord(IBookOfSubmissionsRecordInfo record)
        {
            this.ActiveGrid.RefreshRecord(record);
        }

        internal virtual bool SetActiveRecordByID(string initUniqueID)
        {
            return this.ActiveGrid.SetActiveRecordByID(initUniqueID);
        }
		#endregion

		#region Component Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Each grid's Confirmed and RowActivated handlers are attached here; with HideTabs set,
		/// the grid can be switched only through UsePagedGrid.
		/// </summary>
		private void InitializeComponent()
		{
			this.tabControl1 = new MultiViewTabControl();
			this.tpNonPagedGrid = new TabPage();
			this.nonPagedGrid = new BookOfSubmissionsGridNonPagedCtr();
			this.tpPagedGrid = new TabPage();
			this.pagedGrid = new BookOfSubmissionsGridPagedCtr();
			this.tpPagedGrid2 = new TabPage();
			this.pagedGrid2 = new BookOfSubmissionsGridPagedCtr2();
			this.tabControl1.SuspendLayout();
			this.tpNonPagedGrid.SuspendLayout();
			this.tpPagedGrid.SuspendLayout();
			this.tpPagedGrid2.SuspendLayout();
			this.SuspendLayout();
			this.tabControl1.Controls.Add(this.tpNonPagedGrid);
			this.tabControl1.Controls.Add(this.tpPagedGrid);
			this.tabControl1.Controls.Add(this.tpPagedGrid2);
			this.tabControl1.Dock = DockStyle.Fill;
			this.tabControl1.HideTabs = true;
			this.tabControl1.Location = new Point(0, 0);
			this.tabControl1.Margin = new System.Windows.Forms.Padding(0);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new Size(575, 351);
			this.tabControl1.TabIndex = 0;
			this.tabControl1.TabStop = false;
			// 
			// tpNonPagedGrid
			// 
			this.tpNonPagedGrid.Controls.Add(this.nonPagedGrid);
			this.tpNonPagedGrid.Location = new Point(0, 0);
			this.tpNonPagedGrid.Name = "tpNonPagedGrid";
			this.tpNonPagedGrid.Size = new Size(575, 351);
			this.tpNonPagedGrid.TabIndex = 0;
			this.tpNonPagedGrid.Text = "tpNonPagedGrid";
			// 
			// nonPagedGrid
			// 
			this.nonPagedGrid.Dock = DockStyle.Fill;
			this.nonPagedGrid.Location = new Point(0, 0);
			this.nonPagedGrid.Name = "nonPagedGrid";
			this.nonPagedGrid.Size = new Size(575, 351);
			this.nonPagedGrid.TabIndex = 0;
			this.nonPagedGrid.Confirmed += Grid_Confirmed;
			this.nonPagedGrid.RowActivated += Grid_RowActivated;
			// 
			// tpPagedGrid
			// 
			this.tpPagedGrid.Controls.Add(this.pagedGrid);
			this.tpPagedGrid.Location = new Point(0, 0);
			this.tpPagedGrid.Name = "tpPagedGrid";
			this.tpPagedGrid.Size = new Size(575, 351);
			this.tpPagedGrid.TabIndex = 1;
			this.tpPagedGrid.Text = "tpPagedGrid";
			// 
			// pagedGrid
			// 
			this.pagedGrid.Dock = DockStyle.Fill;
			this.pagedGrid.Location = new Point(0, 0);
			this.pagedGrid.Name = "pagedGrid";
			this.pagedGrid.Size = new Size(575, 351);
			this.pagedGrid.TabIndex = 0;
			this.pagedGrid.Confirmed += Grid_Confirmed;
			this.pagedGrid.RowActivated += Grid_RowActivated;
			// 
			// tpPagedGrid2
			// 
			this.tpPagedGrid2.Controls.Add(this.pagedGrid2);
			this.tpPagedGrid2.Location = new Point(0, 0);
			this.tpPagedGrid2.Name = "tpPagedGrid2";
			this.tpPagedGrid2.Size = new Size(575, 351);
			this.tpPagedGrid2.TabIndex = 2;
			this.tpPagedGrid2.Text = "tpPagedGrid2";
			// 
			// pagedGrid2
			// 
			this.pagedGrid2.Dock = DockStyle.Fill;
			this.pagedGrid2.Location = new Point(0, 0);
			this.pagedGrid2.Name = "pagedGrid2";
			this.pagedGrid2.Size = new Size(575, 351);
			this.pagedGrid2.TabIndex = 0;
			this.pagedGrid2.Confirmed += Grid_Confirmed;
			this.pagedGrid2.RowActivated += Grid_RowActivated;
			// 
			// BookOfSubmissionsGridUniversalCtr
			// 
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.Controls.Add(this.tabControl1);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "BookOfSubmissionsGridUniversalCtr";
			this.Size = new Size(575, 351);
			this.tabControl1.ResumeLayout(false);
			this.tpNonPagedGrid.ResumeLayout(false);
			this.tpPagedGrid.ResumeLayout(false);
			this.tpPagedGrid2.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
