/*
 * Doklad for KDavka14 batches. InnerClear gives it an F header for DrVersion and an empty row
 * list, GetPrice sums the MFI1 column of TYP_M rows, and GetBody, GetOdb and GetHeltInsuranceCode
 * return 0 or null.
 */
using System;

namespace ECommunication.HIFileObjects
{
    class Doklad_F : Doklad
    {
        public Doklad_F(Version drVersion)
            : base(drVersion) { }

        #region public overrides

        public override decimal GetPrice()
        {
            decimal result = decimal.Zero;

            // A null Rows list yields zero, and TYP_M rows with a blank MFI1 are skipped so
            // GetDecimal never sees empty text. For example, MFI1 values "5" and " " sum to 5.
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
        /// Base state is reset before a fresh F header for DrVersion replaces Header, and Rows
        /// becomes an empty list, which leaves the price at zero.
        /// </summary>
        protected override void InnerClear()
        {
            base.InnerClear();
            Header = HIRecord.Create_KDavka_F(DrVersion);
            Rows = new System.Collections.Generic.List<HIRecord>();
        }

        #endregion

        internal override HIFileTypeEnum HIFileType => HIFileTypeEnum.KDavka14;

        internal override string GetHeltInsuranceCode()
        {
            return null;
        }
    }
}
