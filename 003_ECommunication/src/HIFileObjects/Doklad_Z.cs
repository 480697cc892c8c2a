/*
 * Doklad with a KDavka Z header whose file type is given at construction and must be KDavka99,
 * KDavka98, KDavka81 or KDavka90. Only the price is read from the header, from HCCEL. GetBody
 * always returns 0 and GetHeltInsuranceCode always returns null.
 */
using ECommunication.Properties;
using System;
using System.Collections.Generic;

namespace ECommunication.HIFileObjects
{
    internal class Doklad_Z : Doklad
    {
        private HIFileTypeEnum davkaType;

        /// <summary>
        /// Private, so outside this class instances come only from the public constructor and
        /// always get a checked file type.
        /// </summary>
        private Doklad_Z(Version drVersion) : base(drVersion) { }

        public Doklad_Z(HIFileTypeEnum davkaType, Version drVersion) : this(drVersion)
        {
            SetHIFileType(davkaType);
        }

        /// <summary>
        /// A blank HCCEL after trimming gives 0.
        /// </summary>
        public override decimal GetPrice()
        {
            if (!string.IsNullOrEmpty(this.Header["HCCEL"].Value.Trim()))
                return HIItem.GetDecimal(this.Header["HCCEL"].Value);
            else
                return 0;
        }

        public override long GetBody()
        {
            return 0;
        }

        internal override string GetOdb()
        {
            return Header?["HODB"]?.Value;
        }

        protected override void InnerClear()
        {
            base.InnerClear();
            Header = HIRecord.Create_KDavka_Z();
            Rows = new List<HIRecord>();
        }

        internal override HIFileTypeEnum HIFileType
        {
            get { return davkaType; }
        }

        internal override string GetHeltInsuranceCode()
        {
            return null;
        }

        /// <summary>
        /// Any other value throws ArgumentException from the constructor, so no instance keeps an
        /// unchecked davkaType.
        /// </summary>
        private void SetHIFileType(HIFileTypeEnum value)
        {
            switch (value)
            {
                case HIFileTypeEnum.KDavka99:
                case HIFileTypeEnum.KDavka98:
                case HIFileTypeEnum.KDavka81:
                case HIFileTypeEnum.KDavka90:
                    this.davkaType = value;
                    break;
                default:
                    throw new ArgumentException(string.Format("Davkatype '{0}' not supported for this doklad.", value.ToString()));
            }
        }
    }
}
