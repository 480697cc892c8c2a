/*
 * Synchronizes the stored attachments of one submission-book record with an incoming attachment
 * collection, matching items by their Order value. Load reads the current database rows,
 * UpdateWith overwrites matching rows in place, moves unmatched rows into a separate list and adds
 * rows for orders not yet stored, and Save writes the resulting rows back. The calls must run in
 * that order, because UpdateWith works only on what Load fetched.
 */
namespace ECommunicationSQLitePersistor
{
    using ECommunication.BookOfSubmissions;
    using System;
    using System.Collections.Generic;

    class BookOfSumbissionAttachmentsComparer
    {
        List<BookOfSubmissionAttachmentRecord> _dbAttachments;
        List<BookOfSubmissionAttachmentRecord> _deletingAttachments;


        BookOfSumbissionAttachmentsComparer()
        {
            this._dbAttachments = new List<BookOfSubmissionAttachmentRecord>();
            this._deletingAttachments = new List<BookOfSubmissionAttachmentRecord>();
        }
        public BookOfSumbissionAttachmentsComparer(Guid guid_bookOfSubmission)
            : this()
        {
            this.GUID_BookOfSubmissions = guid_bookOfSubmission;
        }

        public Guid GUID_BookOfSubmissions
        {
            get;
            private set;
        }


        internal void Load(IDatabaseManager databaseManager)
        {
            // Both lists are cleared so that a repeated Load starts again from only the rows
            // currently stored for GUID_BookOfSubmissions.
            this._deletingAttachments.Clear();
            this._dbAttachments.Clear();

            foreach (BookOfSubmissionAttachmentRecord dbAttach in databaseManager.BookOfSubmissionAttachment_GetAllForSubmission(this.GUID_BookOfSubmissions))
            {
                this._dbAttachments.Add(dbAttach);
            }
        }

        internal void UpdateWith(IBookOfSubmissionAttachments bookOfSubmissionAttachments)
        {
            #region 1. remove
            // The loop runs backwards so that RemoveAt(i) does not shift the indices still to be
            // visited.
            for (int i = this._dbAttachments.Count - 1; i >= 0; i--)
            {
                BookOfSubmissionAttachmentRecord dbAttach = this._dbAttachments[i];

                bool found = false;
                for (int j = 0; j < bookOfSubmissionAttachments.Count; j++)
                {
                    IBookOfSubmissionAttachment bosAttach = bookOfSubmissionAttachments[j];
                    // Matching uses Order alone; the first incoming attachment with the same Order
                    // wins, and later duplicates are not looked at.
                    if (bosAttach.Order == dbAttach.Order)
                    {
                        dbAttach.Name = bosAttach.Name;
                        dbAttach.Content = bosAttach.Content;
                        dbAttach.HasAlreadyBeenSent = bosAttach.HasAlreadyBeenSent;
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    this._deletingAttachments.Add(this._dbAttachments[i]);
                    this._dbAttachments.RemoveAt(i);
                }
            }
            #endregion

            #region 2. update, add
            // After the removal pass every kept row matches some incoming order, so new rows can
            // exist only when the incoming count is larger. Example: stored orders 1,2,3 and
            // incoming 2,3,4 leave rows 2 and 3, so 3 > 2 and order 4 is added.
            if (bookOfSubmissionAttachments.Count > this._dbAttachments.Count)
            {
                for (int j = 0; j < bookOfSubmissionAttachments.Count; j++)
                {
                    IBookOfSubmissionAttachment bosAttach = bookOfSubmissionAttachments[j];
                    if (!this._dbAttachments.Exists(delegate(BookOfSubmissionAttachmentRecord X) { return X.Order == bosAttach.Order; }))
                    {
                        this._dbAttachments.Add(new BookOfSubmissionAttachmentRecord()
                        {
                            GUID_BookOfSubmissions = this.GUID_BookOfSubmissions,
                            Order = bosAttach.Order,
                            Name = bosAttach.Name,
                            Content = bosAttach.Content,
                            HasAlreadyBeenSent = bosAttach.HasAlreadyBeenSent
                        });
                    }
                }
            }
            #endregion
        }

        internal void Save(IDatabaseManager databaseManager)
        {
            // Writes every kept and newly created row; the separate list of unmatched rows is not
            // used here.
            foreach (BookOfSubmissionAttachmentRecord attach in this._dbAttachments)
            {
                databaseManager.BookOfSubmissionAttachment_Set(attach);
            }
        }
    }
}
