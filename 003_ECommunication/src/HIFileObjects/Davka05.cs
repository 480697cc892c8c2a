/*
 * Batch variant that hands the Davka base HIRecord.TYP_P as the row-type list after a D record,
 * reports KDavka05 and reads Description from resources.
 */
using System;

namespace ECommunication.HIFileObjects
{
    class Davka05 : Davka
    {
        public Davka05(Version drVersion)
            : base(drVersion) { }

        protected override string GetFirstLetterListOfRowWhichFollowRecordD() => HIRecord.TYP_P;

         internal override HIFileTypeEnum HIFileType => HIFileTypeEnum.KDavka05;

        public override string Description { get => Properties.Resources.Davka05Description; }
    }
}
