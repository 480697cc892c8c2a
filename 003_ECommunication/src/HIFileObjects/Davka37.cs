/*
 * Batch variant that hands the Davka base HIRecord.TYP_W as the row-type list after a D record,
 * reports KDavka37 and reads Description from resources.
 */
using System;

namespace ECommunication.HIFileObjects
{
    class Davka37 : Davka
    {
        public Davka37(Version drVersion)
            : base(drVersion) { }

        protected override string GetFirstLetterListOfRowWhichFollowRecordD() => HIRecord.TYP_W;

        internal override HIFileTypeEnum HIFileType => HIFileTypeEnum.KDavka37;

        public override string Description { get => Properties.Resources.Davka37Description; }
    }
}
