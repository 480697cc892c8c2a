/*
 * Doklad whose header is a KDavka A record and whose file type is chosen at construction from
 * KDavka98, KDavka81 or KDavka90. Price and body are read from the HCCEL and HCBOD header fields,
 * with a blank field giving 0. GetOdb returns the HODB value and GetHeltInsuranceCode returns the
 * HCPO value.
 */
using System;
using System.Collections.Generic;

namespace ECommunication.HIFileObjects
{
    internal class Doklad_A : Doklad
    {
        private HIFileTypeEnum davkaType;

        public Doklad_A(HIFileTypeEnum davkaType, Version drVersion)
            : base(drVersion)
        {
            SetHIFileType(davkaType);
        }


        internal override HIFileTypeEnum HIFileType
        {
            get { return davkaType; }
        }

        /// <summary>
        /// Any other file type throws ArgumentException, so an unsupported type fails the
        /// constructor instead of leaving davkaType at its default.
        /// </summary>
        private void SetHIFileType(HIFileTypeEnum value)
        {
            switch (value)
            {
                case HIFileTypeEnum.KDavka98:
                case HIFileTypeEnum.KDavka81:
                case HIFileTypeEnum.KDavka90:
                    this.davkaType = value;
                    break;
                default:
                    throw new ArgumentException(string.Format("Davkatype '{0}' not supported for this doklad.", value.ToString()));
            }
        }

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

        /// <summary>
        /// The null-conditional operators return null when Header or the HODB item is null, instead
        /// of throwing.
        /// </summary>
        internal override string GetOdb()
        {
            return Header?["HODB"]?.Value;
        }

        protected override void InnerClear()
        {
            base.InnerClear();
            Header = HIRecord.Create_KDavka_A();
            Rows = new List<HIRecord>();
        }

        internal override string GetHeltInsuranceCode()
        {
            return Header?["HCPO"]?.Value;
        }
    }
}
