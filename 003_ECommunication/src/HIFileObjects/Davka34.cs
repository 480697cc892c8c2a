/*
 * Batch variant that hands the Davka base HIRecord.TYP_T as the row-type list after a D record,
 * reports KDavka34 and reads Description from resources.
 */
using System;

namespace ECommunication.HIFileObjects
{
    class Davka34 : Davka
    {
        public Davka34(Version drVersion)
            : base(drVersion) { }

        protected override string GetFirstLetterListOfRowWhichFollowRecordD() => HIRecord.TYP_T;

        internal override HIFileTypeEnum HIFileType => HIFileTypeEnum.KDavka34;

        public override string Description { get => Properties.Resources.Davka34Description; }
    }
}
