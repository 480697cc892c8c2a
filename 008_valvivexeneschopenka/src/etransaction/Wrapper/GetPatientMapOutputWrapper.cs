/*
 * Reads the "pacmap" array of a reply as pairs of pac and patientid text.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;

namespace valvivex.eneschopenka.etransaction.Wrapper
{
    public class GetPatientMapOutputWrapper : BaseWrapper
    {
        public GetPatientMapOutputWrapper(JObject data) : base(data) { }

        /// <summary>
        /// Deferred: Where and Select run again on each enumeration and build new PatientMap
        /// objects. Non-object elements are skipped, and a missing key gives an empty sequence.
        /// </summary>
        public IEnumerable<PatientMap> PatientMaps
        {
            get
            {
                if (data["pacmap"] is JArray items)
                {
                    return items.Where(j => j is JObject).Select(j => new PatientMap((JObject)j));
                }
                else
                {
                    return new PatientMap[] { };
                }
            }
        }

        /// <summary>
        /// A separate type from GetPatientRmapOutputWrapper.PatientMap.
        /// </summary>
        public class PatientMap
        {
            private readonly JObject data;

            public PatientMap(JObject j)
            {
                this.data = j;
            }

            public string Pac => data["pac"]?.ToString();
            public string PatientId => data["patientid"]?.ToString();
        }
    }
}
