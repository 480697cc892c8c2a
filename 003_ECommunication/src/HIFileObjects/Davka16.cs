/*
 * Batch variant for KDavka16 that hands the Davka base HIRecord.TYP_L as the row-type list after a
 * D record, the same list Davka23 uses.
 */
using System;

namespace ECommunication.HIFileObjects
{
    class Davka16 : Davka
    {
        public Davka16(Version drVersion)
            : base(drVersion) { }

        protected override string GetFirstLetterListOfRowWhichFollowRecordD() => HIRecord.TYP_L;

        internal override HIFileTypeEnum HIFileType => HIFileTypeEnum.KDavka16;

        public override string Description { get => Properties.Resources.Davka16Description; }
    }
}
