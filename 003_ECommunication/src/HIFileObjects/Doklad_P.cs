/*
 * Doklad fixed to the KDavka05 file type, with a KDavka P header. Price and body come from PHCEL
 * and PCBOD, with 0 when blank. GetOdb reads PODB and GetHeltInsuranceCode reads PCPO.
 */
using System;
using System.Collections.Generic;

namespace ECommunication.HIFileObjects
{
    internal class Doklad_P : Doklad
    {
        public Doklad_P(Version drVersion) : base(drVersion) { }

        /// <summary>
        /// A value that is blank after trimming returns 0 without calling HIItem.GetDecimal. Other
        /// text goes to that parser untrimmed.
        /// </summary>
        public override decimal GetPrice()
        {
            if (!string.IsNullOrEmpty(this.Header["PHCEL"].Value.Trim()))
                return HIItem.GetDecimal(this.Header["PHCEL"].Value);
            else
                return 0;
        }

        public override long GetBody()
        {
            if (!string.IsNullOrEmpty(Header["PCBOD"].Value.Trim()))
                return HIItem.GetLong(Header["PCBOD"].Value);
            else
                return 0;
        }

        internal override string GetOdb()
        {
            return Header?["PODB"]?.Value;
        }

        protected override void InnerClear()
        {
            base.InnerClear();
            Header = HIRecord.Create_KDavka_P();
            Rows = new List<HIRecord>();
        }

        internal override HIFileTypeEnum HIFileType
        {
            get { return HIFileTypeEnum.KDavka05; }
        }

        internal override string GetHeltInsuranceCode()
        {
            return Header?["PCPO"]?.Value;
        }
    }
}
