/*
 * Models one KDAVKA batch as a D header record followed by Doklad documents; a subclass chosen by
 * Create from the batch type code supplies the file type, the description and the letters that
 * open a document. Parse reads the header, then walks the remaining lines: a line whose first
 * letter is in that list opens a new Doklad, and every other line is added to the current one.
 * Validate checks the header and then each document in order, passing on the type of the last
 * record seen. The totals, ToString and GetCoverLetter summarise or rewrite the parsed rows.
 */
using System;
using System.Collections.Generic;
using ECommunication.HIFileObjects.Exceptions;
using ECommunication.Properties;

namespace ECommunication.HIFileObjects
{
    /// <summary>
    /// Jedna davka KDAVKA: veta D a doklady. Doklad zacina vetou, jejiz pismeno uvadi
    /// GetFirstLetterListOfRowWhichFollowRecordD (tou musi zacinat i prvni radek za vetou D).
    /// </summary>
    public abstract class Davka : IHIPart<Doklad>
    {
        /// <summary>
        /// Clear runs here, so Header and Rows exist as soon as a subclass has been constructed.
        /// </summary>
        protected Davka(Version drVersion)
        {
            DrVersion = drVersion;
            Clear();
        }

        public Version DrVersion { get; protected set; }
        public int ErrorCode { get; protected set; }
        public int WarningCode { get; protected set; }

        public HIRecord Header { get; protected set; }
        public List<Doklad> Rows { get; protected set; }

        internal abstract HIFileTypeEnum HIFileType { get; }

        public abstract string Description { get; }

        protected abstract string GetFirstLetterListOfRowWhichFollowRecordD();

        public void Clear()
        {
            ErrorCode = 0;
            WarningCode = 0;
            Header = HIRecord.Create_KDavka_D();
            Rows = new List<Doklad>();
        }

        public decimal GetPrice()
        {
            decimal price = decimal.Zero;
            foreach (Doklad doklad in Rows)
                price += doklad.GetPrice();
            return price;
        }

        public long GetBody()
        {
            long body = 0;
            foreach (Doklad doklad in Rows)
                body += doklad.GetBody();
            return body;
        }

        /// <summary>
        /// Radky davky oddelene CRLF, prvni je veta D.
        /// </summary>
        public void Parse(string content)
        {
            if (string.IsNullOrEmpty(content))
                throw new ArgumentNullException("content");
            Clear();
            // Empty entries are dropped, so every remaining line has at least one character and
            // the Substring calls below cannot fail on length.
            string[] lines = content.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            Header.Parse(lines[0]);
            string headerLetters = GetFirstLetterListOfRowWhichFollowRecordD();
            Doklad doklad = null;
            for (int i = 1; i < lines.Length; i++)
            {
                string letter = lines[i].Substring(0, 1);
                // String.Contains tests the letter against the whole letter list, so a two-letter
                // list such as AZ accepts both A and Z.
                if (headerLetters.Contains(letter))
                {
                    doklad = Doklad.Create(letter, HIFileType, DrVersion);
                    // Order is the line's index within the batch text, with the D header at 0.
                    doklad.Header.Order = i;
                    doklad.Header.Parse(lines[i]);
                    Rows.Add(doklad);
                }
                else if (doklad == null)
                    throw new KDavkaParseException(string.Format(Resources.KDAVKA_ROW_0_MUST_START_WITH_1, i + 1, headerLetters));
                else
                    doklad.AddRow(lines[i], i);
            }
        }

        /// <summary>
        /// Chyba vety D dava ErrorCode 1, chyba dokladu 2; varovani se skladaji bitove.
        /// </summary>
        public void Validate(HIRecordTypeEnum? previousRecordType)
        {
            ErrorCode = 0;
            WarningCode = 0;
            // The D header is checked without a predecessor.
            Header.Validate(null);
            if (Header.ErrorCode > 0)
            {
                ErrorCode = 1;
                return;
            }
            if (Header.WarningCode > 0)
                WarningCode |= 1;

            HIRecordTypeEnum? prevRecordType = HIRecordTypeEnum.KDavka_D;
            foreach (Doklad doklad in Rows)
            {
                doklad.Validate(prevRecordType);
                if (doklad.ErrorCode > 0)
                {
                    ErrorCode = 2;
                    return;
                }
                if (doklad.WarningCode > 0)
                    WarningCode |= 2;
                // A document without rows contributes its header's type, so the next document is
                // checked against the last record actually present.
                HIRecord last = doklad.Rows.Count > 0 ? doklad.Rows[doklad.Rows.Count - 1] : doklad.Header;
                // UNDEFINED marks an H document of batch 80, so it is mapped back to KDavka80 for
                // the type lookup.
                prevRecordType = HIRecord.GetRecordType(HIFileType == HIFileTypeEnum.UNDEFINED ? HIFileTypeEnum.KDavka80 : HIFileType, last["TYP"].Value);
            }
        }

        /// <summary>
        /// Davka podle typu DTYP z vety D.
        /// </summary>
        internal static Davka Create(string dtyp, Version drVersion)
        {
            // Any code not listed ends parsing with KDavkaParseException naming the unsupported
            // code.
            switch (dtyp)
            {
                case "05": return new Davka05(drVersion);
                case "10": return new Davka10(drVersion);
                case "12": return new Davka12(drVersion);
                case "13": return new Davka13(drVersion);
                case "14": return new Davka14(drVersion);
                case "16": return new Davka16(drVersion);
                case "21": return new Davka21(drVersion);
                case "23": return new Davka23(drVersion);
                case "34": return new Davka34(drVersion);
                case "36": return new Davka36(drVersion);
                case "37": return new Davka37(drVersion);
                case "80": return new Davka80(drVersion);
                case "81": return new Davka81(drVersion);
                case "90": return new Davka90(drVersion);
                case "98": return new Davka98(drVersion);
                case "99": return new Davka99(drVersion);
                default:
                    throw new KDavkaParseException(string.Format(Resources.KDAVKA_TYPE_0_NOT_SUPPORTED, dtyp));
            }
        }

        public override string ToString()
        {
            string result = Header.ToString() + "\r\n";
            foreach (Doklad doklad in Rows)
                result += doklad.ToString();
            return result;
        }
    
        /// <summary>
        /// Blok pruvodniho listu za tuto davku: cislo, typ, pocet dokladu a cena.
        /// </summary>
        public string GetCoverLetter()
        {
            // Values are trimmed of padding; the price uses decimal.ToString with the current
            // culture, so its decimal separator follows the machine's settings.
            return "Číslo dávky:" + Header["DCID"].Value.Trim() + "\r\n"
                + "Typ dávky:" + Header["DTYP"].Value.Trim() + "\r\n"
                + "Počet dokladů:" + Rows.Count.ToString() + "\r\n"
                + "Cena dávky:" + GetPrice().ToString() + "\r\n";
        }
    }
}
