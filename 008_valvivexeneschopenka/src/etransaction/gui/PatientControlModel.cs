/*
 * Presents one conflict patient to a detail view, pairing for each field the value from the nested
 * G2patient record with the value from the outer record. Update stores the wrapper and raises
 * change notifications for the displayed fields; until it is called every getter sees a null
 * wrapper and passes nulls on. Each field getter hands the G2patient object and the two values to
 * Helper.BuildDiffTextBlock, and the TextBlock it returns is what the view shows.
 */
namespace valvivex.eneschopenka.etransaction.gui
{
    using valvivex.eneschopenka.etransaction.Wrapper;
    using valvivex.etransaction.Integration;
    using valvivex.etransaction.Tools;
    using valvivex.lib;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Threading;

    public class PatientControlModel : IModel, INotifyPropertyChanged, IPatientItem, IIntegrationSystemAware
    {
        private readonly IIntegrationSystemAware integrationSystem;
        /// <summary>
        /// Current patient wrapper; null before the first Update, which every getter tolerates
        /// through null-conditional access.
        /// </summary>
        private ConflictPatientWrapper inner;

        public PatientControlModel(IIntegrationSystemAware integrationSystem)
        {
            this.integrationSystem = integrationSystem;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Each diff property passes its arguments in the same order: the G2patient object, its
        /// value, then the outer record's value. New fields should keep that order.
        /// </summary>
        public TextBlock AddressCity
        {
            get { return Helper.BuildDiffTextBlock(this.inner?.G2patient, this.inner?.G2patient?.User?.Address?.City, this.inner?.User?.Address?.City); }
        }

        public TextBlock AddressDescriptiveNumber
        {
            get { return Helper.BuildDiffTextBlock(this.inner?.G2patient, this.inner?.G2patient?.User?.Address?.DescriptiveNumber, this.inner?.User?.Address?.DescriptiveNumber); }
        }

        public TextBlock AddressGuideNumber
        {
            get { return Helper.BuildDiffTextBlock(this.inner?.G2patient, this.inner?.G2patient?.User?.Address?.GuideNumber, this.inner?.User?.Address?.GuideNumber); }
        }

        public TextBlock AddressPostCode
        {
            get
            {
                // Both post codes go through the same formatter before the pair is built, so both
                // sides reach the helper in the same form.
                var innerData = Helper.FormatPsc(this.inner?.G2patient?.User?.Address?.PostCode);
                var g2Data = Helper.FormatPsc(this.inner?.User?.Address?.PostCode);

                return Helper.BuildDiffTextBlock(this.inner?.G2patient, innerData, g2Data);
            }
        }

        public TextBlock AddressStreet
        {
            get { return Helper.BuildDiffTextBlock(this.inner?.G2patient, this.inner?.G2patient?.User?.Address?.Street, this.inner?.User?.Address?.Street); }
        }

        public TextBlock BirthDate
        {
            get
            {
                // Dates are turned into display text on both sides first, for the same reason as
                // post codes.
                var innerData = Helper.FormatDateToHumanForm(this.inner?.G2patient?.User?.BirthDate);
                var g2Data = Helper.FormatDateToHumanForm(this.inner?.User?.BirthDate);

                return Helper.BuildDiffTextBlock(this.inner?.G2patient, innerData, g2Data);
            }
        }

        public TextBlock BirthNumber
        {
            get
            {
                // Birth numbers are formatted the same way on both sides before the field is
                // built.
                var innerData = Helper.FormatBirthNumber(this.inner?.G2patient?.User?.BirthNumber);
                var g2Data = Helper.FormatBirthNumber(this.inner?.User?.BirthNumber);

                return Helper.BuildDiffTextBlock(this.inner?.G2patient, innerData, g2Data);
            }
        }

        public TextBlock ContactEmail
        {
            get { return Helper.BuildDiffTextBlock(this.inner?.G2patient, this.inner?.G2patient?.User?.ContactEmail, this.inner?.User?.ContactEmail); }
        }

        public TextBlock ContactPhone
        {
            get { return Helper.BuildDiffTextBlock(this.inner?.G2patient, this.inner?.G2patient?.User?.ContactPhone, this.inner?.User?.ContactPhone); }
        }

        public TextBlock FirstName
        {
            get { return Helper.BuildDiffTextBlock(this.inner?.G2patient, this.inner?.G2patient?.User?.FirstName, this.inner?.User?.FirstName); }
        }

        /// <summary>
        /// Taken from the outer record only, with no pairing against G2patient.
        /// </summary>
        public string Id
        {
            get { return this.inner?.User?.Id; }
        }

        public TextBlock InsuranceCompanyCode
        {
            get { return Helper.BuildDiffTextBlock(this.inner?.G2patient, this.inner?.G2patient?.User?.InsuranceCompanyCode, this.inner?.User?.InsuranceCompanyCode); }
        }

        public TextBlock InsuranceNumber
        {
            get { return Helper.BuildDiffTextBlock(this.inner?.G2patient, this.inner?.G2patient?.User?.InsuranceNumber, this.inner?.User?.InsuranceNumber); }
        }

        /// <summary>
        /// Name and code come from the integration system passed to the constructor, which must not
        /// be null.
        /// </summary>
        public string IntegrationSystemCode
        {
            get
            {
                return this.integrationSystem.IntegrationSystemCode;
            }
        }

        public string IsArchived
        {
            get { return this.inner?.IsArchived; }
        }

        public TextBlock LastName
        {
            get { return Helper.BuildDiffTextBlock(this.inner?.G2patient, this.inner?.G2patient?.User?.LastName, this.inner?.User?.LastName); }
        }

        public string Pac
        {
            get { return this.inner?.Pac; }
        }

        public string SystemName
        {
            get
            {
                return this.integrationSystem.SystemName;
            }
        }

        /// <summary>
        /// Read on demand by the conflict panel's open action; it is not in Update's notification
        /// list.
        /// </summary>
        public string Url
        {
            get { return this.inner?.Url; }
        }

        public void Init(Dispatcher dispatcher)
        {
        }

        /// <summary>
        /// Replaces the whole wrapper, so every field switches to the new patient together; passing
        /// null makes every getter pass nulls to the formatters and the helper.
        /// </summary>
        public void Update(ConflictPatientWrapper patient)
        {
            this.inner = patient;

            // The data-bound fields; a new field must be added here too, or its binding keeps the
            // old value.
            var propertyNames = new[] {
                nameof(AddressCity),
                nameof(AddressDescriptiveNumber),
                nameof(AddressGuideNumber),
                nameof(AddressPostCode),
                nameof(AddressStreet),
                nameof(BirthDate),
                nameof(BirthNumber),
                nameof(ContactEmail),
                nameof(ContactPhone),
                nameof(FirstName),
                nameof(Id),
                nameof(InsuranceCompanyCode),
                nameof(InsuranceNumber),
                nameof(IsArchived),
                nameof(LastName),
                nameof(Pac),
            };

            foreach (var propertyName in propertyNames)
            {
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
