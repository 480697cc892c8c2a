using System;
using System.Runtime.InteropServices;
using Sollaza.EDavkyPersistence.BookOfSubmissions;

namespace ECommunication.BookOfSubmissions
{
    /// <summary>
    /// One record of the book of submissions.
    /// </summary>
    [ComVisible(true), Guid("870A34A5-2B60-4e47-9DF4-04CB3C8A9C1B")]
    public interface IBookOfSubmissionsRecord
    {
        /// <summary>
        /// Date and time when this record was created.
        /// </summary>
        DateTime Created { get; }

        /// <summary>
        /// Name of application/user which created this record.
        /// </summary>
        String Creator { get; set; }

        /// <summary>
        /// Form content. Should be not empty only for state <c>SubmissionStateEnum.ReadyToSend</c>
        /// </summary>
        String FDavkaContent { get; set; }

        /// <summary>
        /// ID of the health care provider.
        /// </summary>
        String HCPCode { get; set; }

        /// <summary>
        ///  Name of health care provider.
        /// </summary>
        String HCPPersonName { get; set; }

        /// <summary>
        /// Code allocated to the Health Care Insurer by the Ministry of Health.
        /// Contains the identification data of the HealthCareceInsurer. The element represents in a specific way
        /// identification data of the VJ, for example IČZ of  VJ or VrID, if VJ does not have IČZ.
        /// It is not necessary to wrap individual databases in the element separately. The VrID represents in a unique way
        /// the identification data of the health care insurer because it is composed of the names of both element items. A pure VrID constructed
        /// in this way must be sent in the VzajomneStvrdenie/VrIDNAROK element.
        /// </summary>
        String HICCode { get; set; }

        /// <summary>
        /// Value of tag InvoiceNumber in <c>Request property</c> with whitespaces trimmed, when tag InvoiceNumber wasn't found empty string or <c>null</c> is returned.
        /// </summary>
        String InvoiceNumber { get; set;}

        /// <summary>
        /// K-Davka file.
        /// </summary>
        String KDavkaContent { get; set; }

        /// <summary>
        /// Period from.
        /// </summary>
        DateTime PeriodFrom { get; set; }

        /// <summary>
        /// Period to.
        /// </summary>
        DateTime PeriodTo { get; set; }

        /// <summary>
        /// Validation protocol.
        /// </summary>
        string Protocol { get; set; }

        /// <summary>
        /// Request xml.
        /// </summary>
        string Request { get; set; }

        /// <summary>
        /// Type of request.
        /// </summary>
        SubmissionTypeEnum RequestType { get; set; }

        /// <summary>
        /// Date and time when the packet was sent.
        /// </summary>
        DateTime SentDate { get; }

        /// <summary>
        /// Server response.
        /// </summary>
        byte[] ServerResponse { get; }

        /// <summary>
        /// State of this record.
        /// </summary>
        SubmissionStateEnum State { get; set; }

        /// <summary>
        /// Submission ID, from the server. Should be not empty only for state <c>SubmissionStateEnum.SentOK</c>.
        /// </summary>
        string SubmissionID { get; }

        /// <summary>
        /// Total sum for the health care billing forms.
        /// </summary>
        decimal TotalSum
        {
            // Across COM, TotalSum travels as CURRENCY, a 64-bit integer scaled by 10,000. It
            // therefore keeps four decimal places: 12.34567 arrives as 12.3457. Its range is about
            // plus or minus 922 trillion, so larger decimals cannot be marshalled. The persistence
            // layer maps Decimal to the PostgreSQL money type.
            [return: MarshalAs(UnmanagedType.Currency)]
            get;
            // The setter uses the same CURRENCY marshalling as the getter, so values written from
            // COM clients are already limited to four decimal places.
            [param: MarshalAs(UnmanagedType.Currency)]
            set;
        }

        /// <summary>
        /// Unique ID of the record.
        /// </summary>
        string UniqueID { get;}

        /// <summary>
        /// For storing user specific descriptions like form name.
        /// </summary>
        String UserDescription {get;set;}

        ///<summary>
        /// Sets the response infomation provided by the server.
        ///</summary>
        ///<param name="sentDate">Date when multipart was sent</param>
        ///<param name="submissionID">Submission ID - Server response.</param>
        ///<param name="serverResponse">Server response - Request spec: v.2.34_FD.doc chapter 6.17 MessageValidationResult</param>
        ///<param name="state">State to allocate client side resend logic</param>
        void SetServerResponse(DateTime sentDate, string submissionID, byte[] serverResponse, SubmissionStateEnum state);
    }

}
