/*
 * Wrappers for a patient user record and its address, read with camelCase keys, plus two thin
 * reply types built around them.
 */
using Newtonsoft.Json.Linq;

namespace valvivex.eneschopenka.etransaction.Wrapper
{
    public class AddressWrapper : BaseWrapper
    {
        public AddressWrapper(JObject data) : base(data)
        { }

        /// <summary>
        /// Each getter returns the value's text, or null when the key is absent.
        /// </summary>
        public string City => data["city"]?.ToString();
        public string DescriptiveNumber => data["descriptiveNumber"]?.ToString();
        public string GuideNumber => data["guideNumber"]?.ToString();
        public string PostCode => data["postCode"]?.ToString();
        public string Street => data["street"]?.ToString();
    }

    public class ConflictPatientUserWrapper : BaseWrapper
    {
        public ConflictPatientUserWrapper(JObject data) : base(data)
        { }

        /// <summary>
        /// Null unless "address" holds a JSON object. A new AddressWrapper is built on each read.
        /// </summary>
        public AddressWrapper Address => data["address"] is JObject j ? new AddressWrapper(j) : null;
        public string BirthDate => data["birthDate"]?.ToString();
        public string BirthNumber => data["birthNumber"]?.ToString();
        public string ContactEmail => data["contactEmail"]?.ToString();
        public string ContactPhone => data["contactPhone"]?.ToString();
        public string FirstName => data["firstName"]?.ToString();
        public string Id => data["id"]?.ToString();
        public string InsuranceCompanyCode => data["insuranceCompanyCode"]?.ToString();
        public string InsuranceNumber => data["insuranceNumber"]?.ToString();
        public string LastName => data["lastName"]?.ToString();
    }

    /// <summary>
    /// Adds nothing to BaseWrapper, so only the common error and message fields are read from it.
    /// </summary>
    public class AssignPatientOutputWrapper : BaseWrapper
    {
        public AssignPatientOutputWrapper(JObject data) : base(data) { }
    }

    public class G2PatientWrapper : BaseWrapper
    {
        public G2PatientWrapper(JObject data) : base(data)
        { }

        /// <summary>
        /// Null unless "user" holds a JSON object.
        /// </summary>
        public ConflictPatientUserWrapper User => data["user"] is JObject j ? new ConflictPatientUserWrapper(j) : null;
    }
}
