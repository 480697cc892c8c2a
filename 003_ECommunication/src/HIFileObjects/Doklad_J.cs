/*
 * Doklad fixed to the KDavka36 file type, with a KDavka J36 header. Price and body come from the
 * HCEL and HBOD fields and give 0 when blank. GetOdb returns HODB and GetHeltInsuranceCode returns
 * HCPO.
 */
using System;
using System.Collections.Generic;

namespace ECommunication.HIFileObjects
{
    internal class Doklad_J : Doklad
    {
        public Doklad_J(Version drVersion) : base(drVersion) { }

        public override decimal GetPrice()
        {
            if (!string.IsNullOrEmpty(this.Header["HCEL"].Value.Trim()))
                return HIItem.GetDecimal(this.Header["HCEL"].Value);
            else
                return 0;
        }

        public override long GetBody()
        {
            if (!string.IsNullOrEmpty(Header["HBOD"].Value.Trim()))
                return HIItem.GetLong(Header["HBOD"].Value);
            else
                return 0;
        }

        internal override string GetOdb()
        {
            return Header?["HODB"]?.Value;
        }

        /// <summary>
        /// Calls the base reset, then replaces Header with a new J36 record and Rows with an empty
        /// list.
        /// </summary>
        protected override void InnerClear()
        {
            base.InnerClear();
            Header = HIRecord.Create_KDavka_J36();
            Rows = new List<HIRecord>();
        }

        internal override HIFileTypeEnum HIFileType
        {
            get { return HIFileTypeEnum.KDavka36; }
        }

        internal override string GetHeltInsuranceCode()
        {
            return Header?["HCPO"]?.Value;
        }
    }
}
