/*
 * Two Doklad kinds: T, fixed to KDavka34 with T-prefixed header fields, and W, fixed to KDavka37
 * with the same HCCEL, HCBOD, HODB and HCPO fields as Doklad_A. Both build their header from
 * DrVersion, so the header layout depends on the version held when InnerClear runs. Price and body
 * give 0 for a blank field.
 */
using System;
using System.Collections.Generic;

namespace ECommunication.HIFileObjects
{
    #region Doklad T
    internal class Doklad_T : Doklad
    {
        public Doklad_T(Version drVersion) : base(drVersion) { }

        public override decimal GetPrice()
        {
            if (!string.IsNullOrEmpty(this.Header["TCCEL"].Value.Trim()))
                return HIItem.GetDecimal(this.Header["TCCEL"].Value);
            else
                return 0;
        }

        public override long GetBody()
        {
            if (!string.IsNullOrEmpty(Header["TCBOD"].Value.Trim()))
                return HIItem.GetLong(Header["TCBOD"].Value);
            else
                return 0;
        }

        internal override string GetOdb()
        {
            return Header?["TODB"]?.Value;
        }

        /// <summary>
        /// DrVersion is read at this point, so a reset rebuilds the header for the same version and
        /// discards the previous header and rows.
        /// </summary>
        protected override void InnerClear()
        {
            base.InnerClear();
            Header = HIRecord.Create_KDavka_T(DrVersion);
            Rows = new List<HIRecord>();
        }

        internal override HIFileTypeEnum HIFileType
        {
            get { return HIFileTypeEnum.KDavka34; }
        }

        /// <summary>
        /// Returns null when Header or its TCPO item is null, rather than throwing.
        /// </summary>
        internal override string GetHeltInsuranceCode()
        {
            return Header?["TCPO"]?.Value;
        }
    }
    #endregion

    #region Doklad W
    internal class Doklad_W : Doklad
    {
        public Doklad_W(Version drVersion) : base(drVersion) { }

        public override decimal GetPrice()
        {
            if (!string.IsNullOrEmpty(this.Header["HCCEL"].Value.Trim()))
                return HIItem.GetDecimal(this.Header["HCCEL"].Value);
            else
                return 0;
        }

        public override long GetBody()
        {
            if (!string.IsNullOrEmpty(Header["HCBOD"].Value.Trim()))
                return HIItem.GetLong(Header["HCBOD"].Value);
            else
                return 0;
        }


        internal override string GetOdb()
        {
            return Header?["HODB"]?.Value;
        }

        /// <summary>
        /// As in Doklad_T, the W header is created for the current DrVersion, and Rows restarts
        /// empty.
        /// </summary>
        protected override void InnerClear()
        {
            base.InnerClear();
            Header = HIRecord.Create_KDavka_W(DrVersion);
            Rows = new List<HIRecord>();
        }

        internal override HIFileTypeEnum HIFileType
        {
            get { return HIFileTypeEnum.KDavka37; }
        }

        internal override string GetHeltInsuranceCode()
        {
            return Header?["HCPO"]?.Value;
        }
    }
    #endregion
}
