/*
 * Write-only properties put Pac and PatientJson values into the inherited data under the "pac" and
 * "patientJson" keys.
 */
using valvivex.eneschopenka.etransaction.Wrapper;
using Newtonsoft.Json.Linq;


namespace valvivex.eneschopenka.etransaction
{
    class EnrollPatientInputBuilder : GenericBuilder
    {
        internal string Pac { set { data["pac"] = value; } }
        internal JObject PatientJson { set { data["patientJson"] = value; } } 
    }
}
