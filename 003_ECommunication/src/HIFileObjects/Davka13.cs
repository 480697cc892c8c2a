/*
 * Batch variant for KDavka13 that hands the Davka base HIRecord.TYP_O as the row-type list after a
 * D record, matching Doklad_O's file type.
 */
using System;

namespace ECommunication.HIFileObjects
{
    class Davka13 : Davka
    {
        public Davka13(Version drVersion)
            : base(drVersion) { }

        protected override string GetFirstLetterListOfRowWhichFollowRecordD() => HIRecord.TYP_O;

        internal override HIFileTypeEnum HIFileType => HIFileTypeEnum.KDavka13;

        public override string Description { get => Properties.Resources.Davka13Description; }
    }
}
