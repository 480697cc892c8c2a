/*
 * Extends the enroll-patient builder with a patient id written under the key "patientid"; setting
 * it again overwrites the earlier value.
 */
using valvivex.eneschopenka.Tools;
using Newtonsoft.Json.Linq;

namespace valvivex.eneschopenka.etransaction
{
    internal class AssignPatientInputBuilder: EnrollPatientInputBuilder
    {

        internal string Id
        {

            set
            {
                data["patientid"] = new JValue(value);
            }
        }
    }
}
