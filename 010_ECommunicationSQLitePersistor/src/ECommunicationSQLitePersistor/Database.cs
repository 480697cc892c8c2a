/*
 * Reads and writes the submission book, its attachments, mailboxes, mailbox messages and a
 * property/value manifest through an ISqlClient, for one database name and server address fixed at
 * construction. Single-row lookups and writes open a Mounter in a using block around the provider
 * call, so it is disposed even when the call throws. Table-wide and filtered reads go through
 * PersistorTools.ReadTable inside iterators, so no query runs until the caller enumerates, and
 * each enumeration reads again. A column map turns arrays into records: its Columns fix the order
 * of the value array, and its indexer gives the slot of a named column.
 */
using ECommunication.BookOfSubmissions;
using ECommunication.Mailboxes;
using MSQL;
using System;
using System.Collections.Generic;

namespace ECommunicationSQLitePersistor {
	/// <summary>
	/// Every method uses the same provider, database name and server address, so one instance
	/// serves one database.
	/// </summary>
	class Database:IDatabase {

		#region private members

		private string _database;
		private string _serverAddress;
		private ISqlClient provider;
		#endregion
		/// <summary>
		/// Throws ArgumentNullException for a null provider and also for a null or empty server
		/// address or database name; the provider is checked first.
		/// </summary>
		public Database(string database, string serverAddress, ISqlClient provider) {

			if (provider == null) throw new System.ArgumentNullException("provider");
			if (String.IsNullOrEmpty(serverAddress)) throw new System.ArgumentNullException("serverAddress");
			if (String.IsNullOrEmpty(database)) throw new System.ArgumentNullException("database");

			_database = database;
			this.provider = provider;
			_serverAddress = serverAddress;

		}
		/// <summary>
		/// Lazy: map.Columns tells ReadTable which columns to fetch, and each returned field array
		/// is filled into a new record through the same map, so column order and field order line
		/// up.
		/// </summary>
		public IEnumerable<BookOfSubmissionsRecordInfo> BookOfSubmissionInfos_GetAll() {
			var map = BookOfSubmissionsRecordInfo.CreateMap();
			foreach (var fields in PersistorTools.ReadTable(_database, _serverAddress, 
				Schema.BOOKOFSUBMISSIONS_TABLE_NAME, map.Columns, provider)) {

				var bosib = new BookOfSubmissionsRecordInfo();
				bosib.Fill(map, fields);
				yield return bosib;
			}
		}
		public IEnumerable<MailboxMessageRecord> MailboxMessage_GetAll() {

			var map = MailboxMessageRecord.CreateMap();
			foreach (var fields in PersistorTools.ReadTable(_database, _serverAddress,
				Schema.MAILBOXMESSAGE_TABLE_NAME, map.Columns, provider)) {

				var msg = new MailboxMessageRecord();
				msg.Fill(map, fields);
				yield return msg;
			}
		}
		/// <summary>
		/// Reads the MailboxMessage table, like MailboxMessage_GetAll, but through the info
		/// record's map, so the columns fetched are those that map names.
		/// </summary>
		public IEnumerable<MailboxMessageInfoRecord> MailboxMessageInfoRecord_GetAll() {

			var map = MailboxMessageInfoRecord.CreateMap();
			foreach (var fields in PersistorTools.ReadTable(_database, _serverAddress, 
				Schema.MAILBOXMESSAGE_TABLE_NAME, map.Columns, provider)) {

				var msg = new MailboxMessageInfoRecord();
				msg.Fill(map, fields);
				yield return msg;
			}
		}
		public IEnumerable<MailboxRecord> Mailbox_GetAll() {

			var map = MailboxRecord.CreateMap();
			foreach (var fields in PersistorTools.ReadTable(_database, _serverAddress,
				Schema.MAILBOX_TABLE_NAME, map.Columns, provider)) {

				var mb = new MailboxRecord();
				mb.Fill(map, fields);
				yield return mb;
			}
		}
		/// <summary>
		/// Builds a key-only row: the value array has one slot per map column, all null except the
		/// GUID slot found through the map (if GUID were the first name, slot 0). provider.Get
		/// takes the array by ref, and only when it returns true is the array, as it stands after
		/// the call, filled into a new record; otherwise the out record is null.
		/// </summary>
		public bool MailboxMessage_TryGet(Guid uniqueID, out MailboxMessageRecord record) {
			var retVal = false;
			var map = MailboxMessageRecord.CreateMap();
			var values = new object[map.Columns.Length];
			values[map[Schema.MailboxMessageColumns.GUID]] = uniqueID;
			using (new Mounter(provider, _database, _serverAddress)) {
				retVal = provider.Get(_database, Schema.MAILBOXMESSAGE_TABLE_NAME,
					map.Columns, ref values);
				if (retVal) {
					record = new MailboxMessageRecord();
					record.Fill(map, values);
				} else {
					record = null;
				}
			}
			return retVal;
		}
		/// <summary>
		/// Loads the row by GUID the same way as MailboxMessage_TryGet, then, only when it is
		/// found, adds every attachment whose parent GUID is record.GUID and sorts them by order.
		/// </summary>
		public bool BookOfSubmissions_TryGetDetail(Guid guid, out BookOfSubmissionsRecord record) {
			var retVal = false;
			record = null;
			var map = BookOfSubmissionsRecord.CreateMap();
			var values = new object[map.Columns.Length];
			values[map[Schema.BookOfSubmissionsColumns.GUID]] = guid;
			using (new Mounter(provider, _database, _serverAddress)) {
				retVal = provider.Get(_database, Schema.BOOKOFSUBMISSIONS_TABLE_NAME,
					map.Columns, ref values);
				if (retVal) {
					record = new BookOfSubmissionsRecord();
					record.Fill(map, values);
				}
			}
			// Attachments are read after the using block has ended, through a separate ReadTable
			// enumeration.
			if (retVal) {
				foreach(var f in BookOfSubmissionAttachment_GetAllForSubmission(record.GUID)) {
					record.Attachments.AddAttachment(f);
				}
				record.SortAttachmentsByOrder();
			}
			return retVal;

		}
		public void BookOfSubmissions_Set(IBookOfSubmissionsRecord record) {

			// cols and vals are parallel: the name at each index is written with the value at the
			// same index, so a new column has to go into both arrays at the same position. This
			// order is independent of the enum's declaration order.
			var cols = new[] {
						Schema.BookOfSubmissionsColumns.GUID.ToString(), Schema.BookOfSubmissionsColumns.Created.ToString(),
						Schema.BookOfSubmissionsColumns.HCPCode.ToString(), Schema.BookOfSubmissionsColumns.HICCode.ToString(),
						Schema.BookOfSubmissionsColumns.RequestType.ToString(), Schema.BookOfSubmissionsColumns.State.ToString(),
						Schema.BookOfSubmissionsColumns.SubmissionID.ToString(), Schema.BookOfSubmissionsColumns.InvoiceNumber.ToString(),
						Schema.BookOfSubmissionsColumns.UserName.ToString(), Schema.BookOfSubmissionsColumns.SentDate.ToString(),
						Schema.BookOfSubmissionsColumns.KDavkaContent.ToString(),
						Schema.BookOfSubmissionsColumns.FDavkaContent.ToString(), 
						Schema.BookOfSubmissionsColumns.ServerResponse.ToString(), 
						Schema.BookOfSubmissionsColumns.Protocol.ToString(), 
						Schema.BookOfSubmissionsColumns.Request.ToString(),
						Schema.BookOfSubmissionsColumns.PeriodFrom.ToString(), Schema.BookOfSubmissionsColumns.PeriodTo.ToString(), 
						Schema.BookOfSubmissionsColumns.TotalSum.ToString(), Schema.BookOfSubmissionsColumns.Creator.ToString(), 
						Schema.BookOfSubmissionsColumns.UserDescription.ToString(),
					};
			// Pairs with cols by position: the UserName column receives record.HCPPersonName,
			// RequestType and State are stored as int, and the Guid constructor throws on a
			// malformed UniqueID before anything is written.
			var vals = new object[] { new Guid(record.UniqueID), record.Created, record.HCPCode, record.HICCode, 
				(int)record.RequestType, (int)record.State, record.SubmissionID, record.InvoiceNumber, 
				record.HCPPersonName, record.SentDate, record.KDavkaContent, record.FDavkaContent, record.ServerResponse,record.Protocol, 
				record.Request, record.PeriodFrom, record.PeriodTo, record.TotalSum, record.Creator, 
				record.UserDescription};
			using (new Mounter(provider, _database, _serverAddress)) {
				provider.Set(_database, Schema.BOOKOFSUBMISSIONS_TABLE_NAME, cols, vals);

			}

		}

