/*
 * Doklad for KDavka21 batches. InnerClear builds a Z21 header and an empty row list, price and
 * body are always 0, and the insurance code comes from the header's ZZP field.
 */
using System;

namespace ECommunication.HIFileObjects
{
    class Doklad_Z21 : Doklad
    {
        public Doklad_Z21(Version drVersion)
            : base(drVersion) { }

        public override decimal GetPrice() => 0;

        public override long GetBody()
        {
            return 0L;
        }

        internal override string GetOdb()
        {
            return null;
        }

        /// <summary>
        /// Base state is reset before Header is rebuilt for DrVersion and Rows is emptied, so the
        /// ZZP lookup reads the fresh header.
        /// </summary>
        protected override void InnerClear()
        {
            base.InnerClear();
            Header = HIRecord.Create_KDavka_Z21(DrVersion);

            Rows = new System.Collections.Generic.List<HIRecord>();
        }

        /// <summary>
        /// Returns null when Header is null or the ZZP lookup yields null.
        /// </summary>
        internal override string GetHeltInsuranceCode()
        {
            return Header?["ZZP"]?.Value;
        }

        internal override HIFileTypeEnum HIFileType => HIFileTypeEnum.KDavka21;
    }
}
