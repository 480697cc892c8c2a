using System;
using System.Runtime.InteropServices;

namespace ECommunication.BookOfSubmissions
{
    /// <summary>
    /// Represents info of book of submissions record.
    /// </summary>
    [ComVisible(true)]
    [Guid("696BEBB0-6668-4989-BE95-DAF7BC70869D")]
    public interface IBookOfSubmissionsRecordInfo
    {
        /// <summary>
        /// Read-only summary of IBookOfSubmissionsRecord used for listings, without the attachment
        /// content or the batch text.
        /// </summary>
        string UniqueID { get; }
        DateTime Created { get; }
        string Creator { get; }
        string SubmissionID { get; }
        string InvoiceNumber { get; } // ident z e-FDavka
        DateTime PeriodFrom { get; }
        DateTime PeriodTo { get; }
        decimal TotalSum { [return: MarshalAs(UnmanagedType.Currency)] get; }
        string HCPCode { get; }
        string HICCode { get; }
        SubmissionTypeEnum RequestType { get; }
        string HCPPersonName { get; }
        DateTime SentDate { get; }
        SubmissionStateEnum State { get; }

        /// <summary>
        /// Server response messages that belong to this record.
        /// </summary>
        IBookOfSubmissionMessages Messages { get; }

        string UserDescription { get; }

        /// <summary>
        /// Gets the number of attachments related to this record.
        /// </summary>
        int AttachmentsCount { get; }
    }
}