		/// <summary>
		/// Filters on GUID_BookOfSubmissions: the filter list names only that column, and its value
		/// sits in that column's map slot within an otherwise null array.
		/// </summary>
		public IEnumerable<BookOfSubmissionAttachmentRecord> BookOfSubmissionAttachment_GetAllForSubmission(Guid guid_bookOfSubmissions) {
			
			var map = BookOfSubmissionAttachmentRecord.CreateMap();
			var values = new object[map.Columns.Length];
			values[map[Schema.BookOfSubmissionAttachmentColumns.GUID_BookOfSubmissions]] = guid_bookOfSubmissions;
			foreach (var fields in PersistorTools.ReadTable(_database, _serverAddress,
				Schema.BOOKOFSUBMISSIONATTACHMENT_TABLE_NAME, map.Columns, provider,
				new[] { Schema.BookOfSubmissionAttachmentColumns.GUID_BookOfSubmissions.ToString() }, values)) {

				var r = new BookOfSubmissionAttachmentRecord();
				r.Fill(map, fields);
				yield return r;
			}
		}
		/// <summary>
		/// Counts by enumerating every matching row read through the count map; a submission with
		/// no attachments gives 0.
		/// </summary>
		public int BookOfSubmissionAttachment_GetCountForSubmission(Guid guid_bookOfSubmissions) {
			var retVal = 0;
			var map = BookOfSubmissionAttachmentRecord.CreateMapForCount();
			var values = new object[map.Columns.Length];
			values[map[Schema.BookOfSubmissionAttachmentColumns.GUID_BookOfSubmissions]] = guid_bookOfSubmissions;
			foreach (var fields in PersistorTools.ReadTable(_database, _serverAddress,
				Schema.BOOKOFSUBMISSIONATTACHMENT_TABLE_NAME, map.Columns, provider,
				new[] { Schema.BookOfSubmissionAttachmentColumns.GUID_BookOfSubmissions.ToString() }, values)) {

				retVal++;
			}
			return retVal;
		}
		/// <summary>
		/// Passes no filter columns and an all-null value array, so the whole attachment table is
		/// read, and counts rows per parent submission GUID; rows with parents A, A, B give {A: 2,
		/// B: 1}. A submission with no attachments has no key at all rather than an entry of zero.
		/// </summary>
		public Dictionary<Guid, int> BookOfSubmissionAttachment_CreateBookOfSubmissionCountPivotTable() {
			var dict = new Dictionary<Guid, int>();
			var map = BookOfSubmissionAttachmentRecord.CreateMapForCount();
			var values = new object[map.Columns.Length];
			foreach (var fields in PersistorTools.ReadTable(_database, _serverAddress,
				Schema.BOOKOFSUBMISSIONATTACHMENT_TABLE_NAME, map.Columns, provider,
				null, values)) {

				// The unboxing cast throws if the field is null or is not a boxed Guid.
				var gu_b_s = (Guid)fields[map[Schema.BookOfSubmissionAttachmentColumns.GUID_BookOfSubmissions]];

				if (dict.ContainsKey(gu_b_s)) {
					dict[gu_b_s]++;
				} else {
					dict.Add(gu_b_s, 1);
				}
			}

			return dict;
		}
		/// <summary>
		/// Same key-only lookup as the other TryGet methods, against the attachment table; record
		/// stays null when nothing is found.
		/// </summary>
		public bool BookOfSubmissionAttachment_TryGetDetail(Guid guid, out BookOfSubmissionAttachmentRecord record) {
			var retVal = false;
			record = null;
			var map = BookOfSubmissionAttachmentRecord.CreateMap();
			var values = new object[map.Columns.Length];
			values[map[Schema.BookOfSubmissionAttachmentColumns.GUID]] = guid;
			using (new Mounter(provider, _database, _serverAddress)) {
				retVal = provider.Get(_database, Schema.BOOKOFSUBMISSIONATTACHMENT_TABLE_NAME,
					map.Columns, ref values);
				if (retVal) {
					record = new BookOfSubmissionAttachmentRecord();
					record.Fill(map, values);
				}
			}
			return retVal;

		}
		/// <summary>
		/// Writes all six attachment columns by position; record.Order goes into the MyOrder
		/// column.
		/// </summary>
		public void BookOfSubmissionAttachment_Set(BookOfSubmissionAttachmentRecord record) {

			var cols = new[] {
						Schema.BookOfSubmissionAttachmentColumns.GUID.ToString(),
						Schema.BookOfSubmissionAttachmentColumns.GUID_BookOfSubmissions.ToString(),
						Schema.BookOfSubmissionAttachmentColumns.MyOrder.ToString(),
						Schema.BookOfSubmissionAttachmentColumns.HasAlreadyBeenSent.ToString(),
						Schema.BookOfSubmissionAttachmentColumns.Name.ToString(), Schema.BookOfSubmissionAttachmentColumns.Content.ToString()
					};
			var vals = new object[] {
				record.GUID, record.GUID_BookOfSubmissions, record.Order,
				record.HasAlreadyBeenSent, record.Name, record.Content
			};
			using (new Mounter(provider, _database, _serverAddress)) {
				provider.Set(_database, Schema.BOOKOFSUBMISSIONATTACHMENT_TABLE_NAME, cols, vals);

			}

		}
		public void Manifest_SetValue(String propetry, String value) {
			// Column names come from the enum in declaration order, property then value, which
			// matches the order of vals; reordering the enum would swap the two.
			var cols = System.Enum.GetNames(typeof(Schema.ManifectColumns));
			var vals = new object[] { propetry, value };
			using (new Mounter(provider, _database, _serverAddress)) {
				provider.Set(_database, Schema.MANIFEST_TABLE_NAME, cols, vals);
			}
		}
		public void Mailbox_Set(IMailboxRecord record) {
			// Enum.GetNames yields GUID, MailboxID, HICCode, Name, Description in declaration
			// order, matching vals one to one.
			var cols = System.Enum.GetNames(typeof(Schema.MailboxColumns));
			var vals = new object[] { new Guid(record.UniqueID), record.MailboxID, record.HICCode, record.Name, record.Description };
			using (new Mounter(provider, _database, _serverAddress)) {
				provider.Set(_database, Schema.MAILBOX_TABLE_NAME, cols, vals);
			}
		}
		public void MailboxMessageInfo_Set(IMailboxMessageInfoRecord record) {
			// Passes only the key and the three flag columns to Set, not the full message column
			// list.
			var cols = new[] { Schema.MailboxMessageColumns.GUID.ToString(), Schema.MailboxMessageColumns.IsNew.ToString(), 
				Schema.MailboxMessageColumns.IsRead.ToString(), Schema.MailboxMessageColumns.IsDeleted.ToString() };

			var vals = new object[] { new Guid(record.UniqueID), record.IsNew, record.IsRead, record.IsDeleted };
			using (new Mounter(provider, _database, _serverAddress)) {
				provider.Set(_database, Schema.MAILBOXMESSAGE_TABLE_NAME, cols, vals);
			}
		}
		public void MailboxMessage_Set(IMailboxMessageRecord record, IMailboxRecord mr) {
			// All fourteen enum names, in declaration order, pair with the fourteen values below,
			// so the enum and this array must change together; GUID_Mailbox is taken from the
			// mailbox record mr.
			var cols = Enum.GetNames(typeof(Schema.MailboxMessageColumns));
			var vals = new object[] {  new Guid(record.UniqueID), record.Created, new Guid(mr.UniqueID), record.MessageID, 
				record.Delivered, record.HasAttachments, record.IsNew, record.IsRead, record.IsDeleted, 
				record.SubmissionID, record.Creator, record.Text, record.Notice,record.RawBytes  };
			using (new Mounter(provider, _database, _serverAddress)) {
				provider.Set(_database, Schema.MAILBOXMESSAGE_TABLE_NAME, cols, vals);
			}
		}

