/*
 * Declares the COM-visible submission request. It holds invoice header fields for the Hcp* and
 * Hic* parties, flags recording whether KDAVKA was already sent and whether either batch was
 * suppressed by the user, and the batch and attachment content. KDAVKA content can be set from a
 * file, a COM stream, a .NET stream or a string. Invoice items and per-batch totals are added one
 * call at a time. Validate returns a result object, and ValidateToXMLStream writes the result into
 * a caller's stream.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using VALVIVEX.Tools.ValidationSupport;
using VALVIVEX.Tools.XML;
using IStream = System.Runtime.InteropServices.ComTypes.IStream;

namespace ECommunication
{
    /// <summary>
    /// Pozadavek na podani (COM): hlavicka faktury, KDAVKA, FDAVKA a prilohy.
    /// </summary>
    [ComVisible(true)]
    [Guid("A6D8B0C2-4E7F-4AB1-9D5C-7F9B1D3E6A80")]
    public interface ISubmissionRequest
    {
        /// <summary>
        /// These flags have setters as well as getters, so a caller can carry an earlier sending
        /// state into a new request.
        /// </summary>
        bool KDavkaHasAlreadyBeenSent { get; set; }
        bool KDavkaSendingSuppressedByUser { get; set; }
        bool FDavkaSendingSuppressedByUser { get; set; }
        string SubmissionID { get; set; }
        string FDavkaContent { get; set; }
        SubmissionTypeEnum SubmissionType { get; set; }
        string InvoiceNumber { get; set; }
        InvoiceType InvoiceType { get; set; }
        DateTime DateOfIssue { get; set; }
        DateTime DateOfDispatch { get; set; }
        DateTime DateOfMaturity { get; set; }
        DateTime DateOfSupply { get; set; }
        DateTime PeriodFrom { get; set; }
        DateTime PeriodTo { get; set; }
        decimal TotalSum { get; set; }
        decimal FinKapitace { get; set; }
        string HcpCode { get; set; }
        string FICZ { get; set; }
        string HcpOrgNum { get; set; }
        string FICOX { get; set; }
        string HcpAccountNumber { get; set; }
        string HcpAccountPrefix { get; set; }
        string HcpAccountBankCode { get; set; }
        string HcpSpecSymbol { get; set; }
        string HcpEmail { get; set; }
        string HcpName { get; set; }
        string HcpStreet { get; set; }
        string HcpCity { get; set; }
        string HcpZipCode { get; set; }
        string HcpPersonName { get; set; }
        string HicCode { get; set; }
        string HicName { get; set; }
        string HicStreet { get; set; }
        string HicCity { get; set; }
        string HicZipCode { get; set; }
        string FPOB { get; set; }
        string RTYP { get; set; }
        int VDPOJ { get; set; }
        string VDPECE { get; set; }
        string ZUHR { get; set; }
        string ZTPECE { get; set; }
        string UserDescription { get; set; }

        string CreateFDavka();
        /// <summary>
        /// The three byte-based KDAVKA setters take a code page because their content must be
        /// decoded to text. The string overload receives text already decoded, so it takes only
        /// processContent.
        /// </summary>
        void SetKdavkaContentFromFile(string filePath, bool processContent, int codePage);
        void SetKdavkaContentFromComStream(IStream stream, bool processContent, int codePage);
        void SetKdavkaContentFromStream(Stream stream, bool processContent, int codePage);
        void SetKdavkaContent(string content, bool processContent);
        IXmlPersist GetPersistor();
        /// <summary>
        /// Each call adds one invoice item; batchNum ties the item to a batch, and month and year
        /// are passed as separate ints rather than as a date.
        /// </summary>
        void AddInvoiceItem(int batchNum, string type, int month, int year, decimal price, int body, int duhr);
        /// <summary>
        /// Reports problems as a returned code instead of an exception.
        /// GetAddTotalSumForBatchErrorMessage turns that code into readable text for COM callers.
        /// </summary>
        AddTotalSumForBatchErrorCode AddTotalSumForBatch(int batchNumber, decimal totalSum);
        string GetAddTotalSumForBatchErrorMessage(AddTotalSumForBatchErrorCode errCode);
        /// <summary>
        /// hasAlreadyBeenSent is supplied by the caller here, while AddAttachmentFromFile takes
        /// only a path and reads the file itself.
        /// </summary>
        void AddAttachment(string zipFileName, byte[] zipContent, bool hasAlreadyBeenSent);
        void AddAttachmentFromFile(string fullFileName);
        IValidationResult Validate();
        /// <summary>
        /// The COM-friendly counterpart of Validate: it returns only the result enum and writes the
        /// detail into the caller's IStream.
        /// </summary>
        ValidationResultEnum ValidateToXMLStream(IStream stream);
    }
}
