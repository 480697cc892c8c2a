/*
 * Davka subtype bound to the KDavka90 file type. It returns "EZ" from the override for rows
 * following a D record and takes its description from resources.
 */
using ECommunication.Properties;
using System;

namespace ECommunication.HIFileObjects
{
    internal class Davka90 : Davka
    {
        public Davka90(Version drVersion) : base(drVersion) { }

        protected override string GetFirstLetterListOfRowWhichFollowRecordD()
        {
            return "EZ";
        }

        internal override HIFileTypeEnum HIFileType
        {
            get { return HIFileTypeEnum.KDavka90; }
        }

        public override string Description
        {
            get { return Resources.Davka90Description; }
        }
    }
}
