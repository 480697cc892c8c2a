/*
 * Doklad for KDavka12 batches. InnerClear gives it a B header for DrVersion and an empty row list,
 * GetPrice sums the MFI1 column of TYP_M rows, and GetBody, GetOdb and GetHeltInsuranceCode return
 * 0 or null.
 */
using System;

namespace ECommunication.HIFileObjects
{
    class Doklad_B : Doklad
    {
        public Doklad_B(Version drVersion)
            : base(drVersion) { }

        #region public overrides

        public override decimal GetPrice()
        {
            decimal result = decimal.Zero;

            // A null Rows list yields zero, and rows whose MFI1 is blank after trimming are
            // skipped before GetDecimal runs. For example, TYP_M rows with MFI1 "10" and "" give
            // 10.
            if (Rows != null)
                foreach (HIRecord line in Rows)
                    if (line[HIRecord.C_TYP].Value == HIRecord.TYP_M && !string.IsNullOrEmpty(line[HIRecord.C_MFI1].Value.Trim()))
                        result += HIItem.GetDecimal(line[HIRecord.C_MFI1].Value);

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
        /// Base state is reset first, then Header is rebuilt for the current DrVersion and Rows is
        /// emptied, so GetPrice returns zero until rows are added again.
        /// </summary>
        protected override void InnerClear()
        {
            base.InnerClear();
            Header = HIRecord.Create_KDavka_B(DrVersion);
            Rows = new System.Collections.Generic.List<HIRecord>();
        }

        #endregion


        internal override HIFileTypeEnum HIFileType => HIFileTypeEnum.KDavka12;

        internal override string GetHeltInsuranceCode()
        {
            return null;
        }
    }
}
