/*
 * Models one bill request in an FDavka file as a header record plus optional child records, with a
 * factory choosing the concrete kind by its letter code. Each kind rebuilds its empty header and
 * row list in InnerClear, which the base constructor and every Parse call run first. Parse splits
 * CRLF text and reads the header from the first line; only the V kind adds D rows. Validate checks
 * the header and rows in file order, and ToString writes them back in the same CRLF layout.
 */
using System;
using System.Collections.Generic;
using ECommunication.Properties;

namespace ECommunication.HIFileObjects
{
    public abstract class BillRequest : IHIPart<HIRecord>
    {
        /// <summary>
        /// Clear dispatches to the subclass InnerClear, so Header and Rows already exist when the
        /// constructor returns, before any Parse or ToString call.
        /// </summary>
        public BillRequest()
        {
            Clear();
        }

        public Version DrVersion { get; protected set; }
        /// <summary>
        /// 0 means no error, 1 means the header failed validation and 2 means a row failed.
        /// InnerValidate sets it and Clear resets it to 0.
        /// </summary>
        public int ErrorCode { get; protected set; }
        /// <summary>
        /// Bit flags: 1 for a header warning, 2 for a row warning. A warning on the header and on
        /// any row gives 3.
        /// </summary>
        public int WarningCode { get; protected set; }

        public HIRecord Header { get; protected set; }
        public List<HIRecord> Rows { get; protected set; }

        public abstract string Description { get; }
        public abstract long? Order { get; }
        public abstract string Period { get; }
        public abstract decimal Price { get; }
        public abstract long? Body { get; }
        public abstract decimal? ZUM { get; }

        public void Clear()
        {
            InnerClear();
        }

        public void Parse(string content)
        {
            InnerParse(content);
        }

        public void Validate(HIRecordTypeEnum? previousRecordType)
        {
            InnerValidate(previousRecordType);
        }

        /// <summary>
        /// Resets both codes, then validates the header and each row in order, passing every record
        /// the type of the record before it. The header receives the type supplied by the caller.
        /// </summary>
        protected virtual void InnerValidate(HIRecordTypeEnum? previousRecordType)
        {
            ErrorCode = 0;
            WarningCode = 0;

            Header.Validate(previousRecordType);
            if (Header.ErrorCode > 0)
            {
                ErrorCode = 1;
                // Stopping here leaves the rows unvalidated, so their errors and warnings are not
                // reported.
                return;
            }
            else
            {
                if (Header.WarningCode > 0)
                    WarningCode |= 1;
            }

            // The first row is checked against the header's type, looked up from its TYP value
            // under the FDavka file type.
            HIRecordTypeEnum? prevRecordType = HIRecord.GetRecordType(HIFileTypeEnum.FDavka, Header["TYP"].Value);

            foreach (HIRecord item in Rows)
            {
                item.Validate(prevRecordType);
                if (item.ErrorCode > 0)
                {
                    ErrorCode = 2;
                    return;
                }
                else
                {
                    if (item.WarningCode > 0)
                        WarningCode |= 2;
                }

                // Each later row is checked against the type of the row just before it.
                prevRecordType = HIRecord.GetRecordType(HIFileTypeEnum.FDavka, item["TYP"].Value);
            }
        }

        protected abstract void InnerParse(string content);

        /// <summary>
        /// Resets only the codes. Each override calls this and then replaces Header and Rows with
        /// fresh, empty ones.
        /// </summary>
        protected virtual void InnerClear()
        {
            ErrorCode = 0;
            WarningCode = 0;
        }

        /// <summary>
        /// Maps the letter to a new, empty request of that kind. The match is exact and
        /// case-sensitive.
        /// </summary>
        public static BillRequest Create(string type)
        {
            switch (type)
            {
                case "V":
                    return new BillRequest_V();
                case "Z":
                    return new BillRequest_Z();
                case "K":
                    return new BillRequest_K();
                default:
                    // Any other letter, including null, throws instead of returning null.
                    throw new NotImplementedException(string.Format("Unhnown type='{0}'.", type));
            }
        }

        /// <summary>
        /// Writes the header and every row, each followed by CRLF, so the text ends with a line
        /// break. That gives the empty last element the Parse methods expect after splitting.
        /// </summary>
        public override string ToString()
        {
            string result = Header.ToString() + "\r\n";
            if (Rows != null)
            {
                foreach (HIRecord item in Rows)
                {
                    result += item.ToString() + "\r\n";
                }
            }
            return result;
        }
    }

    /// <summary>
    /// Header-only request: its order, period, body and ZUM are null and its price is 0.
    /// </summary>
    internal class BillRequest_K : BillRequest
    {
        public BillRequest_K() : base() { }

        public override string Description
        {
            get { return Resources.FDAVKA_FK_DESCRIPTION; }
        }

        public override long? Order
        {
            get { return null; }
        }

        public override string Period
        {
            get { return null; }
        }

        public override decimal Price
        {
            get { return 0; }
        }

        public override long? Body
        {
            get { return null; }
        }

        public override decimal? ZUM
        {
            get { return null; }
        }


        protected override void InnerClear()
        {
            base.InnerClear();
            Header = HIRecord.Create_FDavka_K();
            Rows = new List<HIRecord>();
        }

