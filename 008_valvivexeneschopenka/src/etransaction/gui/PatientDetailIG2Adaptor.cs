/*
 * Exposes a GetPacsIVItemWrapper patient record through the IPatientItem display interface. Each
 * field becomes a TextBlock built by Helper.BuildTextBlock. The birth date is reformatted, and the
 * phone is picked from two source numbers. The system code and name are forwarded from the
 * supplied IIntegrationSystemAware. Every field uses null-conditional access, so a null wrapper or
 * a null Patient passes null to BuildTextBlock instead of throwing.
 */
using System;
using System.Windows.Controls;
using valvivex.eneschopenka.etransaction.Wrapper;
using valvivex.etransaction.Integration;
using valvivex.etransaction.Tools;

namespace valvivex.eneschopenka.etransaction.gui
{
    public class PatientDetailIG2Adaptor : IPatientItem, IIntegrationSystemAware
    {
        private readonly GetPacsIVItemWrapper inner;
        private readonly IIntegrationSystemAware integrationSystem;

        public PatientDetailIG2Adaptor(GetPacsIVItemWrapper conflictPatientForAssign, IIntegrationSystemAware integrationSystem)
        {
            inner = conflictPatientForAssign;
            this.integrationSystem = integrationSystem;
        }

        public TextBlock AddressCity => Helper.BuildTextBlock(inner?.Patient?.City);

        public TextBlock AddressDescriptiveNumber => Helper.BuildTextBlock(inner?.Patient?.Housenumber);

        public TextBlock AddressGuideNumber => Helper.BuildTextBlock(inner?.Patient?.GuideNumber);

        public TextBlock AddressPostCode => Helper.BuildTextBlock(inner?.Patient?.PostCode);

        public TextBlock AddressStreet => Helper.BuildTextBlock(inner?.Patient?.Street);

        /// <summary>
        /// The date is expected as yyyyMMdd and is re-rendered as the current culture's short date.
        /// For example, "19850314" shows as 14.03.1985 under Czech culture. A blank or unparseable
        /// value is passed through unchanged.
        /// </summary>
        public TextBlock BirthDate
        {
            get
            {
                string value = inner?.Patient?.Dayofbirth;
                string toWrite;
                DateTime date;
                if (!string.IsNullOrWhiteSpace(value) && DateTime.TryParseExact(value, "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out date))
                {
                    toWrite = date.ToString("d", System.Globalization.CultureInfo.CurrentCulture);
                }
                else
                {
                    toWrite = value;
                }
                return Helper.BuildTextBlock(toWrite);
            }
        }

        public TextBlock BirthNumber => Helper.BuildTextBlock(inner?.Patient?.BirthNumber);

        public TextBlock ContactEmail => Helper.BuildTextBlock(inner?.Patient?.Email);

        public TextBlock ContactPhone
        {
            get
            {
                string mobile = inner?.Patient?.Mobilenumber;
                string home = inner?.Patient?.Phonenumber;
                string value;
                // The mobile number wins whenever it has any non-whitespace text. Otherwise the
                // home number is used, even if it is also empty or null.
                if (!string.IsNullOrWhiteSpace(mobile))
                {
                    value = mobile;
                }
                else
                {
                    value = home;
                }
                return Helper.BuildTextBlock(value);
            }
        }

        public TextBlock FirstName => Helper.BuildTextBlock(inner?.Patient?.Firstname);

        /// <summary>
        /// Id stays a plain string because callers use it as a key, for example in the assign and
        /// undelete callbacks.
        /// </summary>
        public string Id => inner?.Patient?.Id;

        public TextBlock InsuranceCompanyCode => Helper.BuildTextBlock(inner?.Patient?.Zp);

        public TextBlock InsuranceNumber => Helper.BuildTextBlock(inner?.Patient?.InsurantId);

        public string IntegrationSystemCode => integrationSystem.IntegrationSystemCode;

        public TextBlock LastName => Helper.BuildTextBlock(inner?.Patient?.Lastname);

        public string SystemName => integrationSystem.SystemName;
    }
}
