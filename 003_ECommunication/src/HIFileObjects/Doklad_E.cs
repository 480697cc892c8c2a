/*
 * Document variant whose price and body count come from the ECCEL and ECBOD header fields, each
 * reading as zero when blank. Clearing rebuilds the header through Create_KDavka_E and empties the
 * rows, and the file type is always KDavka90.
 */
using System;
using System.Collections.Generic;

using ECommunication.Properties;

namespace ECommunication.HIFileObjects
{
    class Doklad_E : Doklad
    {
        public Doklad_E(Version drVersion) : base(drVersion)
        {
        }

        public override decimal GetPrice()
        {
            // Whitespace-only text counts as absent. Any other text must match GetDecimal's
            // digits-dot-digits form, or InvalidDecimalValueException reaches the caller.
            if (!string.IsNullOrEmpty(Header["ECCEL"].Value.Trim()))
            {
                return HIItem.GetDecimal(Header["ECCEL"].Value);
            }
            return decimal.Zero;
        }

        public override long GetBody()
        {
            if (!string.IsNullOrEmpty(Header["ECBOD"].Value.Trim()))
            {
                return HIItem.GetLong(Header["ECBOD"].Value);
            }
            return 0;
        }

        internal override string GetOdb()
        {
            return Header?["EODB"]?.Value;
        }

        protected override void InnerClear()
        {
            // Base clearing runs first, so the header and row list assigned here are the ones left
            // in place.
            base.InnerClear();
            Header = HIRecord.Create_KDavka_E();
            Rows = new List<HIRecord>();
        }

        internal override HIFileTypeEnum HIFileType
        {
            get
            {
                return HIFileTypeEnum.KDavka90;
            }
        }

        internal override string GetHeltInsuranceCode()
        {
            return Header?["ECPO"]?.Value;
        }
    }
}
