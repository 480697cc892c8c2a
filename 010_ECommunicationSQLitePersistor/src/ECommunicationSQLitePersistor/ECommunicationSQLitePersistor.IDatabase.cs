/*
 * Declares the storage operations used to persist records for the book of submissions, its
 * attachments, mailboxes, mailbox message infos and messages, and a manifest of string properties.
 * Each record kind has a Set method to store a record and getters that return all records or
 * filtered subsets. Single-record lookups follow the Try pattern, returning a bool and the found
 * record through an out parameter.
 */
using System;
using System.Collections.Generic;
using ECommunication.BookOfSubmissions;
using ECommunication.Mailboxes;

namespace ECommunicationSQLitePersistor
{
    interface IDatabase
    {
        void BookOfSubmissions_Set(IBookOfSubmissionsRecord record);

        IEnumerable<BookOfSubmissionsRecordInfo> BookOfSubmissionInfos_GetAll();

        /// <summary>
        /// Looks up by Guid; the returned bool reports whether the out record was found.
        /// </summary>
        bool BookOfSubmissions_TryGetDetail(Guid guid, out BookOfSubmissionsRecord record);

        bool BookOfSubmissionsRecordInfo_TryGetDetail(Guid guid, out BookOfSubmissionsRecordInfo rec);

        /// <summary>
        /// The first parameter is the manifest property key and p its string value, read back
        /// through Manifest_TryGetValue.
        /// </summary>
        void Manifest_SetValue(string LAST_MESSAGES_DOWNLOAD_TIME_COLUMNNAME, string p);

        void Manifest_Delete(string LAST_MESSAGES_DOWNLOAD_TIME_COLUMNNAME);

        bool Manifest_TryGetValue(string property, out string value);

        void Mailbox_Set(IMailboxRecord record);

        void MailboxMessageInfo_Set(IMailboxMessageInfoRecord record);

        IEnumerable<MailboxRecord> Mailbox_GetAll();

        IEnumerable<MailboxMessageInfoRecord> MailboxMessageInfoRecord_GetAll();

        /// <summary>
        /// A message is stored together with the mailbox record it is passed with.
        /// </summary>
        void MailboxMessage_Set(IMailboxMessageRecord record, IMailboxRecord mr);

        bool MailboxMessage_TryGet(Guid guid, out MailboxMessageRecord record);

        IEnumerable<MailboxMessageRecord> MailboxMessage_GetAll();

        IEnumerable<MailboxMessageRecord> MailboxMessage_GetMsgsForSubmission(string SubmissionId);

        int BookOfSubmissionAttachment_GetCountForSubmission(Guid guid_bookOfSubmissions);

        /// <summary>
        /// Returns counts as ints keyed by Guid in one dictionary.
        /// </summary>
        Dictionary<Guid,int> BookOfSubmissionAttachment_CreateBookOfSubmissionCountPivotTable();

        IEnumerable<BookOfSubmissionAttachmentRecord> BookOfSubmissionAttachment_GetAllForSubmission(Guid guid_bookOfSubmissions);

        void BookOfSubmissionAttachment_Set(BookOfSubmissionAttachmentRecord record);

    }
}
