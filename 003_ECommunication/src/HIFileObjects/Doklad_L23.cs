/*
 * Doklad for KDavka23 batches. It prices like Doklad_L16 by summing CENA_POB over TYP_L rows, but
 * InnerClear builds an L23 header, and GetBody, GetOdb and GetHeltInsuranceCode return 0 or null.
 */
using System;

namespace ECommunication.HIFileObjects
{
    class Doklad_L23 : Doklad
    {
        public Doklad_L23(Version drVersion)
            : base(drVersion) { }

        #region public overrides

        public override decimal GetPrice()
        {
            decimal result = decimal.Zero;

            // A null Rows list yields zero, and blank CENA_POB values are skipped before parsing.
            // For example, TYP_L rows with "7" and "3" give 10.
            if (Rows != null)
                foreach (HIRecord line in Rows)
                    if (line[HIRecord.C_TYP].Value == HIRecord.TYP_L && !string.IsNullOrEmpty(line[HIRecord.C_CENA_POB].Value.Trim()))
                        result += HIItem.GetDecimal(line[HIRecord.C_CENA_POB].Value);

            return result;
        }

        public override long GetBody()
        {
            return 0L;
        }

        internal override string GetOdb()
        {
            return null;
        }

        /// <summary>
        /// Base state is reset first, then Header becomes a fresh L23 header for DrVersion and Rows
        /// an empty list, so the price restarts at zero.
        /// </summary>
        protected override void InnerClear()
        {
            base.InnerClear();
            Header = HIRecord.Create_KDavka_L23(DrVersion);
            Rows = new System.Collections.Generic.List<HIRecord>();
        }

        #endregion 


        internal override HIFileTypeEnum HIFileType => HIFileTypeEnum.KDavka23;

        internal override string GetHeltInsuranceCode()
        {
            return null;
        }
    }
}
