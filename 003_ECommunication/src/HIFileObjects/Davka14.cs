/*
 * Batch variant for KDavka14 that hands the Davka base HIRecord.TYP_F as the row-type list after a
 * D record, matching Doklad_F's file type.
 */
using System;

namespace ECommunication.HIFileObjects
{
    class Davka14 : Davka
    {
        public Davka14(Version drVersion)
            : base(drVersion) { }

        protected override string GetFirstLetterListOfRowWhichFollowRecordD() => HIRecord.TYP_F;

        internal override HIFileTypeEnum HIFileType => HIFileTypeEnum.KDavka14;

        public override string Description { get => Properties.Resources.Davka14Description; }
    }
}
