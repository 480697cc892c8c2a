/*
 * Collects the import request id, the patient range and whether to send e-mail invitations, under
 * "importRequestId", "patientRange" and "sendEmailInvitation". The flag is written as a JSON
 * boolean, unlike the 1 or 0 that SetAutoUpdateInputBuilder writes.
 */
using valvivex.eneschopenka.Tools;
using Newtonsoft.Json.Linq;

namespace valvivex.eneschopenka.etransaction
{
    internal class ImportPatientsInputBuilder: GenericBuilder
    {

        internal string ImportRequestId
        {

            set
            {
                data["importRequestId"] = new JValue(value);
            }
        }

        internal string PatientRange
        {

            set
            {
                data["patientRange"] = new JValue(value);
            }
        }

        internal bool SendEmailInvitation
        {
            set
            {
                data["sendEmailInvitation"] = new JValue(value);
            }
        }
    }
}
