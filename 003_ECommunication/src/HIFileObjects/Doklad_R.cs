/*
 * Document variant of file type KDavka10 whose price is the sum of the RFI1 and RFI2 header
 * fields. Body is always zero, and the ODB and insurance-code getters always return null. Clearing
 * builds the header from the document's DrVersion.
 */
using System;
using System.Collections.Generic;
using ECommunication.HIFileObjects.Exceptions;
using ECommunication.Properties;

namespace ECommunication.HIFileObjects
{
    class Doklad_R : Doklad
    {
        public Doklad_R(Version drVersion) : base(drVersion)
        {
        }

        internal override HIFileTypeEnum HIFileType
        {
            get { return HIFileTypeEnum.KDavka10; }
        }

        public override decimal GetPrice()
        {
            // Each field adds zero when blank. For example, "10.50" plus a blank field gives
            // 10.50. A non-blank field outside the digits-dot-digits form throws
            // InvalidDecimalValueException.
            decimal price = (string.IsNullOrEmpty(Header["RFI1"].Value.Trim()) ? decimal.Zero : HIItem.GetDecimal(Header["RFI1"].Value)) +
                                                (string.IsNullOrEmpty(Header["RFI2"].Value.Trim()) ? decimal.Zero : HIItem.GetDecimal(Header["RFI2"].Value));
            return price;
        }

        public override long GetBody()
        {
          return 0;
        }

        internal override string GetOdb()
        {
            return null;
        }

        protected override void InnerClear()
        {
            base.InnerClear();
            // The header layout depends on DrVersion, which is passed in here.
            Header = HIRecord.Create_KDavka_R10(DrVersion);
            Rows = new List<HIRecord>();
        }

        internal override string GetHeltInsuranceCode()
        {
            return null;
        }
    }
}
