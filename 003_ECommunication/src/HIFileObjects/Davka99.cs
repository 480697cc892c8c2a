/*
 * Batch variant for KDavka99 whose row-type list after a D record joins two record types, unlike
 * the single-type lists of the other batches here.
 */
using System;

namespace ECommunication.HIFileObjects
{
    class Davka99 : Davka
    {
        public Davka99(Version drVersion)
            : base(drVersion) { }

        protected override string GetFirstLetterListOfRowWhichFollowRecordD() => HIRecord.TYP_H + HIRecord.TYP_Z;

        internal override HIFileTypeEnum HIFileType => HIFileTypeEnum.KDavka99;

        public override string Description { get => Properties.Resources.Davka99Description; }
    }
}