		public void Manifest_Delete(string property) {
			// Deletes by the property column only.
			var cols = new String[] { Schema.ManifectColumns.property.ToString() };
			var vals = new object[] { property };
			using (new Mounter(provider, _database, _serverAddress)) {
				provider.Delete(_database, Schema.MANIFEST_TABLE_NAME, cols, vals);
			}
		}
		/// <summary>
		/// Returns the provider's found flag unchanged; a found row whose value column is null
		/// still returns true, with value set to null.
		/// </summary>
		public bool Manifest_TryGetValue(string property, out string value) {
			var cols = new String[] { Schema.ManifectColumns.property.ToString(), Schema.ManifectColumns.value.ToString() };
			var vals = new object[] { property, null };
			bool retVal;
			using (new Mounter(provider, _database, _serverAddress)) {
				retVal = provider.Get(_database, Schema.MANIFEST_TABLE_NAME, cols, ref vals);
				if (retVal && vals[1] != null) {
					value = vals[1].ToString();
				} else {
					value = null;
				}
			}
			return retVal;
		}

		/// <summary>
		/// Filters on the SubmissionID slot the same way the attachment query filters on its parent
		/// GUID; a null submissionId goes into the array unchanged.
		/// </summary>
		public IEnumerable<MailboxMessageRecord> MailboxMessage_GetMsgsForSubmission(string submissionId) {
			var map = MailboxMessageRecord.CreateMap();
			var values = new object[map.Columns.Length];
			values[map[Schema.MailboxMessageColumns.SubmissionID]] = submissionId;
			foreach (var fields in PersistorTools.ReadTable(_database, _serverAddress,
				Schema.MAILBOXMESSAGE_TABLE_NAME, map.Columns, provider,
				new[] { Schema.MailboxMessageColumns.SubmissionID.ToString() }, values)) {

				var msg = new MailboxMessageRecord();
				msg.Fill(map, fields);
				yield return msg;
			}
		}
		/// <summary>
		/// Same as BookOfSubmissions_TryGetDetail, but it goes through the info map and loads no
		/// attachments.
		/// </summary>
		public bool BookOfSubmissionsRecordInfo_TryGetDetail(Guid guid, out BookOfSubmissionsRecordInfo record) {
			var retVal = false;
			record = null;
			var map = BookOfSubmissionsRecordInfo.CreateMap();
			var values = new object[map.Columns.Length];
			values[map[Schema.BookOfSubmissionsColumns.GUID]] = guid;
			using (new Mounter(provider, _database, _serverAddress)) {
				retVal = provider.Get(_database, Schema.BOOKOFSUBMISSIONS_TABLE_NAME,
					map.Columns, ref values);
				if (retVal) {
					record = new BookOfSubmissionsRecordInfo();
					record.Fill(map, values);
				}
			}
			return retVal;

		}
	}
}
