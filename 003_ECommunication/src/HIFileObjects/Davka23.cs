/*
 * Batch variant for KDavka23 that hands the Davka base HIRecord.TYP_L as the row-type list after a
 * D record, the same list Davka16 uses.
 */
using System;

namespace ECommunication.HIFileObjects
{
    class Davka23 : Davka
    {
        public Davka23(Version drVersion)
            : base(drVersion) { }

        protected override string GetFirstLetterListOfRowWhichFollowRecordD() => HIRecord.TYP_L;

        internal override HIFileTypeEnum HIFileType => HIFileTypeEnum.KDavka23;

        public override string Description { get => Properties.Resources.Davka23Description; }
    }
}