        protected override void InnerParse(string content)
        {
            // Clearing first discards any header, rows and codes from an earlier Parse on the same
            // instance.
            Clear();

            if (string.IsNullOrEmpty(content))
                throw new ArgumentNullException("content");

            // StringSplitOptions.None keeps empty pieces. For example, "X\r\n" splits to ["X",
            // ""], so lines[1] is empty and passes, while "X\r\nY\r\n" puts "Y" at index 1 and
            // throws.
            string[] lines = content.Split(new string[] { "\r\n" }, StringSplitOptions.None);
            Header.Parse(lines[0]);
            if (!string.IsNullOrEmpty(lines[1]))
                throw new ArgumentException("'K' must be last record in Bill Request FK.");
        }
    }

    internal class BillRequest_V : BillRequest
    {
        public BillRequest_V() : base() { }

        public override string Description
        {
            get { return Resources.FDAVKA_FVD_DESCRIPTION; }
        }

        public override long? Order
        {
            get
            {
                // A value that is blank after trimming yields null instead of a parse attempt.
                if (!string.IsNullOrEmpty(this.Header["VCIS"].Value.Trim()))
                    return HIItem.GetLong(Header["VCIS"].Value);
                else
                    return null;
            }
        }

        public override string Period
        {
            get { return Header["VROK"].Value + "/" + Header["VMES"].Value; }
        }

        public override decimal Price
        {
            get
            {
                if (!string.IsNullOrEmpty(this.Header["VFINC"].Value.Trim()))
                    return HIItem.GetDecimal(this.Header["VFINC"].Value);
                else
                    return 0;
            }
        }

        public override long? Body
        {
            get
            {
                if (!string.IsNullOrEmpty(this.Header["VFINBOD"].Value.Trim()))
                    return HIItem.GetLong(this.Header["VFINBOD"].Value);
                else
                    return null;
            }
        }

        public override decimal? ZUM
        {
            get
            {
                if (!string.IsNullOrEmpty(this.Header["VFINKC"].Value.Trim()))
                    return HIItem.GetDecimal(this.Header["VFINKC"].Value);
                else
                    return null;
            }
        }


        protected override void InnerClear()
        {
            base.InnerClear();
            Header = HIRecord.Create_FDavka_V();
            Rows = new List<HIRecord>();
        }

        protected override void InnerParse(string content)
        {
            Clear();

            if (string.IsNullOrEmpty(content))
                throw new ArgumentNullException("content");

            string[] lines = content.Split(new string[] { "\r\n" }, StringSplitOptions.None);
            Header.Parse(lines[0]);

            for (int i = 1; i < lines.Length; i++)
            {
                string line = lines[i];
                // The last element must be empty, which means the content must end with CRLF. For
                // example, a header, one D line and a final CRLF split to three elements, and the
                // loop returns at index 2.
                if (i == lines.Length - 1)
                {
                    if (!string.IsNullOrEmpty(line))
                        throw new ArgumentException("Posledný riadok musí byť prázdny.");
                    else
                        return;
                }

                // The first character of the line picks the record type. Only FDavka_D rows are
                // accepted between the header and the final empty element.
                HIRecordTypeEnum type = HIRecord.GetRecordType(HIFileTypeEnum.FDavka, line.Substring(0, 1));
                if (type != HIRecordTypeEnum.FDavka_D)
                    throw new ArgumentException("Allowed types for bill request 'V' are 'D','K'.");

                HIRecord record = HIRecord.Create(type, new Version());
                // Order is the line's index in the content, so the first D row gets 1 because the
                // header sits at index 0.
                record.Order = i;
                record.Parse(line);
                Rows.Add(record);
            }
        }
    }

    /// <summary>
    /// Header-only request like the K kind. Its order, period and price come from Z header fields,
    /// while body and ZUM are always null.
    /// </summary>
    internal class BillRequest_Z : BillRequest
    {
        public BillRequest_Z() : base() { }

        public override string Description
        {
            get { return Resources.FDAVKA_FZ_DESCRIPTION; }
        }

        public override long? Order
        {
            get
            {
                if (!string.IsNullOrEmpty(this.Header["ZCIS"].Value.Trim()))
                    return HIItem.GetLong(Header["ZCIS"].Value);
                else
                    return null;
            }
        }

        public override string Period
        {
            get { return Header["ZROK"].Value + "/" + Header["ZMES"].Value; }
        }

        public override decimal Price
        {
            get
            {
                if (!string.IsNullOrEmpty(this.Header["ZFINC"].Value.Trim()))
                    return HIItem.GetDecimal(this.Header["ZFINC"].Value);
                else
                    return 0;
            }
        }

        public override long? Body
        {
            get { return null; }
        }

        public override decimal? ZUM
        {
            get { return null; }
        }

        public decimal? FinKapitace { get; set; }

        protected override void InnerClear()
        {
            base.InnerClear();
            Header = HIRecord.Create_FDavka_Z();
            Rows = new List<HIRecord>();
        }

        protected override void InnerParse(string content)
        {
            Clear();

            if (string.IsNullOrEmpty(content))
                throw new ArgumentNullException("content");

            string[] lines = content.Split(new string[] { "\r\n" }, StringSplitOptions.None);
            Header.Parse(lines[0]);
            if (!string.IsNullOrEmpty(lines[1]))
                throw new ArgumentException("'Z' must be last record in Bill Request FZ.");

        }
    }
}
