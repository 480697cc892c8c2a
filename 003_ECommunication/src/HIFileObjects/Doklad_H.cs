/*
 * Document variant whose file type is chosen at construction, and only UNDEFINED and KDavka99 are
 * accepted. The type decides two things: whether price and body are read from the HCCEL and HCBOD
 * header fields, and which header factory InnerClear uses. An UNDEFINED document reports zero
 * price and zero body without reading its header.
 */
using System;
using ECommunication.HIFileObjects.Exceptions;
using ECommunication.Properties;

namespace ECommunication.HIFileObjects
{
    class Doklad_H : Doklad
    {
        private HIFileTypeEnum davkaType;

        /// <summary>
        /// Private, so every instance is built through the public constructor and its type passes
        /// through SetHIFileType.
        /// </summary>
        private Doklad_H(Version drVersion)
            : base(drVersion)
        {
        }

        public Doklad_H(HIFileTypeEnum davkaType, Version drVersion)
            : this(drVersion)
        {
            // The field is assigned here, after the base constructor has finished. Until then it
            // holds the enum's default value.
            SetHIFileType(davkaType);
        }

        public override decimal GetPrice()
        {
            // An UNDEFINED document returns zero before the header is read, so its header fields
            // are never parsed here.
            if (this.HIFileType == HIFileTypeEnum.UNDEFINED)
            {
                return decimal.Zero;
            }
            if (!string.IsNullOrEmpty(Header["HCCEL"].Value.Trim()))
            {
                return HIItem.GetDecimal(Header["HCCEL"].Value);
            }
            return decimal.Zero;

        }

        public override long GetBody()
        {
            if (this.HIFileType == HIFileTypeEnum.UNDEFINED)
            {
                return 0;
            }
            if (!string.IsNullOrEmpty(Header["HCBOD"].Value.Trim()))
            {
                    return HIItem.GetLong(Header["HCBOD"].Value);
            }
            return 0;
        }

        internal override string GetOdb()
        {
            return Header?["HODB"]?.Value;

        }

        protected override void InnerClear()
        {
            base.InnerClear();
            // UNDEFINED gets the header from Create_KDavka_H80, and KDavka99 gets the one from
            // Create_KDavka_H.
            if(this.HIFileType==HIFileTypeEnum.UNDEFINED)
            {
                Header = HIRecord.Create_KDavka_H80();
            }
            else
            {
                Header = HIRecord.Create_KDavka_H();
            }
            Rows = new System.Collections.Generic.List<HIRecord>();
        }

        internal override HIFileTypeEnum HIFileType
        {
            get { return davkaType; }
        }

        internal override string GetHeltInsuranceCode()
        {
            return Header?["HCPO"]?.Value;
        }

        private void SetHIFileType(HIFileTypeEnum value)
        {
            // Any other type, for example KDavka90, throws ArgumentException and the constructor
            // fails.
            if (value == HIFileTypeEnum.UNDEFINED || value == HIFileTypeEnum.KDavka99)
            {
                this.davkaType = value;
            }
            else
            {
                throw new ArgumentException(string.Format("Davkatype '{0}' not supported for this doklad.", value.ToString()));
            }
        }
    }
}
