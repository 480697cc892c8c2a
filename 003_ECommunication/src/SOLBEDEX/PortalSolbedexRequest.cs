/*
 * Builds a SOLBEDEX submission from an AIS submission request. FillFromSubmissionRequest copies
 * provider and payer data into a new Faktura and encodes the batch files as attachments.
 * UpdateSubmissionRequest copies the Faktura's provider fields back into a request.
 * CreateEkomunikace packs the Faktura and attachments into the message sent within a logged-in
 * session. Until Fill runs, the other two work with an empty Faktura and no attachments.
 */
using System;
using System.Text;

using ECommunication.SOLBEDEX.XML;

namespace ECommunication.SOLBEDEX
{
    /// <summary>
    /// Podani na portal SOLBEDEX: hlavicka faktury z databaze (Faktura) a soubory davek; po
    /// prihlaseni se z nich sklada XML Ekomunikace se session portalu.
    /// </summary>
    internal class PortalSolbedexRequest
    {
        private readonly AttachmentCollection _attachments = new AttachmentCollection();
        private Faktura _faktura = new Faktura();

        public string HicCode { get; private set; }
        public string HicName { get; private set; }
        public string HcpCode { get; private set; }
        public string HcpOrgNum { get; private set; }
        public string HcpPersonName { get; private set; }

        public Faktura Faktura { get { return _faktura; } }

        public AttachmentCollection Attachments { get { return _attachments; } }

        public void FillFromSubmissionRequest(SubmissionRequest sr)
        {
            if (sr == null)
                throw new ArgumentNullException("sr");
            if (string.IsNullOrWhiteSpace(sr.HicCode))
                throw new ArgumentNullException("sr.HicCode");
            if (string.IsNullOrWhiteSpace(sr.Kdavka))
                throw new ArgumentException("No KDAVKA is present in the submission request.");

            HicCode = sr.HicCode.Trim();
            // A blank name is replaced by the default name for the insurer code.
            HicName = string.IsNullOrWhiteSpace(sr.HicName) ? Defaults.GetDefaultHealthInsuranceCompanyName(HicCode) : sr.HicName;
            HcpCode = sr.HcpCode;
            HcpOrgNum = sr.HcpOrgNum ?? string.Empty;
            HcpPersonName = sr.HcpPersonName;

            // A fresh Faktura replaces any earlier one, so values from a previous fill do not
            // linger.
            _faktura = new Faktura();
            _faktura.TypFaktury = sr.InvoiceType.ToString();
            _faktura.PoskytovatelICZ = sr.HcpCode;
            _faktura.PoskytovatelICO = sr.HcpOrgNum;
            _faktura.PoskytovatelJmeno = sr.HcpName;
            // Prefix and number are joined with a dash, so "19" and "123456" give "19-123456";
            // without a prefix only the number is used.
            _faktura.PoskytovatelUcet = string.IsNullOrWhiteSpace(sr.HcpAccountPrefix) ? sr.HcpAccountNumber : sr.HcpAccountPrefix + "-" + sr.HcpAccountNumber;
            _faktura.PoskytovatelSpsym = sr.HcpSpecSymbol;
            _faktura.PoskytovatelEmail = sr.HcpEmail;
            _faktura.PlatceKod = HicCode;
            _faktura.PlatceJmeno = HicName;
            _faktura.PlatceAdresaUlice = sr.HicStreet;
            _faktura.PlatceAdresaMesto = sr.HicCity;
            _faktura.PlatceAdresaPsc = sr.HicZipCode;
            // The date of supply wins over the period end; the text is year then month, so a date
            // in the third month gives the four-digit year followed by "03", and it stays null
            // when both dates are missing.
            DateTime? obdobi = sr.DateOfSupply ?? sr.PeriodTo;
            _faktura.Polozky.Add(new Polozka(sr.InvoiceNumber, sr.SubmissionType.ToString(),
                obdobi.HasValue ? obdobi.Value.ToString("yyyyMM") : null, sr.TotalSum));

            Encoding encoding = Encoding.GetEncoding(1250);
            _attachments.Clear();
            // The KDAVKA file is always added, named by the insurer code; the FDAVKA file is added
            // only when it has content and the user has not suppressed its sending.
            _attachments.Add(new SimpleFile("KDAVKA." + HicCode, encoding.GetBytes(sr.Kdavka), FileType.KDAVKA));
            if (!string.IsNullOrEmpty(sr.FDavkaContent) && !sr.FDavkaSendingSuppressedByUser)
                _attachments.Add(new SimpleFile("FDAVKA." + HicCode, encoding.GetBytes(sr.FDavkaContent), FileType.FDAVKA));
        }

        /// <summary>
        /// Zapise hlavicku faktury (upravenou podle portalu) zpet do podani AIS.
        /// </summary>
        public void UpdateSubmissionRequest(SubmissionRequest sr)
        {
            if (sr == null)
                throw new ArgumentNullException("sr");
            // Only provider fields are written back; payer data and items in the request are left
            // as they are.
            sr.HcpCode = _faktura.PoskytovatelICZ;
            sr.HcpOrgNum = _faktura.PoskytovatelICO;
            sr.HcpName = _faktura.PoskytovatelJmeno;
            sr.HcpSpecSymbol = _faktura.PoskytovatelSpsym;
            sr.HcpEmail = _faktura.PoskytovatelEmail;
            string ucet = _faktura.PoskytovatelUcet ?? string.Empty;
            // Splits at the first dash, the reverse of the join in FillFromSubmissionRequest:
            // "19-123456" gives prefix "19" and number "123456", text with no dash gives a null
            // prefix and the whole text as number, and a null account gives an empty number.
            int dash = ucet.IndexOf('-');
            sr.HcpAccountPrefix = dash < 0 ? null : ucet.Substring(0, dash);
            sr.HcpAccountNumber = dash < 0 ? ucet : ucet.Substring(dash + 1);
        }

        /// <summary>
        /// XML podani v ramci prihlasene session (sessionId z odpovedi na prihlaseni).
        /// </summary>
        public Ekomunikace CreateEkomunikace(string sessionId)
        {
            Session session = new Session { Id = sessionId, Faktura = _faktura };
            // Attachments without a date are stamped with the current time.
            foreach (Attachment attachment in _attachments)
                session.Soubory.Add(new Soubor(attachment.FileSource.Type, attachment.FileSource.Name,
                    attachment.FileSource.Date ?? DateTime.Now, attachment.FileSource.Content));
            return new Ekomunikace { Session = session };
        }
    }
}
