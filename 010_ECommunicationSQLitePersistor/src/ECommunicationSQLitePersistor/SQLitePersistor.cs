/*
 * Declares the table names and column enums that the database code uses, plus an IPersistor that
 * hands out adaptors over one EDavkyCli connection. Enum member names serve as column names
 * through ToString, Enum.GetNames and Enum.Parse.
 */
using ECommunication;
using ECommunication.BookOfSubmissions;
using ECommunication.eDavky;
using ECommunication.Mailboxes;
using MSQL;
using System;

namespace ECommunicationSQLitePersistor {
	class BookOfSubmissionsPersistorWithPagedGrid:ECommunication.IPersistor {
		ECommunication.eDavky.EDavkyCli edavkyConnection;
		public BookOfSubmissionsPersistorWithPagedGrid(ECommunication.eDavky.EDavkyCli bookOfSubmissionsPersistor2) {
			edavkyConnection =  bookOfSubmissionsPersistor2;
		}
		/// <summary>
		/// Each get builds a new adaptor around the same connection.
		/// </summary>
		public IBookOfSubmissionsPersistor BookOfSubmissionsPersistor {
			get { return new BookOfSubmissionsPersistor2Adaptor( edavkyConnection); }
		}

		public IMailboxMessagePersistor MailboxMessagePersistor {
			get { return new MailboxMessagePersistor2Adaptor(edavkyConnection); }
		}
		/// <summary>
		/// Does nothing; the connection string is ignored.
		/// </summary>
		public void Initialize(String connectionString) { }
	}
	/// <summary>
	/// Member names must spell the column names exactly. For MailboxColumns, MailboxMessageColumns
	/// and ManifectColumns, whose names are read with Enum.GetNames, declaration order also fixes
	/// which value goes into which column.
	/// </summary>
	class Schema {
		public const String MAILBOX_TABLE_NAME = "Mailbox";
		public const String MANIFEST_TABLE_NAME = "manifest";
		public const String MAILBOXMESSAGE_TABLE_NAME = "MailboxMessage";
		public const String BOOKOFSUBMISSIONS_TABLE_NAME = "BookOfSubmissions";
		public const String BOOKOFSUBMISSIONATTACHMENT_TABLE_NAME = "BookOfSubmissionAttachment";

		internal enum BookOfSubmissionAttachmentColumns {
			GUID, GUID_BookOfSubmissions, Name, MyOrder, HasAlreadyBeenSent, Content
		}
		internal enum BookOfSubmissionsColumns {
			GUID, Created, SubmissionID, InvoiceNumber, HCPCode, HICCode, RequestType, UserName, SentDate, State, 
			KDavkaContent, FDavkaContent, ServerResponse, Protocol, Request,
			PeriodFrom, PeriodTo, TotalSum, Creator, UserDescription
		}
		internal enum MailboxColumns {
			GUID, MailboxID, HICCode, Name, Description
		}
		internal enum MailboxMessageColumns {
			GUID, Created, GUID_Mailbox, MessageID, Delivered, HasAttachments, IsNew, IsRead, IsDeleted,
			SubmissionID, Creator, Text, Notice,Rawbytes
		}
		public enum ManifectColumns {
			property, value
		}
	}

}
