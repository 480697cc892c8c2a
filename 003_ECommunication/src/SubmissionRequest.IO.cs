/*
 * Loads Kdavka text into a submission request, optionally derives invoice items, billing period
 * and total from its D rows, and converts the request to and from XML. Text arrives by file path,
 * COM stream or .NET stream, and all three routes end in SetKdavkaContent, which keeps the raw
 * text and, on request, appends to Items. ReadXml first resets every property and then assigns
 * values from child elements named after the properties. WriteXml writes those same names and
 * leaves out null and empty values, so a reload keeps the reset defaults. The remaining members
 * pad bank account fields from per-insurer settings, hold attachments in a lazily created book,
 * and run validation.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Resources;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using VALVIVEX.Tools;
using IStream = System.Runtime.InteropServices.ComTypes.IStream;
using VALVIVEX.Tools.Helpers;
using VALVIVEX.Tools.XML;
using VALVIVEX.Tools.Certificates;
using ECommunication.BookOfSubmissions;
using ECommunication.HIFileObjects;
using ECommunication.Properties;
using VALVIVEX.Tools.ValidationSupport;
using VALVIVEX.Tools.ValidationSupport.PropertyValueChecking;

namespace ECommunication
{
    public partial class SubmissionRequest
    {
        /// <summary>
        /// Normalizes the path before opening: a null or blank value throws, environment variables
        /// are expanded, and relative paths are resolved against the current directory. The file is
        /// opened read-only with shared read access and closed once SetKdavkaContentFromStream has
        /// read it all.
        /// </summary>
        public void SetKdavkaContentFromFile(string filePath, bool processContent, int codePage)
        {
            if (filePath == null || (filePath = filePath.Trim()) == string.Empty)
                throw new ArgumentNullException(nameof(filePath));
            // Expansion must come before GetFullPath; otherwise a variable reference would be
            // taken as a literal relative folder name and prefixed with the working directory.
            filePath = Environment.ExpandEnvironmentVariables(filePath);
            filePath = Path.GetFullPath(filePath);
            using (FileStream fs = new FileStream(filePath , FileMode.Open, FileAccess.Read, FileShare.Read))
                SetKdavkaContentFromStream(fs, processContent, codePage);
        }

        /// <summary>
        /// Wraps the COM IStream in a DataStreamFromComStream, which is disposed as soon as
        /// SetKdavkaContentFromStream returns.
        /// </summary>
        public void SetKdavkaContentFromComStream(IStream stream, bool processContent, int codePage)
        {
            if (stream == null)
                throw new ArgumentNullException(nameof(stream));
            using (DataStreamFromComStream ds = new DataStreamFromComStream(stream))
                SetKdavkaContentFromStream(ds, processContent, codePage);
        }

        /// <summary>
        /// Reads the whole stream into one string and passes it to SetKdavkaContent. A negative
        /// codePage selects code page 852; any other value goes to Encoding.GetEncoding, which
        /// throws for a page it does not know. Because byte order mark detection is on, a leading
        /// UTF-8 or UTF-16 mark overrides the chosen encoding.
        /// </summary>
        public void SetKdavkaContentFromStream(Stream stream, bool processContent, int codePage)
        {
            if (stream == null)
                throw new ArgumentNullException(nameof(stream));
            Encoding enc = codePage < 0 ?
                Encoding.GetEncoding(852) : // 852
                Encoding.GetEncoding(codePage);
            string content;
            using (StreamWrapper wrapper = new StreamWrapper(stream))
                using(StreamReader streamReader = new StreamReader(wrapper, encoding: enc, detectEncodingFromByteOrderMarks: true))
                    content = streamReader.ReadToEnd();
            // An empty stream yields an empty string, which SetKdavkaContent rejects with
            // ArgumentNullException.
            SetKdavkaContent(content, processContent);
        }

        /// <summary>
        /// Stores the raw text in _kdavka in every case. Only when processContent is true are the D
        /// rows parsed: one InvoiceItem is appended per row, without clearing Items first, and
        /// TotalSum, PeriodFrom and PeriodTo are recomputed. Null or empty text throws before
        /// anything changes. A bad row throws partway through, after earlier rows were appended and
        /// before _kdavka is updated.
        /// </summary>
        public void SetKdavkaContent(string content, bool processContent)
        {
            if (string.IsNullOrEmpty(content))
                throw new ArgumentNullException(nameof(content));
            if (processContent)
            {
                List<HIRecord> dRecords = HIFileObjects.KDavka.ParseDRowOnly(content);
                // MaxValue and MinValue act as sentinels that the first row always replaces; if
                // there are no D rows they survive, and the existing PeriodFrom and PeriodTo are
                // kept.
                DateTime? periodFrom = DateTime.MaxValue;
                DateTime? periodTo = DateTime.MinValue;
                // TotalSum restarts at zero even when there are no D rows, so an empty row list
                // leaves it at 0 rather than null.
                TotalSum = 0;
                foreach (HIRecord hiRecord in dRecords)
                {
                    // DTYP 80 rows and the RegistrationCards type must go together. A DTYP 80 row
                    // under any other type throws ArgumentException, and so does any other DTYP
                    // under RegistrationCards.
                    if ((hiRecord["DTYP"].Value == "80") && (SubmissionType != SubmissionTypeEnum.RegistrationCards))
                        throw new ArgumentException("DTYP = 80, SubmissionType != RegistrationCards");
                    else if ((hiRecord["DTYP"].Value != "80") && (SubmissionType == SubmissionTypeEnum.RegistrationCards))
                        throw new ArgumentException("DTYP != 80, SubmissionType = RegistrationCards");
                    // DROK and DMES are trimmed and parsed with int.Parse, so a blank or
                    // non-numeric year or month throws FormatException; a month outside 1 to 12
                    // throws later in the DateTime constructor.
                    int year = int.Parse(hiRecord["DROK"].Value.Trim());
                    int month = int.Parse(hiRecord["DMES"].Value.Trim());
                    // A blank DFIN counts as a zero price and adds nothing to TotalSum.
                    decimal price = string.IsNullOrEmpty(hiRecord["DFIN"].Value.Trim()) ? decimal.Zero : HIItem.GetDecimal(hiRecord["DFIN"].Value);
                    // The item type is TYP, CHAR and DTYP joined untrimmed, and a blank DBODY
                    // becomes 0. The last argument is 2 for DTYP 80 rows and 1 otherwise;
                    // CreateFDavkaFVD later writes it as DUHR.
                    Items.Add(new InvoiceItem(
                        HIItem.GetInteger(hiRecord["DCID"].Value.Trim()),
                        hiRecord["TYP"].Value + hiRecord["CHAR"].Value + hiRecord["DTYP"].Value,
                        month,
                        year,
                        price,
                        string.IsNullOrEmpty(hiRecord["DBODY"].Value.Trim()) ? 0 : HIItem.GetInteger(hiRecord["DBODY"].Value),
                        hiRecord["DTYP"].Value.Trim() == "80" ? 2 : 1
                        ));
                    // Each row covers a whole calendar month. The end is found by moving to the
                    // 1st of the next month and stepping back one day, so DMES 2 in a non-leap
                    // year gives the 1st to the 28th.
                    DateTime start = new DateTime(year, month, 1);
                    DateTime end = start.AddMonths(1).AddDays(-1);
                    // Keeps the earliest start and the latest end across rows. Rows for months 3
                    // and 5 of one year give a period from the 1st of month 3 to the 31st of month
                    // 5, even when month 4 has no row.
                    periodFrom = periodFrom < start ? periodFrom : start;
                    periodTo = periodTo > end ? periodTo : end;
                    TotalSum += price;
                }
                if (periodFrom != DateTime.MaxValue)
                    PeriodFrom = periodFrom;
                if (periodTo != DateTime.MinValue)
                    PeriodTo = periodTo;
            }
            // Assigned last, so GetFDavkaType and GetFirstDDPP only see the new text once
            // processing has succeeded.
            _kdavka = content;
        }

        /// <summary>
        /// Each call returns a new XmlPersistor bound to this instance;
        /// CreateSubmissionRequestFromXML loads XML through it.
        /// </summary>
        public IXmlPersist GetPersistor() => new XmlPersistor<SubmissionRequest>(this);

        /// <summary>
        /// Appends without validation and without checking for a repeated batch number; TotalSum
        /// and the period are not recalculated.
        /// </summary>
        public void AddInvoiceItem(int batchNum, string type, int month, int year, decimal price, int body, int duhr)
        {
            Items.Add(new InvoiceItem(batchNum, type, month, year, price, body, duhr));
        }

        /// <summary>
        /// The checks run in a fixed order, so the first rule that fails decides the code: negative
        /// batch number, zero batch number, non-positive sum, no items, then the per-item checks.
        /// Every item carrying the batch number gets TotalPrice. For example, an item for batch 5
        /// with Price 1200 and totalSum 1000 returns TotalSumIsLessThanZUM, while totalSum 1500
        /// sets TotalPrice to 1500 and returns NoError.
        /// </summary>
        public AddTotalSumForBatchErrorCode AddTotalSumForBatch(int batchNumber, decimal totalSum)
        {
            if (batchNumber < 0)
                return AddTotalSumForBatchErrorCode.BatchNumberValueError;
            if (batchNumber == 0)
                return AddTotalSumForBatchErrorCode.BatchNumberIsZero;
            if (totalSum <= 0)
                return AddTotalSumForBatchErrorCode.TotalSumValueError;
            if (Items == null || Items.Count == 0)
                return AddTotalSumForBatchErrorCode.NoBatches;
            // Specifikace nepozadovala, ale provede se kontrola, jestli je v kdavce dana davka pokud ano
            // a je to objednavka, tak se kontroluje jestli je TotalSum > ZUM
            bool batchWasFound = false;
            foreach (InvoiceItem item in Items)
                if (item.BatchNumber == batchNumber)
                {
                    // An item without a price skips the comparison and accepts any positive sum.
                    if (item.Price != null)
                        if (item.Price.Value > totalSum)
                            return AddTotalSumForBatchErrorCode.TotalSumIsLessThanZUM;
                    item.TotalPrice = totalSum;
                    batchWasFound = true;
                }
            // Reached only after all items were scanned; a batch number that no item carries
            // yields BatchNumberNoFound.
            if (!batchWasFound)
                return AddTotalSumForBatchErrorCode.BatchNumberNoFound;
            return AddTotalSumForBatchErrorCode.NoError;
        }

        /// <summary>
        /// Maps each result code to a localized text from Resources. NoError gives an empty string,
        /// and a code with no case here throws NotImplementedException, so each new enum member
        /// needs its own case.
        /// </summary>
        public string GetAddTotalSumForBatchErrorMessage(AddTotalSumForBatchErrorCode errCode)
        {
            switch (errCode)
            {
                case AddTotalSumForBatchErrorCode.NoError:
                    return string.Empty;
                case AddTotalSumForBatchErrorCode.BatchNumberIsZero:
                    return Resources.BATCH_NUMBER_VALUE_IS_ZERO_ERROR_MESSAGE;
                case AddTotalSumForBatchErrorCode.BatchNumberValueError:
                    return Resources.BATCH_NUMBER_VALUE_ERROR_MESSAGE;
                case AddTotalSumForBatchErrorCode.TotalSumValueError:
                    return Resources.TOTAL_SUM_VALUE_ERROR_MESSAGE;
                case AddTotalSumForBatchErrorCode.NoBatches:
                    return Resources.NO_BATCHES_MESSAGE;
                case AddTotalSumForBatchErrorCode.BatchNumberNoFound:
                    return Resources.BATCH_NUMBER_NOT_FOUND_MESSAGE;
                case AddTotalSumForBatchErrorCode.TotalSumIsLessThanZUM:
                    return Resources.TOTAL_SUM_IS_LESS_THAN_ZUM_MESSAGE;
                default:
                    throw new NotImplementedException($"errCode='{errCode.ToString()}'");
            }
        }

        #region IXmlSerializable Members

        /// <summary>
        /// No schema is supplied; reading and writing rely on ReadXml and WriteXml alone.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Expects the reader on, or just before, the request's own element. Every property is
        /// reset first, then each known child element overwrites its property and unknown children
        /// are skipped. On return the reader stands past the request's end tag.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException(nameof(reader));

            XmlNodeType nodeType = reader.MoveToContent();
            if (nodeType != XmlNodeType.Element)
                throw new InvalidDataException(string.Format("Invalid start node type '{0}', name '{1}'.", nodeType, reader.LocalName));

            // Captured before ReadStartElement, because afterwards the reader sits on the first
            // child and no longer reports the parent's emptiness or depth.
            bool isEmptyElement = reader.IsEmptyElement;
            int startingDepth = reader.Depth;

            // Clear variables
            SubmissionType = SubmissionTypeEnum.HealthCareBilling;
            // WriteXml omits null and empty values, so resetting here makes a missing element mean
            // null, VDPOJ 1 or false, rather than whatever an earlier load left behind.
            InvoiceNumber = null;
            InvoiceType = InvoiceType.HealthCareInvoice;
            DateOfIssue = null;
            DateOfDispatch = null;
            DateOfMaturity = null;
            DateOfSupply = null;
            PeriodFrom = null;
            PeriodTo = null;
            TotalSum = null;
            FinKapitace = null;
            HcpCode = null;
            FICZ = null;
            HcpOrgNum = null;
            FICOX = null;
            HcpAccountNumber = null;
            HcpAccountPrefix = null;
            HcpAccountBankCode = null;
            HcpSpecSymbol = null;
            HcpEmail = null;
            HcpName = null;
            HcpStreet = null;
            HcpCity = null;
            HcpZipCode = null;
            HcpPersonName = null;
            HicCode = null;
            HicName = null;
            HicStreet = null;
            HicCity = null;
            HicZipCode = null;
            FPOB = null;
            RTYP = null;
            VDPOJ = 1;
            VDPECE = null;
            ZUHR = null;
            ZTPECE = null;
            KDavkaHasAlreadyBeenSent = false;
            SubmissionID = null;
            UserDescription = null;
            KDavkaSendingSuppressedByUser = false;
            FDavkaSendingSuppressedByUser = false;
            // Emptied because ReadInvoiceItems only appends.
            Items.Clear();

            reader.ReadStartElement(); // Move from StartElement to "child of InSOAP" content
            if (!isEmptyElement)
            {
                // Loops while still inside the request element. The reader is not advanced when it
                // already sits on an element, because ReadElementContentAs calls and Skip leave it
                // on the next sibling, and advancing there would lose that sibling. Text,
                // whitespace and comment nodes are stepped over by Read.
                while (reader.Depth > startingDepth && (reader.NodeType == XmlNodeType.Element || reader.Read()))
                {
                    // A self-closing empty element is skipped, so its property keeps the reset
                    // value instead of becoming an empty string.
                    if (reader.IsEmptyElement)
                    {
                        reader.Skip();
                        continue;
                    }

                    if (reader.NodeType != XmlNodeType.Element)
                        continue;

                    switch (reader.LocalName)
                    {
                        case nameof(SubmissionType):
                            // Enum.Parse is case-sensitive here and throws ArgumentException for a
                            // name not found in SubmissionTypeEnum.
                            SubmissionType = (SubmissionTypeEnum)Enum.Parse(typeof(SubmissionTypeEnum), reader.ReadElementContentAsString());
                            break;
                        case nameof(NewAuthenticationCertificate):
                            // ReadSubtree confines ReadCertificate to this element. Disposing the
                            // subtree reader leaves the outer reader on the element's end tag,
                            // which the loop condition then reads past.
                            using (XmlReader innerReader = reader.ReadSubtree())
                                NewAuthenticationCertificate = ReadCertificate(innerReader);
                            break;
                        case nameof(NewSigningCertificate):
                            using (XmlReader innerReader = reader.ReadSubtree())
                                NewSigningCertificate = ReadCertificate(innerReader);
                            break;
                        case nameof(InvoiceNumber):
                            InvoiceNumber = reader.ReadElementContentAsString();
                            break;
                        case nameof(InvoiceType):
                            InvoiceType = (InvoiceType) Enum.Parse(typeof (InvoiceType), reader.ReadElementContentAsString());
                            break;
                        case nameof(DateOfIssue):
                            // ReadElementContentAsDateTime accepts the xs:dateTime text that
                            // WriteXml produces, including the millisecond form with no offset.
                            DateOfIssue = reader.ReadElementContentAsDateTime();
                            break;
                        case nameof(DateOfDispatch):
                            DateOfDispatch = reader.ReadElementContentAsDateTime();
                            break;
                        case nameof(DateOfMaturity):
                            DateOfMaturity = reader.ReadElementContentAsDateTime();
                            break;
                        case nameof(DateOfSupply):
                            DateOfSupply = reader.ReadElementContentAsDateTime();
                            break;
                        case nameof(PeriodFrom):
                            PeriodFrom = reader.ReadElementContentAsDateTime();
                            break;
                        case nameof(PeriodTo):
                            PeriodTo = reader.ReadElementContentAsDateTime();
                            break;
                        case nameof(TotalSum):
                            TotalSum = reader.ReadElementContentAsDecimal();
                            break;
                        case nameof(FinKapitace):
                            FinKapitace = reader.ReadElementContentAsDecimal();
                            break;
                        case nameof(HcpCode):
                            HcpCode = reader.ReadElementContentAsString();
                            break;
                        case nameof(FICZ):
                            FICZ = reader.ReadElementContentAsString();
                            break;
                        case nameof(HcpOrgNum):
                            HcpOrgNum = reader.ReadElementContentAsString();
                            break;
                        case nameof(FICOX):
                            FICOX = reader.ReadElementContentAsString();
                            break;
                        case nameof(HcpAccountNumber):
                            HcpAccountNumber = reader.ReadElementContentAsString();
                            break;
                        case nameof(HcpAccountPrefix):
                            HcpAccountPrefix = reader.ReadElementContentAsString();
                            break;
                        case nameof(HcpAccountBankCode):
                            HcpAccountBankCode = reader.ReadElementContentAsString();
                            break;
                        case nameof(HcpSpecSymbol):
                            HcpSpecSymbol = reader.ReadElementContentAsString();
                            break;
                        case nameof(HcpEmail):
                            HcpEmail = reader.ReadElementContentAsString();
                            break;
                        case nameof(HcpName):
                            HcpName = reader.ReadElementContentAsString();
                            break;
                        case nameof(HcpStreet):
                            HcpStreet = reader.ReadElementContentAsString();
                            break;
                        case nameof(HcpCity):
                            HcpCity = reader.ReadElementContentAsString();
                            break;
                        case nameof(HcpZipCode):
                            HcpZipCode = reader.ReadElementContentAsString();
                            break;
                        case nameof(HcpPersonName):
                            HcpPersonName = reader.ReadElementContentAsString();
                            break;
                        case nameof(HicCode):
                            HicCode = reader.ReadElementContentAsString();
                            break;
                        case nameof(HicName):
                            HicName = reader.ReadElementContentAsString();
                            break;
                        case nameof(HicStreet):
                            HicStreet = reader.ReadElementContentAsString();
                            break;
                        case nameof(HicCity):
                            HicCity = reader.ReadElementContentAsString();
                            break;
                        case nameof(HicZipCode):
                            HicZipCode = reader.ReadElementContentAsString();
                            break;
                        case nameof(FPOB):
                            FPOB = reader.ReadElementContentAsString();
                            break;
                        case nameof(RTYP):
                            RTYP = reader.ReadElementContentAsString();
                            break;
                        case nameof(VDPOJ):
                            // An unparseable integer throws; the value is not range-checked while
                            // reading.
                            VDPOJ = reader.ReadElementContentAsInt();
                            break;
                        case nameof(VDPECE):
                            VDPECE = reader.ReadElementContentAsString();
                            break;
                        case nameof(ZUHR):
                            ZUHR = reader.ReadElementContentAsString();
                            break;
                        case nameof(ZTPECE):
                            ZTPECE = reader.ReadElementContentAsString();
                            break;
                        // WriteXml never writes these properties, so if their elements appear they
                        // are consumed and ignored.
                        case nameof(KDavkaHasAlreadyBeenSent):
                        case nameof(SubmissionID):
                        case nameof(UserDescription):
                            // nothing - not serialized etc.
                            reader.Skip();
                            break;
                        case nameof(KDavkaSendingSuppressedByUser):
                            bool result;
                            // bool.TryParse accepts True or False in any letter case, but not 1 or
                            // 0; unparseable text leaves the flag at its reset value of false.
                            if (bool.TryParse(reader.ReadElementContentAsString(), out result))
                                KDavkaSendingSuppressedByUser = result;
                            break;
                        case nameof(FDavkaSendingSuppressedByUser):
                            bool result2;
                            if (bool.TryParse(reader.ReadElementContentAsString(), out result2))
                                FDavkaSendingSuppressedByUser = result2;
                            break;
                        // This literal name is shared with WriteXml; items are appended to the
                        // list emptied above.
                        case "InvoiceItems":
                            ReadInvoiceItems(reader);
                            break;
                        // An unrecognized element is skipped together with its children, so
                        // unknown elements do not stop the load.
                        default:
                            reader.Skip();
                            continue;
                    }
                }

                // other half of ReadStartElement() - ReadEndElement() - might not move (for example in CDATA?)
                nodeType = reader.MoveToContent();
                // Consumes the request's end tag only when the reader is actually on it.
                if (nodeType == XmlNodeType.EndElement)
                    reader.ReadEndElement();
            } // if (!isEmptyElement)
        }

        /// <summary>
        /// Reads an Issuer and SerialNumber pair from a certificate element. A missing child leaves
        /// its value null, and a CertificateInfo is returned even when both values are null. Unlike
        /// ReadXml, this loop does not skip empty children, so an empty Issuer element yields an
        /// empty string.
        /// </summary>
        private CertificateInfo ReadCertificate(XmlReader reader)
        {
            XmlNodeType nodeType = reader.MoveToContent();
            if (nodeType != XmlNodeType.Element)
                throw new InvalidDataException(string.Format("Invalid start node type '{0}', name '{1}'.", nodeType, reader.LocalName));

            bool isEmptyElement = reader.IsEmptyElement;
            int startingDepth = reader.Depth;
            string issuer = null;
            string serialNumber = null;

            reader.ReadStartElement(); // Move from StartElement to "child of Certificate" content
            if (!isEmptyElement)
            {
                while (reader.Depth > startingDepth && (reader.NodeType == XmlNodeType.Element || reader.Read()))
                {
                    if (reader.NodeType != XmlNodeType.Element)
                        continue;

                    switch (reader.LocalName)
                    {
                        case "Issuer":
                            issuer = reader.ReadElementContentAsString();
                            break;
                        case "SerialNumber":
                            serialNumber = reader.ReadElementContentAsString();
                            break;
                        default:
                            reader.Skip();
                            continue;
                    }
                }

                // other half of ReadStartElement() - ReadEndElement() - might not move (for example in CDATA?)
                nodeType = reader.MoveToContent();
                if (nodeType == XmlNodeType.EndElement)
                    reader.ReadEndElement();
            } // if (!isEmptyElement)

            return new CertificateInfo(issuer, serialNumber);
        }

        /// <summary>
        /// Reads each InvoiceItem child through the persistor of a new item and appends the item to
        /// Items; other children are skipped. The depth and end-tag handling is the same as in
        /// ReadXml, so the outer reader is aligned again on return.
        /// </summary>
        private void ReadInvoiceItems(XmlReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException(nameof(reader));

            XmlNodeType nodeType = reader.MoveToContent();
            if (nodeType != XmlNodeType.Element)
                throw new InvalidDataException(string.Format("Invalid start node type '{0}', name '{1}'.", nodeType, reader.LocalName));

            bool isEmptyElement = reader.IsEmptyElement;
            int startingDepth = reader.Depth;

            reader.ReadStartElement(); // Move from StartElement to "child of InvoiceItems" content
            if (!isEmptyElement)
            {
                while (reader.Depth > startingDepth && (reader.NodeType == XmlNodeType.Element || reader.Read()))
                {
                    if (reader.NodeType != XmlNodeType.Element)
                        continue;

                    if (reader.LocalName == nameof(InvoiceItem))
                    {
                        InvoiceItem item = new InvoiceItem();
                        item.GetPersistor().LoadFromReader(reader);
                        Items.Add(item);
                    }
                    else
                        reader.Skip();
                }

                // other half of ReadStartElement() - ReadEndElement() - might not move (for example in CDATA?)
                nodeType = reader.MoveToContent();
                if (nodeType == XmlNodeType.EndElement)
                    reader.ReadEndElement();
            } // if (!isEmptyElement)
        }

        /// <summary>
        /// Writes only child elements; the enclosing start and end tags come from the caller, as
        /// IXmlSerializable expects. SubmissionType comes first. The certificate registration types
        /// then write only their certificates, and every other type writes the invoice fields and
        /// items. Null and empty values are left out, and ReadXml turns them back into its reset
        /// defaults.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            if (writer == null)
                throw new ArgumentNullException(nameof(writer));

            writer.WriteElementString(nameof(SubmissionType), SubmissionType.ToString());
            // For these two types no invoice field is written, so a reload leaves those fields at
            // their reset values.
            if ((SubmissionType == SubmissionTypeEnum.B2BCertificateRegistration) ||
                (SubmissionType == SubmissionTypeEnum.PZPCertificateRegistration))
            {
                if (NewAuthenticationCertificate != null)
                {
                    writer.WriteStartElement(nameof(NewAuthenticationCertificate));
                    writer.WriteElementString(nameof(NewAuthenticationCertificate.Issuer), NewAuthenticationCertificate.Issuer);
                    writer.WriteElementString(nameof(NewAuthenticationCertificate.SerialNumber), NewAuthenticationCertificate.SerialNumber);
                    writer.WriteEndElement();
                }
                if (NewSigningCertificate != null)
                {
                    writer.WriteStartElement(nameof(NewSigningCertificate));
                    writer.WriteElementString(nameof(NewSigningCertificate.Issuer), NewSigningCertificate.Issuer);
                    writer.WriteElementString(nameof(NewSigningCertificate.SerialNumber), NewSigningCertificate.SerialNumber);
                    writer.WriteEndElement();
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(InvoiceNumber))
                    writer.WriteElementString(nameof(InvoiceNumber), InvoiceNumber);
                // Always written; for types other than HealthCareBilling the getter reports None,
                // so None is what gets stored.
                writer.WriteElementString(nameof(InvoiceType), InvoiceType.ToString());
                if (DateOfIssue != null)
                    writer.WriteElementString(nameof(DateOfIssue), DateOfIssue.Value.ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture));
                if (DateOfDispatch != null)
                    writer.WriteElementString(nameof(DateOfDispatch), DateOfDispatch.Value.ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture));
                if (DateOfMaturity != null)
                    writer.WriteElementString(nameof(DateOfMaturity), DateOfMaturity.Value.ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture));
                if (DateOfSupply != null)
                    writer.WriteElementString(nameof(DateOfSupply), XmlConvert.ToString(DateOfSupply.Value, XmlDateTimeSerializationMode.Unspecified));
                if (PeriodFrom != null)
                    writer.WriteElementString(nameof(PeriodFrom), PeriodFrom.Value.ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture));
                if (PeriodTo != null)
                    writer.WriteElementString(nameof(PeriodTo), PeriodTo.Value.ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture));
                if (TotalSum != null)
                    writer.WriteElementString(nameof(TotalSum), XmlConvert.ToString(TotalSum.Value));
                if (FinKapitace != null)
                    writer.WriteElementString(nameof(FinKapitace), XmlConvert.ToString(FinKapitace.Value));
                if (!string.IsNullOrEmpty(HcpCode))
                    writer.WriteElementString(nameof(HcpCode), HcpCode);
                if (!string.IsNullOrEmpty(FICZ))
                    writer.WriteElementString(nameof(FICZ), FICZ);
                if (!string.IsNullOrEmpty(HcpOrgNum))
                    writer.WriteElementString(nameof(HcpOrgNum), HcpOrgNum);
                if (!string.IsNullOrEmpty(FICOX))
                    writer.WriteElementString(nameof(FICOX), FICOX);
                // HcpAccountNumber and HcpAccountPrefix are written through their getters, so the
                // forms padded according to HicCode are what gets stored.
                if (!string.IsNullOrEmpty(HcpAccountNumber))
                    writer.WriteElementString(nameof(HcpAccountNumber), HcpAccountNumber);
                if (!string.IsNullOrEmpty(HcpAccountPrefix))
                    writer.WriteElementString(nameof(HcpAccountPrefix), HcpAccountPrefix);
                if (!string.IsNullOrEmpty(HcpAccountBankCode))
                    writer.WriteElementString(nameof(HcpAccountBankCode), HcpAccountBankCode);
                if (!string.IsNullOrEmpty(HcpSpecSymbol))
                    writer.WriteElementString(nameof(HcpSpecSymbol), HcpSpecSymbol);
                if (!string.IsNullOrEmpty(HcpEmail))
                    writer.WriteElementString(nameof(HcpEmail), HcpEmail);
                if (!string.IsNullOrEmpty(HcpName))
                    writer.WriteElementString(nameof(HcpName), HcpName);
                if (!string.IsNullOrEmpty(HcpStreet))
                    writer.WriteElementString(nameof(HcpStreet), HcpStreet);
                if (!string.IsNullOrEmpty(HcpCity))
                    writer.WriteElementString(nameof(HcpCity), HcpCity);
                if (!string.IsNullOrEmpty(HcpZipCode))
                    writer.WriteElementString(nameof(HcpZipCode), HcpZipCode);
                if (!string.IsNullOrEmpty(HcpPersonName))
                    writer.WriteElementString(nameof(HcpPersonName), HcpPersonName);
                if (!string.IsNullOrEmpty(HicCode))
                    writer.WriteElementString(nameof(HicCode), HicCode);
                if (!string.IsNullOrEmpty(HicName))
                    writer.WriteElementString(nameof(HicName), HicName);
                if (!string.IsNullOrEmpty(HicStreet))
                    writer.WriteElementString(nameof(HicStreet), HicStreet);
                if (!string.IsNullOrEmpty(HicCity))
                    writer.WriteElementString(nameof(HicCity), HicCity);
                if (!string.IsNullOrEmpty(HicZipCode))
                    writer.WriteElementString(nameof(HicZipCode), HicZipCode);
                // When unset, FPOB is derived from HcpCode, so the derived value is what gets
                // persisted.
                if (!string.IsNullOrEmpty(FPOB))
                    writer.WriteElementString(nameof(FPOB), FPOB);
                if (!string.IsNullOrEmpty(RTYP))
                    writer.WriteElementString(nameof(RTYP), RTYP);
                // VDPOJ is written unconditionally, as an integer.
                writer.WriteElementString(nameof(VDPOJ), XmlConvert.ToString(VDPOJ));
                if (!string.IsNullOrEmpty(VDPECE))
                    writer.WriteElementString(nameof(VDPECE), VDPECE);
                if (!string.IsNullOrEmpty(ZUHR))
                    writer.WriteElementString(nameof(ZUHR), ZUHR);
                // Uses the backing field rather than ZTPECE, so the M default supplied by the
                // getter is not persisted and an unset value stays unset after reload.
                if (!string.IsNullOrEmpty(_ztpece))
                    writer.WriteElementString(nameof(ZTPECE), _ztpece.ToString());
                // The flags are written only when true; false is the value ReadXml resets them to.
                if (KDavkaSendingSuppressedByUser)
                    writer.WriteElementString(nameof(KDavkaSendingSuppressedByUser), XmlConvert.ToString(KDavkaSendingSuppressedByUser));
                if (FDavkaSendingSuppressedByUser)
                    writer.WriteElementString(nameof(FDavkaSendingSuppressedByUser), XmlConvert.ToString(FDavkaSendingSuppressedByUser));
                // Testing _items first avoids creating the list through the Items getter only to
                // find it empty.
                if (_items != null && Items.Count > 0)
                {
                    writer.WriteStartElement("InvoiceItems");
                    foreach (InvoiceItem item in Items)
                        item.GetPersistor().SaveToWriter(writer);
                    writer.WriteEndElement();
                }
            }
        }

        /// <summary>
        /// Builds a request from stored XML and raw Kdavka text. The InvoiceRequest and
        /// RegistrationCardsRequest names are turned into SubmissionRequest by plain text
        /// replacement, which changes every occurrence anywhere in the string. The SubmissionType
        /// implied by that name then overrides whatever the XML contained. The Kdavka text is
        /// stored unprocessed, so items, period and total come from the XML alone.
        /// </summary>
        internal static SubmissionRequest CreateSubmissionRequestFromXML(string submissionRequestXML, string kdavkaContent)
        {
            SubmissionRequest request = new SubmissionRequest();
            if (!string.IsNullOrEmpty(submissionRequestXML))
            {
                if (submissionRequestXML.Contains("InvoiceRequest"))
                {
                    submissionRequestXML = submissionRequestXML.Replace("InvoiceRequest", "SubmissionRequest");
                    request.GetPersistor().FromXml(submissionRequestXML);
                    request.SubmissionType = SubmissionTypeEnum.HealthCareBilling;
                }
                else if (submissionRequestXML.Contains("RegistrationCardsRequest"))
                {
                    submissionRequestXML = submissionRequestXML.Replace("RegistrationCardsRequest", "SubmissionRequest");
                    request.GetPersistor().FromXml(submissionRequestXML);
                    request.SubmissionType = SubmissionTypeEnum.RegistrationCards;
                }
                else
                    request.GetPersistor().FromXml(submissionRequestXML);
            }
            if (!string.IsNullOrEmpty(kdavkaContent))
                request.SetKdavkaContent(kdavkaContent, false);
            return request;
        }

        /// <summary>
        /// Pads a short account number with zeros on the left to 10 digits when the setting for
        /// hicCode asks for it, so 12345 becomes 0000012345. Empty numbers, numbers of 10 or more
        /// characters, and calls without a hicCode are returned unchanged.
        /// </summary>
        internal static string ImproveHcpAccountNumber(string accountNumber, string hicCode)
        {
            if (!string.IsNullOrEmpty(accountNumber) && accountNumber.Length < 10 &&
                !string.IsNullOrEmpty(hicCode) && ApplicationSettings.GetHcpAccountNumberPadLeft0(hicCode))
                return accountNumber.PadLeft(10, '0');
            return accountNumber;
        }

        /// <summary>
        /// With a hicCode, an empty prefix is replaced by the insurer's configured default when
        /// there is one, and a prefix shorter than 6 characters is zero-padded when configured, so
        /// 19 becomes 000019. Without a hicCode the prefix is returned as it is.
        /// </summary>
        internal static string ImproveHcpAccountPrefix(string accountPrefix, string hicCode)
        {
            if (!string.IsNullOrEmpty(hicCode))
            {
                if (string.IsNullOrEmpty(accountPrefix))
                    return ApplicationSettings.GetEmptyHcpAccountPrefix(hicCode) ?? accountPrefix;
                if (accountPrefix.Length < 6 && 
                    ApplicationSettings.GetHcpAccountPrefixPadLeft0(hicCode))
                    return accountPrefix.PadLeft(6, '0');
            }
            return accountPrefix;
        }

        /// <summary>
        /// Created on first read, so callers never get null; the private setter can replace the
        /// whole book.
        /// </summary>
        internal IBookOfSubmissionAttachments Attachments
        {
            get
            {
                if (_attachments == null)
                    _attachments = new BookOfSubmissionAttachments();
                return _attachments;
            }
            private set => _attachments = value;
        }

        /// <summary>
        /// Passes no order, which leaves the placement of the attachment to the attachment book.
        /// </summary>
        public void AddAttachment(string zipFileName, byte[] zipContent, bool hasAlreadyBeenSent)
        {
            AddAttachment(zipFileName, zipContent, hasAlreadyBeenSent, null);
        }

        internal void AddAttachment(string zipFileName, byte[] zipContent, bool hasAlreadyBeenSent, int? order)
        {
            Attachments.AddAttachment(zipFileName, zipContent, hasAlreadyBeenSent, order);
        }

        internal void AddAttachment(IBookOfSubmissionAttachment attachment)
        {
            Attachments.AddAttachment(attachment);
        }

        /// <summary>
        /// Only the file name, without its folder, becomes the attachment name, and the whole file
        /// is read into memory.
        /// </summary>
        public void AddAttachmentFromFile(string fullFileName)
        {
            if (string.IsNullOrEmpty(fullFileName))
                throw new ArgumentNullException(nameof(fullFileName));
            if (File.Exists(fullFileName))
                AddAttachment(Path.GetFileName(fullFileName), File.ReadAllBytes(fullFileName), false);
            else
                throw new FileNotFoundException(nameof(fullFileName));
        }

        public IValidationResult Validate() => SubmissionRequestValidator.Validate(this);

        /// <summary>
        /// Writes the full validation result to the COM stream before classifying it. Errors
        /// outrank warnings, so a result with 2 errors and 3 warnings returns ERRORS.
        /// </summary>
        public ValidationResultEnum ValidateToXMLStream(IStream stream)
        {
            ValidationResult vr = SubmissionRequestValidator.Validate(this);
            vr.SaveToComStream(stream);
            if (vr.ErrorCount > 0)
                return ValidationResultEnum.ERRORS;
            if (vr.WarningCount > 0)
                return ValidationResultEnum.WARNINGS;
            return ValidationResultEnum.NO_ERRORS;
        }

        /// <summary>
        /// Treats both default(DateTime) and the OLE Automation zero date as no value. This pairs
        /// with the explicit interface getters, which report null as FromOADate(0).
        /// </summary>
        private DateTime? NullableDateFromOADate(DateTime oaDate)
        {
            // .NET pro DateTime.FromOADate(0) vrací 1899-12-30 00:00:00.000 a ne null
            return oaDate != default(DateTime) && oaDate != DateTime.FromOADate(0.00) ? oaDate : (DateTime?)null;
        }
        #endregion // IXmlSerializable Members
    }
}
