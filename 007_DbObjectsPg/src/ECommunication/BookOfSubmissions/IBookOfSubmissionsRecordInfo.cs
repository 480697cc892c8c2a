using System;
using System.Runtime.InteropServices;
using Sollaza.EDavkyPersistence.BookOfSubmissions;

namespace ECommunication.BookOfSubmissions
{
    /// <summary>
    /// Information about form/billing which was sent in one submission packet.
    /// </summary>
    [ComVisible(true), Guid("696BEBB0-6668-4989-BE95-DAF7BC70869D")]
    public interface IBookOfSubmissionsRecordInfo
    {
        /// <summary>
        /// Date and time when the record was created.
        /// </summary>
        DateTime Created { get; }

        /// <summary>
        /// Name of application/user which created the record.
        /// </summary>
        String Creator { get; }

        /// <summary>
        /// ID - Communication client who sent the packet (is coded in one of the forms in packet) by parties (recipients).
        /// Every participating client assigned by NCIS obtains his unique code which enables routing of data
        /// in the General Health Insurance System.
        /// </summary>
        String HCPCode { get; }

        /// <summary>
        /// Name of health care provider.
        /// </summary>
        String HCPPersonName { get; }
        
        /// <summary>
        /// ID - Code allocated to the Health Care Insurer by the Ministry of Health.
        /// Contains the identification data of the HealthCareceInsurer. The element represents in a specific way
        /// identification data of the VJ, for example IČZ of  VJ or VrID, if VJ does not have IČZ.
        /// It is not necessary to wrap individual databases in the element separately. The VrID represents in a unique way
        /// the identification data of the health care insurer because it is composed of the names of both element items. A pure VrID constructed
        /// in this way must be sent in the VzajomneStvrdenie/VrIDNAROK element.
        /// </summary>
        String HICCode { get; }

        /// <summary>
        /// Number of the document that was sent.
        /// Invoice number, file name of kdavka.
        /// </summary>
        string InvoiceNumber { get; }

        /// <summary>
        /// Messages of this form.
        /// </summary>
        IBookOfSubmissionMessages Messages { get; }

        /// <summary>
        /// Period from.
        /// </summary>
        DateTime PeriodFrom { get; }

        /// <summary>
        /// Period to.
        /// </summary>
        DateTime PeriodTo { get; }

        /// <summary>
        /// Type of request.
        /// </summary>
        SubmissionTypeEnum RequestType { get; }

        /// <summary>
        /// Date and time when the packet was sent.
        /// </summary>
        DateTime SentDate { get; }

        /// <summary>
        /// State of the record.
        /// </summary>
        SubmissionStateEnum State { get; }

        /// <summary>
        /// Submission ID - Server response.
        /// </summary>
        String SubmissionID { get; }

        /// <summary>
        /// Total sum for the health care billing forms.
        /// </summary>
        decimal TotalSum
        {
            // Read-only here, but it uses the same CURRENCY marshalling as
            // IBookOfSubmissionsRecord.TotalSum, so four decimal places and the same range apply.
            [return: MarshalAs(UnmanagedType.Currency)]
            get;
        }

        /// <summary>
        /// Unique identifier.
        /// </summary>
        String UniqueID { get; }

        /// <summary>
        /// For storing user specific descriptions like form name.
        /// </summary>
        String UserDescription {get;}
    }

    /// <summary>
    /// The result of the status and selector overload of LoadInfoRecords. Items holds the main
    /// result set; AdditionalItems is returned alongside it as a separate array.
    /// </summary>
    public interface IBosInfoList
    {
        /// <summary>
        /// The main set of record infos matching the requested status.
        /// </summary>
        IBookOfSubmissionsRecordInfo[] Items { get; }
        IBookOfSubmissionsRecordInfo[] AdditionalItems { get; }
    }
}
