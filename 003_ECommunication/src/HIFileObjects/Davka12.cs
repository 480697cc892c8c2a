/*
 * Batch variant for KDavka12 that hands the Davka base HIRecord.TYP_B as the row-type list after a
 * D record, matching the B header Doklad_B builds.
 */
using System;

namespace ECommunication.HIFileObjects
{
    class Davka12 : Davka
    {
        public Davka12(Version drVersion)
            : base(drVersion) { }

        protected override string GetFirstLetterListOfRowWhichFollowRecordD() => HIRecord.TYP_B;

        internal override HIFileTypeEnum HIFileType => HIFileTypeEnum.KDavka12;

        public override string Description { get => Properties.Resources.Davka12Description; }
    }
}
