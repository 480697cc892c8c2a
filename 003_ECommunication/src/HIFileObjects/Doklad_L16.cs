/*
 * Doklad for KDavka16 batches. InnerClear gives it an L16 header and an empty row list, GetPrice
 * sums the CENA_POB column of TYP_L rows, and the other overrides return 0 or null.
 */
using System;

namespace ECommunication.HIFileObjects
{
    class Doklad_L16 : Doklad
    {
        public Doklad_L16(Version drVersion)
            : base(drVersion) { }

        #region public overrides

        public override decimal GetPrice()
        {
            decimal result = decimal.Zero;

            // A null Rows list yields zero, and TYP_L rows whose CENA_POB is blank after trimming
            // are skipped. For example, values "20" and "" total 20.
            if (Rows != null)
                foreach (HIRecord line in Rows)
                    if (line[HIRecord.C_TYP].Value == HIRecord.TYP_L && !string.IsNullOrEmpty(line[HIRecord.C_CENA_POB].Value.Trim()))
                        result += HIItem.GetDecimal(line[HIRecord.C_CENA_POB].Value);

            return result;
        }

        internal override string GetOdb() => null;

        public override long GetBody()
        {
            return 0L;
        }

        /// <summary>
        /// Base state is reset before Header is rebuilt as an L16 header for DrVersion and Rows is
        /// emptied, so earlier rows do not leak into GetPrice.
        /// </summary>
        protected override void InnerClear()
        {
            base.InnerClear();
            Header = HIRecord.Create_KDavka_L16(DrVersion);

            Rows = new System.Collections.Generic.List<HIRecord>();
        }

        #endregion

        internal override HIFileTypeEnum HIFileType => HIFileTypeEnum.KDavka16;

        internal override string GetHeltInsuranceCode()
        {
            return null;
        }
    }
}
