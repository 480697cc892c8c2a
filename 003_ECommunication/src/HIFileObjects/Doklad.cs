/*
 * Models one document of a batch: a header record, taken from the line that opened it, plus the
 * records that follow. A subclass chosen by Create from the opening letter and batch type supplies
 * the file type, price, points and other lookups. Records are created by AddRow from their first
 * letter and the batch type, either during Parse or when Davka.Parse feeds lines one by one.
 * Validate checks the header against the record before the document and each later record against
 * the one before it.
 */
using System;
using System.Collections.Generic;

namespace ECommunication.HIFileObjects
{
    /// <summary>
    /// Doklad davky: zahlavi (veta, kterou doklad zacina) a nasledujici vety. Jako BillRequest u FDAVKA.
    /// </summary>
    public abstract class Doklad : IHIPart<HIRecord>
    {
        /// <summary>
        /// Clear calls the virtual InnerClear, so an override runs before the subclass constructor
        /// body has executed.
        /// </summary>
        protected Doklad(Version drVersion)
        {
            DrVersion = drVersion;
            Clear();
        }

        public Version DrVersion { get; protected set; }
        public int ErrorCode { get; protected set; }
        public int WarningCode { get; protected set; }

        public HIRecord Header { get; protected set; }
        public List<HIRecord> Rows { get; protected set; }

        internal abstract HIFileTypeEnum HIFileType { get; }

        public abstract decimal GetPrice();
        public abstract long GetBody();
        internal abstract string GetOdb();
        internal abstract string GetHeltInsuranceCode();

        /// <summary>
        /// Typ davky pro rozliseni vet; doklad H davky 80 ma typ UNDEFINED.
        /// </summary>
        private HIFileTypeEnum RecordFileType
        {
            get { return HIFileType == HIFileTypeEnum.UNDEFINED ? HIFileTypeEnum.KDavka80 : HIFileType; }
        }

        public void Clear()
        {
            InnerClear();
        }

        /// <summary>
        /// The base version resets only the two codes and leaves Header and Rows untouched.
        /// </summary>
        protected virtual void InnerClear()
        {
            ErrorCode = 0;
            WarningCode = 0;
        }

        /// <summary>
        /// Radky dokladu oddelene CRLF: prvni je zahlavi, ostatni vety dokladu.
        /// </summary>
        public void Parse(string content)
        {
            if (string.IsNullOrEmpty(content))
                throw new ArgumentNullException("content");
            Clear();
            string[] lines = content.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            Header.Parse(lines[0]);
            for (int i = 1; i < lines.Length; i++)
                AddRow(lines[i], i);
        }

        internal void AddRow(string line, int order)
        {
            // The record type is looked up from the line's first letter within RecordFileType, not
            // within HIFileType.
            HIRecord record = HIRecord.Create(HIRecord.GetRecordType(RecordFileType, line.Substring(0, 1)), DrVersion);
            record.Order = order;
            record.Parse(line);
            Rows.Add(record);
        }

        /// <summary>
        /// Chyba zahlavi dava ErrorCode 1, chyba vety 2; varovani se skladaji bitove.
        /// </summary>
        public void Validate(HIRecordTypeEnum? previousRecordType)
        {
            ErrorCode = 0;
            WarningCode = 0;

            Header.Validate(previousRecordType);
            if (Header.ErrorCode > 0)
            {
                ErrorCode = 1;
                return;
            }
            if (Header.WarningCode > 0)
                WarningCode |= 1;

            // The first row is checked against the header's type, each later row against the row
            // before it; a header error returns before any row is checked.
            HIRecordTypeEnum? prevRecordType = HIRecord.GetRecordType(RecordFileType, Header["TYP"].Value);
            foreach (HIRecord item in Rows)
            {
                item.Validate(prevRecordType);
                if (item.ErrorCode > 0)
                {
                    ErrorCode = 2;
                    return;
                }
                if (item.WarningCode > 0)
                    WarningCode |= 2;
                prevRecordType = HIRecord.GetRecordType(RecordFileType, item["TYP"].Value);
            }
        }

        /// <summary>
        /// Doklad, ktery zacina vetou s danym pismenem v davce daneho typu.
        /// </summary>
        internal static Doklad Create(string letter, HIFileTypeEnum davkaType, Version drVersion)
        {
            switch (letter)
            {
                case "A": return new Doklad_A(davkaType, drVersion);
                // Z documents of batch 21 and L documents of batch 16 get their own classes; every
                // other batch type shares Doklad_Z or Doklad_L23.
                case "Z": return davkaType == HIFileTypeEnum.KDavka21 ? (Doklad)new Doklad_Z21(drVersion) : new Doklad_Z(davkaType, drVersion);
                case "E": return new Doklad_E(drVersion);
                // H in batch 80 is given UNDEFINED, which RecordFileType and Davka.Validate turn
                // back into KDavka80 for record lookups.
                case "H": return new Doklad_H(davkaType == HIFileTypeEnum.KDavka80 ? HIFileTypeEnum.UNDEFINED : davkaType, drVersion);
                case "P": return new Doklad_P(drVersion);
                case "R": return new Doklad_R(drVersion);
                case "B": return new Doklad_B(drVersion);
                case "O": return new Doklad_O(drVersion);
                case "F": return new Doklad_F(drVersion);
                case "L": return davkaType == HIFileTypeEnum.KDavka16 ? (Doklad)new Doklad_L16(drVersion) : new Doklad_L23(drVersion);
                case "T": return new Doklad_T(drVersion);
                case "J": return new Doklad_J(drVersion);
                case "W": return new Doklad_W(drVersion);
                default:
                    // Davka.Parse only asks for letters in its own opener list, so reaching this
                    // default means that list has a letter without a case here.
                    throw new NotImplementedException(string.Format("Unknown doklad type='{0}'.", letter));
            }
        }

        public override string ToString()
        {
            string result = Header.ToString() + "\r\n";
            foreach (HIRecord item in Rows)
                result += item.ToString() + "\r\n";
            return result;
        }
    }
}
