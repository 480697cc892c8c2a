/*
 * Reads a patient record with all-lowercase keys, and a list item that pairs an id with such a
 * record.
 */
using Newtonsoft.Json.Linq;

namespace valvivex.eneschopenka.etransaction.Wrapper
{
    public class PatientWrapper : BaseWrapper
    {
        /// <summary>
        /// These keys differ from ConflictPatientUserWrapper's camelCase ones, so the two wrappers
        /// cannot be swapped over the same JSON.
        /// </summary>
        public PatientWrapper(JObject data) : base(data) { }
        public string BirthNumber => data["birthnumber"]?.ToString();
        public string City => data["city"]?.ToString();
        public string Dayofbirth => data["dayofbirth"]?.ToString();
        public string Email => data["emailaddress"]?.ToString();
        public string Firstname => data["firstname"]?.ToString();
        public string GuideNumber => data["guidenumber"]?.ToString();
        public string Housenumber => data["housenumber"]?.ToString();
        public string Id => data["id"]?.ToString();
        public string InsurantId => data["insurantid"]?.ToString();
        public string Lastname => data["lastname"]?.ToString();
        public string Mobilenumber => data["mobilenumber"]?.ToString();
        public string Phonenumber => data["phonenumber"]?.ToString();
        public string PostCode => data["postcode"]?.ToString();
        public string Street => data["street"]?.ToString();
        public string Zp => data["zp"]?.ToString();
    }

    /// <summary>
    /// Its own id is separate from the nested patient's Id.
    /// </summary>
    public class GetPacsIVItemWrapper : BaseWrapper
    {
        public GetPacsIVItemWrapper(JObject data) : base(data)
        { }

        public string Id => data["id"]?.ToString();

        /// <summary>
        /// Null unless "patient" holds a JSON object; a new wrapper is built on each read.
        /// </summary>
        public PatientWrapper Patient => data["patient"] is JObject j ? new PatientWrapper(j) : null;
    }
}
