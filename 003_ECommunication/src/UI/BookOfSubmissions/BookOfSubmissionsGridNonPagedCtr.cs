/*
 * Shows book-of-submissions records in one unpaged grid bound to an in-memory collection, which is
 * refilled in full from the persistor on each load. LoadData refills the collection through
 * LoadDataSource and then tries to select a requested record. If the filter hid that record, it is
 * fetched alone by its unique ID, checked against the view-own-records permission, appended and
 * selected. RefreshRecord swaps one row for its fresh database copy, or drops the row if the
 * database no longer has it. All reads go through LoadInfoRecords, which uses the newer persistor
 * interface when the Persistor object implements it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VALVIVEX.Tools;
using ECommunication.BookOfSubmissions;

namespace ECommunication.UI.BookOfSubmissions
{
	internal class BookOfSubmissionsGridNonPagedCtr : BookOfSubmissionsGridBaseCtr
	{
		private IContainer components;
		/// <summary>
		/// Binding list behind dataGridView1; Sort, FillFromArray, Add and RemoveAt all act on it,
		/// and the grid shows whatever it holds.
		/// </summary>
		private BookOfSubmissionsRecordInfoCol bookOfSubmissionsRecordInfoCol1;

		public BookOfSubmissionsGridNonPagedCtr()
		{
			InitializeComponent();

			// Binds each designer column to a record property by name, so a name that matches no
			// property leaves that column empty.
			this.createdDataGridViewTextBoxColumn.DataPropertyName = "Created";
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
						
			// Turned off before the DataSource is set so the grid keeps only the designer columns
			// and adds none per record property.
			this.dataGridView1.AutoGenerateColumns = false;
			this.dataGridView1.DataSource = this.bookOfSubmissionsRecordInfoCol1;
		}

		/// <summary>
		/// Sorting is done by the collection itself; the grid only displays the order it produces.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		internal override string Sort
		{ 
			get
			{
				return this.bookOfSubmissionsRecordInfoCol1.Sort;
			}
			set 
			{
                this.bookOfSubmissionsRecordInfoCol1.Sort = value;
			}
		}

        internal override IBookOfSubmissionsRecordInfo GetCurrentRecord()
		{
			return this.dataGridView1.GetCurrentRecord<IBookOfSubmissionsRecordInfo>();
		}
		
		/// <summary>
		/// A non-empty ID means "show this record even if the current filter excludes it"; an empty
		/// ID instead moves the cursor to the newest row when sorting by creation date ascending.
		/// </summary>
		internal override void LoadData(string initUniqueID)
		{
			this.LoadDataSource();

			if (!String.IsNullOrEmpty(initUniqueID))
			{
				// pokusit se najit a nastavit aktualni zaznam
				if (!this.SetActiveRecordByID(initUniqueID))
				{
					// zaznam neni vypadla kvuli filtru => najit originalni zaznam
					IBookOfSubmissionsRecordInfo record = this.LoadInfoRecord(initUniqueID);

					// A null record means the ID matched nothing in the database, so control falls
					// through to the not-found message.
					if (record != null)
					{
						// kontrola prav pro zobrazeni zaznamu
						if (ApplicationSettings.Instance.Permissions.ViewOnlyBookOfSubmissionRecordsCreatedByLoggedUser &&
							record.Creator != ApplicationSettings.Instance.UserName)
						{
							// Cursor.Current is saved before the modal box and restored after it,
							// so the cursor the caller set is back in place once the box closes.
							Cursor permissionCursor = Cursor.Current;
							MessageBox.Show(this, Properties.Resources.NO_PERMISSION_TO_VIEW_INIT_RECORD, Properties.Resources.WARNING, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							Cursor.Current = permissionCursor;
							// Leaving here keeps the record out of the grid and skips the
							// not-found message, so the user sees only the permission warning.
							return;
						}

						// The record is appended even though the filter excludes it, so the grid
						// can hold one row beyond the filter result until the next load.
						this.bookOfSubmissionsRecordInfoCol1.Add(record);

						// nastaveni aktualni zaznam
						if (this.SetActiveRecordByID(initUniqueID))
						{
							return;
						}
					}
			
					// Reached when the record was not found, or when it was added but still could
					// not be made the current row.
					Cursor notFoundCursor = Cursor.Current;
					MessageBox.Show(this, Properties.Resources.INIT_RECORD_NO_FOUND, Properties.Resources.WARNING, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					Cursor.Current = notFoundCursor;
				}
				
			}
			else
			{
				// select last (newest) row by default when sorting by creation date ascending
				IBindingList bindingList = this.bookOfSubmissionsRecordInfoCol1;
				// With Created ascending the newest record is last, e.g. 5 rows give lastIndex 4;
				// the current column is kept so only the row changes.
				if (bindingList.SortProperty != null &&
				    bindingList.SortProperty.Name == this.createdDataGridViewTextBoxColumn.DataPropertyName &&
				    bindingList.SortDirection == System.ComponentModel.ListSortDirection.Ascending)
				{
					int lastIndex = this.dataGridView1.RowCount - 1;
					// RowCount 0 gives -1, so an empty grid is left untouched.
					if (lastIndex >= 0)
					{
						// ziskat aktualni sloupec
						int colIndex = this.dataGridView1.CurrentCell.ColumnIndex;
						this.dataGridView1.CurrentCell = this.dataGridView1[colIndex, lastIndex];
					}
				}
			}
		}

		/// <summary>
		/// Throws before any read when no persistor is set; callers must assign Persistor first.
		/// </summary>
		internal override void LoadDataSource()
		{
			if (this.Persistor == null)
			{
				throw new InvalidOperationException("MailboxMessagePersistor is not specified");
			}

			var messages = this.LoadInfoRecords(this.Filter);

			// naplni se vysledkem nacitani
			this.bookOfSubmissionsRecordInfoCol1.FillFromArray(messages);	
    
			// zajisteni udalosti RowActivated, pokud je grid prazdny
			if (this.bookOfSubmissionsRecordInfoCol1.Count == 0)
			{
				// An empty grid has no row to activate, so the event is raised here; without it
				// subscribers would get no notice after a load that returned nothing.
				this.OnRowActivated(EventArgs.Empty);			
			}				
			
		}

		// refresh record
		internal override void RefreshRecord(IBookOfSubmissionsRecordInfo record)
		{
			if (record == null)
			{
				throw new ArgumentNullException("record");
			}

			// find sent record
			int indexOfRecord = this.bookOfSubmissionsRecordInfoCol1.IndexOf(record);
			// Only records already in the collection can be refreshed, because the index is needed
			// to replace the row in place.
			if (indexOfRecord < 0)
			{
				throw new ArgumentException("Record is not member of the collection");
			}

			// load database record
			IBookOfSubmissionsRecordInfo recordFromDB = this.LoadInfoRecord(record.UniqueID);


			// A null result means the database no longer has the record, so its row is removed
			// instead of replaced.
			if (recordFromDB != null)
			{
				// nahradit aktualizovanym zaznamem z databaze
				this.bookOfSubmissionsRecordInfoCol1[indexOfRecord] = recordFromDB;
			}
			else
			{
				// databazovy zaznam neexistuje, smazat z kolekce
				this.bookOfSubmissionsRecordInfoCol1.RemoveAt(indexOfRecord);
			}	
		}

		/// <summary>
		/// Returns true when a grid row with this unique ID was made current; an empty ID is
		/// rejected just like null.
		/// </summary>
		internal override bool SetActiveRecordByID(string initUniqueID)
		{
			if (String.IsNullOrEmpty(initUniqueID))
			{
				throw new ArgumentNullException("InitUniqueID");
			}
			
			return this.dataGridView1.SetActiveRecordByUniqueID("UniqueID", initUniqueID);
		}

		/// <summary>
		/// Single-record lookup by unique ID: 0 matches give null, 1 gives that record, and 2 or
		/// more throw.
		/// </summary>
		private IBookOfSubmissionsRecordInfo LoadInfoRecord(string uniqueID)
		{
			var filter = BookOfSubmissionsFilter.GetFilterOnUniqueID(uniqueID);
			// nacte records
			var records = this.LoadInfoRecords(filter);
			if (records.Length == 1)
			{
				return records[0];
			}
			else if (records.Length < 1)
			{
				return null;
			}
			else
			{
				throw new InvalidOperationException(String.Format("Multiple records with the same unique ID = '{0}'.", filter.UniqueID));
			}
		}

		private IBookOfSubmissionsRecordInfo[] LoadInfoRecords(BookOfSubmissionsFilter filter)
		{
			// Casting through object lets the interface test run whatever Persistor's declared
			// type is; both branches pass null as the second argument.
			if ((object)this.Persistor is IBookOfSubmissionsPersistor3)
			{
				return ((IBookOfSubmissionsPersistor3)(object)this.Persistor).LoadInfoRecords2(filter, null);
			}
			else
			{
				return this.Persistor.LoadInfoRecords(filter, null);
			}
		}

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

		private void InitializeComponent()
		{
			bookOfSubmissionsRecordInfoCol1 = new ECommunication.BookOfSubmissions.BookOfSubmissionsRecordInfoCol();
			SuspendLayout();
			// 
			// bookOfSubmissionsRecordInfoCol1
			// 
			bookOfSubmissionsRecordInfoCol1.AllowEdit = true;
			bookOfSubmissionsRecordInfoCol1.AllowNew = false;
			bookOfSubmissionsRecordInfoCol1.AllowRemove = true;
			bookOfSubmissionsRecordInfoCol1.RaiseListChangedEvents = true;
			// 
			// BookOfSubmissionsGridNonPagedCtr
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			Name = "BookOfSubmissionsGridNonPagedCtr";
			ResumeLayout(false);

		}
		#endregion
	}
}
