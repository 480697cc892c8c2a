/*
 * Batch variant for KDavka21 that hands the Davka base HIRecord.TYP_Z as the row-type list after a
 * D record, and adds a lookup from group codes to labels.
 */
using System;

namespace ECommunication.HIFileObjects
{
    class Davka21 : Davka
    {
        public Davka21(Version drVersion)
            : base(drVersion) { }

        protected override string GetFirstLetterListOfRowWhichFollowRecordD() => HIRecord.TYP_Z;

        #region Static members

        /// <summary>
        /// Maps group codes "1" to "4", "98" and "99" to fixed labels. Any other code is returned
        /// unchanged, so "5" gives "5" and null falls through to default and gives null.
        /// </summary>
        internal static string GetSkupinaDescription(string skupinaKod)
        {
            switch (skupinaKod)
            {
                case "1": return "HVLP";
                case "2": return "IVLP";
                case "3": return "ZP";
                case "4": return "Stomatologie";
                case "98": return "Doprava";
                case "99": return "Výkony";
                default: return skupinaKod;
            }
        }

        #endregion

        internal override HIFileTypeEnum HIFileType => HIFileTypeEnum.KDavka21;

        public override string Description { get => Properties.Resources.Davka21Description; }
    }
}
