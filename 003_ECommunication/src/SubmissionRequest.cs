/*
 * Holds the data of one submission request and builds an FDavka from it for the insurer.
 * Properties carry XML element names and validation attributes, and several getters derive a value
 * when nothing was set: FPOB from HcpCode, ZTPECE defaulting to M, TotalSum falling back to
 * FinKapitace, and zero-padded account fields. Explicit ISubmissionRequest members expose nullable
 * dates and amounts as plain values, with the OLE Automation zero date and -1 marking no value.
 * CreateFDavkaInternal asks ApplicationSettings which FDavka form applies, using HicCode,
 * InvoiceType, the first DDPP and any DTYP 99 row of the stored Kdavka, then builds an FZ or FVD
 * structure from the properties and Items.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using VALVIVEX.Tools;
using IStream = System.Runtime.InteropServices.ComTypes.IStream;
using VALVIVEX.Tools.Helpers;
using VALVIVEX.Tools.ValidationSupport;
using VALVIVEX.Tools.ValidationSupport.PropertyValueChecking;
using VALVIVEX.Tools.XML;
using valvivex.lib.Certificates;
using ECommunication.BookOfSubmissions;
using ECommunication.HIFileObjects;
using ECommunication.Properties;

namespace ECommunication {
    [System.Xml.Serialization.XmlRootAttribute("SubmissionRequest", Namespace = "", IsNullable = false)]
    public partial class SubmissionRequest : ISubmissionRequest, System.Xml.Serialization.IXmlSerializable
    {
        InvoiceType _invoiceType;
        string _hcpAccountPrefix;
        string _hcpAccountNumber;
        SubmissionTypeEnum _submissionType = SubmissionTypeEnum.HealthCareBilling;
        /// <summary>
        /// Stays null until Items is first read; WriteXml checks it directly.
        /// </summary>
        List<InvoiceItem> _items = null;
        /// <summary>
        /// Raw Kdavka text; only SetKdavkaContent assigns it.
        /// </summary>
        string _kdavka;
        string _fpob;
        /// <summary>
        /// Raw ZTPECE value; the property reports M when this is empty, while WriteXml persists
        /// this field itself.
        /// </summary>
        string _ztpece;
        /// <summary>
        /// Starts at 1, the same value ReadXml resets to.
        /// </summary>
        int _vdpoj = 1;
        decimal? _totalSum;
        IBookOfSubmissionAttachments _attachments;

        /// <summary>
        /// Internal, so only code in this assembly, such as CreateSubmissionRequestFromXML, creates
        /// instances.
        /// </summary>
        internal SubmissionRequest()
        {
            // nothing
        }

        [XmlIgnore]
        public bool KDavkaHasAlreadyBeenSent { get; set; }

        [XmlElement(nameof(KDavkaSendingSuppressedByUser))]
        public bool KDavkaSendingSuppressedByUser { get; set; }

        [XmlElement(nameof(FDavkaSendingSuppressedByUser))]
        public bool FDavkaSendingSuppressedByUser { get; set; }

        [XmlIgnore]
        public string SubmissionID { get; set; }

        /// <summary>
        /// Filled by CreateFDavkaInternal, which also clears it at the start; it is not part of the
        /// XML.
        /// </summary>
        [XmlIgnore]
        public string FDavkaContent { get; set; }

        [XmlElement(nameof(SubmissionType))]
        public SubmissionTypeEnum SubmissionType
        {
            get => _submissionType;
            set => _submissionType = value;
        }

        /// <summary>
        /// Created on first access so callers can add items without a null check.
        /// </summary>
        internal IList<InvoiceItem> Items
        {
            get
            {
                if (_items == null)
                    _items = new List<InvoiceItem>();
                return _items;
            }
        }

        /// <summary>
        /// GetFDavkaType and GetFirstDDPP read the stored text through this property.
        /// </summary>
        [XmlIgnore]
        internal string Kdavka => _kdavka;

        [XmlElement(nameof(InvoiceNumber))]
        [OnlyDigits]
        [MaxLength(10)]
        public string InvoiceNumber { get; set; }

        /// <summary>
        /// The stored value survives a change of SubmissionType. The getter reports None for every
        /// type other than HealthCareBilling, and switching back brings the stored value back. Each
        /// set is written to the trace output.
        /// </summary>
        [XmlElement(nameof(InvoiceType))]
        public InvoiceType InvoiceType
        {
            // specifikace říká, že "InvoiceType" se vyplňuje jen pro I a C
            get => SubmissionType == SubmissionTypeEnum.HealthCareBilling ? _invoiceType : InvoiceType.None;
            set
            {
                Trace.WriteLine($"Set InvoiceType = '{value}' int {(int)value}");
                _invoiceType = value;
            }
        }

        [XmlElement(nameof(DateOfIssue))]
        public DateTime? DateOfIssue { get; set; }
        /// <summary>
        /// Null is reported as FromOADate(0), and the setter maps that date and default(DateTime)
        /// back to null, so a missing date survives a round trip through the interface; the other
        /// dates below follow the same pattern.
        /// </summary>
        DateTime ISubmissionRequest.DateOfIssue
        {
            get => DateOfIssue ?? DateTime.FromOADate(0);
            set => DateOfIssue = NullableDateFromOADate(value);
        }

        [XmlElement(nameof(DateOfDispatch))]
        public DateTime? DateOfDispatch { get; set; }
        DateTime ISubmissionRequest.DateOfDispatch
        {
            get => DateOfDispatch ?? DateTime.FromOADate(0);
            set => DateOfDispatch = NullableDateFromOADate(value);
        }

        [XmlElement(nameof(DateOfMaturity))]
        public DateTime? DateOfMaturity { get; set; }
        DateTime ISubmissionRequest.DateOfMaturity
        {
            get => DateOfMaturity ?? DateTime.FromOADate(0);
            set => DateOfMaturity = NullableDateFromOADate(value);
        }

        [XmlElement(nameof(DateOfSupply))]
        public DateTime? DateOfSupply { get; set; }
        DateTime ISubmissionRequest.DateOfSupply
        {
            get => DateOfSupply ?? DateTime.FromOADate(0);
            set => DateOfSupply = NullableDateFromOADate(value);
        }

        [XmlElement(nameof(PeriodFrom))]
        public DateTime? PeriodFrom { get; set; }
        DateTime ISubmissionRequest.PeriodFrom
        {
            get => PeriodFrom ?? DateTime.FromOADate(0);
            set => PeriodFrom = NullableDateFromOADate(value);
        }

        [XmlElement(nameof(PeriodTo))]
        [Nullable(false)]
        public DateTime? PeriodTo { get; set; }
        DateTime ISubmissionRequest.PeriodTo
        {
            get => PeriodTo ?? DateTime.FromOADate(0);
            set => PeriodTo = NullableDateFromOADate(value);
        }

        /// <summary>
        /// Falls back to FinKapitace when no total was set: with _totalSum null and FinKapitace
        /// 500, TotalSum reads 500. Setting null brings the fallback back.
        /// </summary>
        [XmlElement(nameof(TotalSum))]
        public decimal? TotalSum
        {
            get => _totalSum ?? FinKapitace;
            set => _totalSum = value;
        }
        /// <summary>
        /// -1 stands for no value. Any negative input is stored as null, so setting -5 and reading
        /// it back gives FinKapitace, or -1 when that is also unset.
        /// </summary>
        decimal ISubmissionRequest.TotalSum
        {
            get => TotalSum ?? -1;
            set => TotalSum = value >= 0 ? value : (decimal?)null;
        }

        [XmlElement(nameof(FinKapitace))]
        public decimal? FinKapitace { get; set; }
        /// <summary>
        /// Same -1 convention as TotalSum, but without a fallback.
        /// </summary>
        decimal ISubmissionRequest.FinKapitace
        {
            get => FinKapitace ?? -1;
            set => FinKapitace = value >= 0 ? value : (decimal?)null;
        }

        [XmlElement(nameof(HcpCode))]
        [OnlyDigits]
        [MaxLength(8)]
        [Nullable(false)]
        public string HcpCode { get; set; }

        [XmlElement(nameof(FICZ))]
        [OnlyDigits]
        [MaxLength(8)]
        public string FICZ { get; set; }

        [XmlElement(nameof(HcpOrgNum))]
        [OnlyDigits]
        [MaxLength(8)]
        public string HcpOrgNum { get; set; }

        [XmlElement(nameof(FICOX))]
        [OnlyDigits]
        [MaxLength(2)]
        public string FICOX { get; set; }

        [XmlElement(nameof(HcpAccountNumber))]
        [OnlyDigits]
        [MaxLength(10)]
        public string HcpAccountNumber
        {
            // The raw value is stored and padding is applied on every read, so the result follows
            // the current HicCode and its settings.
            get => ImproveHcpAccountNumber(_hcpAccountNumber, HicCode);
            set => _hcpAccountNumber = value;
        }

        [XmlElement(nameof(HcpAccountPrefix))]
        [OnlyDigits]
        [MaxLength(6)]
        public string HcpAccountPrefix
        {
            get => ImproveHcpAccountPrefix(_hcpAccountPrefix, HicCode);
            set => _hcpAccountPrefix = value;
        }

        [XmlElement(nameof(HcpAccountBankCode))]
        [OnlyDigits]
        [MaxLength(4)]
        public string HcpAccountBankCode { get; set; }

        [XmlElement(nameof(HcpSpecSymbol))]
        [OnlyDigits]
        [MaxLength(10)]
        public string HcpSpecSymbol { get; set; }

        [XmlElement(nameof(HcpEmail))]
        public string HcpEmail { get; set; }

        [XmlElement(nameof(HcpName))]
        public string HcpName { get; set; }

        [XmlElement(nameof(HcpStreet))]
        public string HcpStreet { get; set; }

        [XmlElement(nameof(HcpCity))]
        public string HcpCity { get; set; }

        [XmlElement(nameof(HcpZipCode))]
        [OnlyDigits]
        [MaxLength(5)]
        public string HcpZipCode { get; set; }

        [XmlElement(nameof(HcpPersonName))]
        public string HcpPersonName { get; set; }

        [XmlElement(nameof(HicCode))]
        [OnlyDigits]
        [MaxLength(3)]
        [Nullable(false)]
        public string HicCode { get; set; }

        [XmlElement(nameof(HicName))]
        public string HicName { get; set; }

        [XmlElement(nameof(HicStreet))]
        public string HicStreet { get; set; }

        [XmlElement(nameof(HicCity))]
        public string HicCity { get; set; }

        [XmlElement(nameof(HicZipCode))]
        [OnlyDigits]
        [MaxLength(5)]
        public string HicZipCode { get; set; }
        [XmlElement(nameof(FPOB))]
        [OnlyDigits]
        [MaxLength(4)]
        /// <summary>Je povinný pro HealthCareBilling
        /// pokud není zadaný, sestaví se z HCP kódu, první dvojčíslí + "00"</summary>
        public string FPOB
        {
            get
            {
                // The derived value needs an HcpCode of at least two characters, since Substring
                // throws for a one-character code; for HcpCode 12345678 the getter returns 1200.
                if (string.IsNullOrEmpty(_fpob) && !string.IsNullOrEmpty(HcpCode))
                    return HcpCode.Substring(0, 2) + "00";
                return _fpob;
            }
            set => _fpob = value;
        }

        [XmlElement(nameof(RTYP))]
        [MaxLength(1)]
        public string RTYP { get; set; }

        [XmlElement(nameof(VDPOJ))]
        [AllowedValues("1","2","3","4")]
        public int VDPOJ
        {
            get => _vdpoj;
            set => _vdpoj = value;
        }

        [XmlElement(nameof(VDPECE))]
        [MaxLength(2)]
        public string VDPECE { get; set; }

        [XmlElement(nameof(ZUHR))]
        [MaxLength(1)]
        public string ZUHR { get; set; }

        [XmlElement(nameof(ZTPECE))]
        [AllowedValues("M","Q","J")]
        public string ZTPECE
        {
            // An empty or null value reads as M; the raw value stays in _ztpece.
            get => !string.IsNullOrEmpty(_ztpece) ? _ztpece : "M";
            set => _ztpece = value;
        }

        [XmlIgnore]
        // ReSharper disable once MemberCanBePrivate.Global
        [MaxLength(125)]
        public string UserDescription { get; set; }

        /// <summary>
        /// WriteXml writes it only for the certificate registration types; ReadXml fills it through
        /// ReadCertificate.
        /// </summary>
        [XmlElement]
        internal ICertificateInfo NewAuthenticationCertificate { get; set; }

        [XmlElement]
        internal ICertificateInfo NewSigningCertificate { get; set; }

        /// <summary>
        /// A KDavkaFile submission never gets an FDavka. For every other type the stored Kdavka is
        /// scanned and the choice is left to ApplicationSettings.
        /// </summary>
        internal FDavkaType GetFDavkaType()
        {
            if (SubmissionType == SubmissionTypeEnum.KDavkaFile)
                return FDavkaType.NO_FDAVKA;

            int? ddpp;
            bool hasD99;
            GetKDavka_DDPP_and_D99(Kdavka, out ddpp, out hasD99);
            // InvoiceType is read through its getter, so types other than HealthCareBilling pass
            // None.
            return ApplicationSettings.GetFDavkaType(HicCode, InvoiceType, ddpp, hasD99);
        }

        /// <summary>
        /// Empty content yields a null DDPP and no D99. Otherwise DDPP comes from the first D row
        /// only, so the text must hold at least one D row or the index access throws. The scan
        /// stops at the first DTYP 99 row.
        /// </summary>
        void GetKDavka_DDPP_and_D99(string kDavkaContent, out int? ddpp, out bool hasD99)
        {
            ddpp = null;
            hasD99 = false;
            if (string.IsNullOrEmpty(kDavkaContent))
                return;
            List<HIRecord> dRecords = KDavka.ParseDRowOnly(kDavkaContent);
            ddpp = HIItem.GetInteger(dRecords[0]["DDPP"].Value);
            foreach (HIRecord dRecord in dRecords)
                if (dRecord["DTYP"].Value == "99")
                {
                    hasD99 = true;
                    break;
                }
        }

        /// <summary>
        /// Pouze pro testovací účely!
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal void Test_GetKDavka_DDPP_and_D99(string kDavkaContent, out int? ddpp, out bool hasD99)
        {
            GetKDavka_DDPP_and_D99(kDavkaContent, out ddpp, out hasD99);
        }

        /// <summary>
        /// Null when no Kdavka text is stored; otherwise the lookup is left to KDavka.GetFirstDDPP.
        /// </summary>
        public int? GetFirstDDPP() => !string.IsNullOrEmpty(Kdavka) ? KDavka.GetFirstDDPP(Kdavka) : (int?)null;

        /// <summary>
        /// Clears FDavkaContent first, so a NO_FDAVKA result or an exception leaves no stale text
        /// behind. A built FDavka gets HicCode, a file name of FDAVKA. followed by HicCode, and its
        /// text copied into FDavkaContent. For NO_FDAVKA the method returns null.
        /// </summary>
        internal FDavka CreateFDavkaInternal()
        {
            // kick out old FDABKA content
            FDavkaContent = null;
            FDavka fDavka = null;
            FDavkaType fdavkaType = GetFDavkaType();
            Trace.WriteLine($"FDavkaType = '{fdavkaType.ToString()}'");
            switch (fdavkaType)
            {
                case FDavkaType.FDAVKA_FVD:
                    fDavka = CreateFDavkaFVD();
                    break;
                case FDavkaType.FDAVKA_FZ:
                    fDavka = CreateFDavkaFZ();
                    break;
                case FDavkaType.NO_FDAVKA:
                    break;
                default:
                    throw new NotImplementedException($"FDavkaType='{fdavkaType.ToString()}'");
            }
            if (fDavka != null)
            {
                fDavka.HealthInsuranceCode = HicCode;
                fDavka.FullFileName = $"FDAVKA.{HicCode}";
                FDavkaContent = fDavka.ToString();
            }
            Trace.WriteLine(fDavka);
            return fDavka;
        }

        /// <summary>
        /// Returns null when the type resolves to NO_FDAVKA, because
        /// CreateFDavkaInternal then returns null.
        /// </summary>
        public string CreateFDavka() => CreateFDavkaInternal()?.ToString();

        /// <summary>
        /// Builds the F header and one Z document row from the properties. PeriodTo must be set,
        /// because its month and year are read through Value, which throws otherwise. VDPOJ is
        /// right-aligned to two characters, so 1 becomes a space followed by 1.
        /// </summary>
        FDavka CreateFDavkaFZ()
        {
            FDavka fDavka = FDavka.CreateFZ();
            // hlavička F
            FillFDavkaHeader(fDavka.Rows[0].Header, FDavkaType.FDAVKA_FZ);
            HIRecord row1 = fDavka.Rows[0].Rows[0].Header;
            // [Z] TYP = Z - typ dokladu faktura
            row1["TYP"].SetValue("Z");
            // [Z] CIS = InvoiceNumber - Číslo faktury
            row1["ZCIS"].SetValue(InvoiceNumber);
            // [Z] VYST = DateOfIssue - datum vystavení
            row1["ZVYST"].SetValue(DateOfIssue);
            // [Z] SPLAT = DateOfMaturity - datum splatnosti
            row1["ZSPLAT"].SetValue(DateOfMaturity);
            // [Z] MES = PeriodTo.Value.Month - měsíc dodání PS
            row1["ZMES"].SetValue(PeriodTo.Value.Month);
            // [Z] ROK = PeriodTo.Value.Year - rok dodání PS
            row1["ZROK"].SetValue(PeriodTo.Value.Year);
            // [Z] FINC = TotalSum - fakturovaná částka
            row1["ZFINC"].SetValue(TotalSum ?? 0);
            // [Z] POJ = VDPOJ - pojišťovna u které jsou výkony uplatňovány
            row1["ZPOJ"].SetValue(VDPOJ.ToString().PadLeft(2, ' '));
            // [Z] UHR = ZUHR (neovlivňuje se)
            row1["ZUHR"].SetValue(ZUHR);
            // [Z] TPEC = ZTPECE - typ PEČE
            row1["ZTPECE"].SetValue(ZTPECE);
            // [Z] PECE = VDPECE - poskytovatelské pracoviště
            row1["ZPECE"].SetValue(VDPECE);
            // [Z] POZ= null
            row1["ZPOZ"].SetValue<string>(null);
            // The capitation amount is set on the Z row object, cast to BillRequest_Z.
            if (FinKapitace != null)
                ((BillRequest_Z) fDavka.Rows[0].Rows[0]).FinKapitace = FinKapitace;
            // 2.0.2316: Ruleset - pokud ZUHR != null a specifická síť, overridni setting hodnotou ze sítě
            string zuhr = ApplicationSettings.GetZUHR(HicCode, FinKapitace);
            // Runs after ZUHR was filled from the property, so a non-null setting for this insurer
            // and capitation replaces the value from the request.
            if (zuhr != null)
                row1["ZUHR"].SetValue(zuhr);
            return fDavka;
        }

        /// <summary>
        /// Pouze pro testovací účely!
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal FDavka Test_CreateFDavkaFZ() => CreateFDavkaFZ();

        /// <summary>
        /// Builds the F header, one V row and one D row per batch. When FinKapitace is set, a
        /// capitation D row with DCIS 0, DUHR 2 and zero points comes first, followed by one row
        /// per item in list order. The V totals are summed from those rows: FinKapitace 1000 plus
        /// one item priced 200 and one unpriced item, with DBODY 50 and 30, gives VFINKC 1200,
        /// VFINBOD 80 and VPDAV 3.
        /// </summary>
        FDavka CreateFDavkaFVD()
        {
            FDavka fDavka = FDavka.CreateFV();
            // hlavička F
            FillFDavkaHeader(fDavka.Rows[0].Header, FDavkaType.FDAVKA_FVD);
            HIRecord row1 = fDavka.Rows[0].Rows[0].Header;
            // [V] TYP = V - typ dokladu vyúčtování
            row1["TYP"].SetValue("V");
            // [V] CIS = InvoiceNumber - Číslo vyúčtování
            row1["VCIS"].SetValue(InvoiceNumber);
            // [V] VYST = DateOfIssue - datum vystavení
            row1["VVYST"].SetValue(DateOfIssue);
            // [V] SPLAT = DateOfMaturity - datum splatnosti
            row1["VSPLAT"].SetValue(DateOfMaturity);
            // [V] MES = PeriodTo.Value.Month - měsíc dodání PS
            row1["VMES"].SetValue(PeriodTo.Value.Month);
            // [V] ROK = PeriodTo.Value.Year - rok dodání PS
            row1["VROK"].SetValue(PeriodTo.Value.Year);
            // [V] FINC = TotalSum - fakturovaná částka
            row1["VFINC"].SetValue(TotalSum ?? 0);
            // [V] DPOJ = VDPOJ - pojišťovna u které jsou výkony uplatňovány
            row1["VDPOJ"].SetValue(VDPOJ.ToString().PadLeft(2, ' '));
            // [V] DPECE = VDPECE - pracoviště
            row1["VDPECE"].SetValue(VDPECE);
            // [V] POZ = null
            row1["VPOZ"].SetValue<string>(null);
            // Running totals for VFINBOD, VFINKC and VPDAV, which are written only after all D
            // rows exist.
            int finBody = 0;
            decimal finKc = 0;
            int davx = 0;
            if (FinKapitace != null)
            {
                HIRecord row21 = HIRecord.Create_FDavka_D();
                // [D] TYP = D
                row21["TYP"].SetValue("D");
                // [D] CIS = 0
                row21["DCIS"].SetValue(0);
                // [D] MES = PeriodTo.Value.Month - měsíc dodání PS
                row21["DMES"].SetValue(PeriodTo.Value.Month);
                // [D] ROK = PeriodTo.Value.Year - rok dodání PS
                row21["DROK"].SetValue(PeriodTo.Value.Year);
                // [D] UHR = "2"
                row21["DUHR"].SetValue("2");
                // [D] BODY = 0
                row21["DBODY"].SetValue(0);
                // [D] KC = FinKapitace
                row21["DKC"].SetValue(FinKapitace.Value);
                // Added before the item rows, so the capitation row is the first D row.
                fDavka.Rows[0].Rows[0].Rows.Add(row21);
                finKc += FinKapitace.Value;
                davx++;
            }
            if (Items != null)
                foreach (InvoiceItem invoiceItem in Items)
                {
                    HIRecord row2 = HIRecord.Create_FDavka_D();
                    // [D] TYP = D
                    row2["TYP"].SetValue("D");
                    // [D] CIS = BatchNumber
                    row2["DCIS"].SetValue(invoiceItem.BatchNumber);
                    // [D] MES = Month
                    row2["DMES"].SetValue(invoiceItem.Month);
                    // [D] ROK = Year
                    row2["DROK"].SetValue(invoiceItem.Year);
                    // [D] UHR = DUHR
                    row2["DUHR"].SetValue(invoiceItem.DUHR.ToString());
                    // [D] BODY = DBODY
                    row2["DBODY"].SetValue(invoiceItem.DBODY);
                    // [D] KC = Price
                    row2["DKC"].SetValue(invoiceItem.Price ?? 0);
                    // The TotalPrice set by AddTotalSumForBatch travels with the row.
                    row2.TotalPrice = invoiceItem.TotalPrice;
                    fDavka.Rows[0].Rows[0].Rows.Add(row2);
                    finBody += invoiceItem.DBODY;
                    finKc += invoiceItem.Price ?? 0;
                    davx++;
                }
            // [V] FINBOD = součet bodů
            row1["VFINBOD"].SetValue(finBody);
            // [V] FINKC = součet Kč
            row1["VFINKC"].SetValue(finKc);
            // [V] PDAV = počet dávkových řádků D
            row1["VPDAV"].SetValue(davx);
            return fDavka;
        }

        /// <summary>
        /// Pouze pro testovací účely!
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal FDavka Test_CreateFDavkaFVD() => CreateFDavkaFVD();

        /// <summary>
        /// Fills the F header shared by both forms. FICZ falls back to HcpCode when empty. FPOCV
        /// and FPOCZ mark which form follows, 1 and 0 for FVD and 0 and 1 for FZ, and any other
        /// type throws. The account prefix and number pass through their padding getters.
        /// </summary>
        void FillFDavkaHeader(HIRecord header, FDavkaType fdavkaType)
        {
            // [F] TYP = F - hlavička závazku
            header["TYP"].SetValue("F");
            // [F] VERZE = 1 - verze struktury dávkové hlášky
            header["FVERZE"].SetValue(1m);
            // [F] ICZ = HcpCode - IČPZ
            header["FICZ"].SetValue(string.IsNullOrEmpty(FICZ) ? HcpCode : FICZ);
            // [F] ICO = HcpOrgNum - IČO držitele IČPZ
            header["FICO"].SetValue(HcpOrgNum);
            // [F] ICOX = FICOX - identifikátor ICO
            header["FICOX"].SetValue(FICOX);
            // [F] PLATCE = HicCode - plátce ZP
            header["FPLATCE"].SetValue(HicCode);
            // [F] POB = FPOB - pracoviště, ze kterého se zpracovává
            header["FPOB"].SetValue(FPOB);
            // [F] POCV - počet validních částí struktury Závazek vyúčtování F, V, D
            // [F] POCZ - počet validních částí struktury Závazek doklad Z, D
            if (fdavkaType == FDavkaType.FDAVKA_FVD)
            {
                header["FPOCV"].SetValue(1);
                header["FPOCZ"].SetValue(0);
            }
            else if (fdavkaType == FDavkaType.FDAVKA_FZ)
            {
                header["FPOCV"].SetValue(0);
                header["FPOCZ"].SetValue(1);
            }
            else
                throw new NotImplementedException($"FDavkaType='{fdavkaType.ToString()}'");
            // [F] BNKOD = HcpAccountBankCode - kód banky
            header["FBNKOD"].SetValue(HcpAccountBankCode);
            // [F] SPEC = HcpSpecSymbol - specifický symbol
            header["FSPEC"].SetValue(HcpSpecSymbol);
            // [F] BNPRED = HcpAccountPrefix - předčíslí účtu poskytovatele
            header["FBNPRED"].SetValue(HcpAccountPrefix);
            // [F] BNUCET = HcpAccountNumber - číslo účtu poskytovatele
            header["FBNUCET"].SetValue(HcpAccountNumber);
            // [F] RTYP = RTYP
            header["RTYP"].SetValue(RTYP);
            // [F] NTYP = null
            header["NTYP"].SetValue<string>(null);
        }
    }
}
