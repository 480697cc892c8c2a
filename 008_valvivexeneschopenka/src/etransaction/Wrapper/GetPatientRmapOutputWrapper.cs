/*
 * Reads the "patientidmap" array of a reply. Each entry links a pac value to a patient id, a
 * workplace id and the patient's nested user record.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;

namespace valvivex.eneschopenka.etransaction.Wrapper
{
    public class GetPatientRmapOutputWrapper : BaseWrapper
    {
        public GetPatientRmapOutputWrapper(JObject data) : base(data) { }

        /// <summary>
        /// Lazy, like GetPatientMapOutputWrapper.PatientMaps: filtered to JSON objects, evaluated
        /// again on each enumeration, and empty when the key is missing.
        /// </summary>
        public IEnumerable<PatientMap> PatientMaps
        {
            get
            {
                if (data["patientidmap"] is JArray items)
                {
                    return items.Where(j => j is JObject).Select(j => new PatientMap((JObject)j));
                }
                else
                {
                    return new PatientMap[] { };
                }
            }
        }

        public class PatientMap
        {
            private readonly JObject data;

            public PatientMap(JObject j)
            {
                this.data = j;
            }

            public string Pac => data["pac"]?.ToString();
            /// <summary>
            /// Descends two levels, "patient" then "user". Returns null if either level is missing
            /// or not an object; otherwise wraps the user with the camelCase keys of
            /// ConflictPatientUserWrapper.
            /// </summary>
            public ConflictPatientUserWrapper Patient
            {
                get
                {
                    ConflictPatientUserWrapper userWrapper = null;
                    if (data["patient"] is JObject patient)
                    {
                        if (patient["user"] is JObject user)
                        {
                            userWrapper = new ConflictPatientUserWrapper(user);
                        }
                    }
                    return userWrapper;
                }
            }
            public string PatientId => data["patientid"]?.ToString();
            public string WorkplaceId => data["workplaceid"]?.ToString();
        }
    }
}
