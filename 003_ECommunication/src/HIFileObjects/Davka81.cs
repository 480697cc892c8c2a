/*
 * Davka subtype bound to the KDavka81 file type. It returns "AZ" from the override for rows
 * following a D record and takes its description from resources.
 */
using ECommunication.Properties;
using System;

namespace ECommunication.HIFileObjects
{
    internal class Davka81 : Davka
    {
        public Davka81(Version drVersion) : base(drVersion) { }

        protected override string GetFirstLetterListOfRowWhichFollowRecordD()
        {
            return "AZ";
        }

        internal override HIFileTypeEnum HIFileType
        {
            get { return HIFileTypeEnum.KDavka81; }
        }

        public override string Description
        {
            get { return Resources.Davka81Description; }
        }
    }
}
