/*
 * Writes the patient ids as a JSON array under "patientids", in the given order. An empty input
 * array writes an empty JSON array.
 */
using valvivex.eneschopenka.Tools;
using Newtonsoft.Json.Linq;

namespace valvivex.eneschopenka.etransaction
{
    internal class GetPatientRmapInputBuilder: GenericBuilder
    {

        internal string[] PatientIds
        {
            set
            {
                JArray patientIds = new JArray();
                for (int i = 0; i < value.Length; i++)
                {
                    patientIds.Add(new JValue(value[i]));
                }
                data["patientids"] = patientIds;
            }
        }
    }
}
