/*
 * Davka subtype bound to the KDavka80 file type. It returns "H" from the override for rows
 * following a D record and takes its description from resources.
 */
using ECommunication.Properties;
using System;

namespace ECommunication.HIFileObjects
{
    internal class Davka80 : Davka
    {
        public Davka80(Version drVersion) : base(drVersion) { }

        protected override string GetFirstLetterListOfRowWhichFollowRecordD()
        {
            return "H";
        }

        internal override HIFileTypeEnum HIFileType
        {
            get { return HIFileTypeEnum.KDavka80; }
        }

        public override string Description
        {
            get { return Resources.Davka80Description; }
        }
    }
}
