/*
 * Batch variant that hands the Davka base HIRecord.TYP_R as the row-type list after a D record,
 * reports KDavka10 and reads Description from resources.
 */
using System;

namespace ECommunication.HIFileObjects
{
    class Davka10 : Davka
    {
        public Davka10(Version drVersion)
            : base(drVersion) { }

        protected override string GetFirstLetterListOfRowWhichFollowRecordD() => HIRecord.TYP_R;

        internal override HIFileTypeEnum HIFileType => HIFileTypeEnum.KDavka10;

        public override string Description { get => Properties.Resources.Davka10Description; }
    }
}
