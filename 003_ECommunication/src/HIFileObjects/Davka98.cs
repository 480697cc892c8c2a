/*
 * Davka subtype bound to the KDavka98 file type. It returns "AZ" from the override for rows
 * following a D record and takes its description from resources.
 */
using ECommunication.Properties;
using System;

namespace ECommunication.HIFileObjects
{
    internal class Davka98 : Davka
    {
        public Davka98(Version drVersion) : base(drVersion) { }

        protected override string GetFirstLetterListOfRowWhichFollowRecordD()
        {
            return "AZ";
        }

        internal override HIFileTypeEnum HIFileType
        {
            get { return HIFileTypeEnum.KDavka98; }
        }

        public override string Description
        {
            get { return Resources.Davka98Description; }
        }
    }
}
