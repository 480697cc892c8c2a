/*
 * Doklad for KDavka13 batches. InnerClear builds an O header and an empty row list, GetPrice sums
 * the OFI1 column over TYP_O rows, and GetOdb reads OODB from the header.
 */
using System;

namespace ECommunication.HIFileObjects
{
    class Doklad_O : Doklad
    {
        public Doklad_O(Version drVersion)
            : base(drVersion) { }

        public override decimal GetPrice()
        {
            decimal result = decimal.Zero;
            
            // A null Rows list yields zero, and TYP_O rows with a blank OFI1 are skipped. For
            // example, OFI1 values "4" and "6" total 10.
            if (Rows != null)
                foreach (HIRecord line in Rows)
                    if (line[HIRecord.C_TYP].Value == HIRecord.TYP_O && !string.IsNullOrEmpty(line[HIRecord.C_OFI1].Value.Trim()))
                        result += HIItem.GetDecimal(line[HIRecord.C_OFI1].Value);

            return result;
        }

        public override long GetBody()
        {
            return 0L;
        }

        /// <summary>
        /// Returns null when Header is null or the OODB lookup yields null, instead of throwing.
        /// </summary>
        internal override string GetOdb() => Header?["OODB"]?.Value;

        #region protected overrides

        /// <summary>
        /// Base state is reset before Header is replaced by an O header for DrVersion and Rows is
        /// emptied, so GetOdb reads the new header afterwards.
        /// </summary>
        protected override void InnerClear()
        {
            base.InnerClear();
            Header = HIRecord.Create_KDavka_O(DrVersion);
            Rows = new System.Collections.Generic.List<HIRecord>();
        }

        #endregion

        internal override HIFileTypeEnum HIFileType => HIFileTypeEnum.KDavka13;

        internal override string GetHeltInsuranceCode()
        {
            return null;
        }
    }
}
