/*
 * Batch variant that hands the Davka base HIRecord.TYP_J as the row-type list after a D record,
 * reports KDavka36 and reads Description from resources.
 */
using System;

namespace ECommunication.HIFileObjects
{
    class Davka36 : Davka
    {
        public Davka36(Version drVersion)
            : base(drVersion) { }

        protected override string GetFirstLetterListOfRowWhichFollowRecordD() => HIRecord.TYP_J;

        internal override HIFileTypeEnum HIFileType => HIFileTypeEnum.KDavka36;

        public override string Description { get => Properties.Resources.Davka36Description; }
    }
}
