/*
 * Extends the patient lookup result with the enrollment outcome. It adds whether a cloud patient
 * exists, the list of conflicting patients to assign, the original patient record and the
 * resulting patient. The conflicts and the resulting patient share the ConflictPatientWrapper
 * shape. Every getter re-reads the wrapped JObject and builds new wrappers on each call.
 */
using Newtonsoft.Json.Linq;

namespace valvivex.eneschopenka.etransaction.Wrapper
{
    public class EnrollPatientOutputWrapper : GetPatientOutputWrapper
    {
        public EnrollPatientOutputWrapper(JObject data)
            : base(data)
        {
        }

        /// <summary>
        /// Uses Json.NET's explicit bool? conversion. A missing key, a non-value token such as an
        /// object, or a JSON null all give null rather than false.
        /// </summary>
        public bool? CloudPatientExists
        {
            get
            {
                return (bool?)(data["cloudPatientExists"] as JValue);
            }
        }

        /// <summary>
        /// Reads the key "conflictPatient", singular, even though the property holds a list. An
        /// element that is not an object makes the cast throw. A missing array gives an empty
        /// array.
        /// </summary>
        public ConflictPatientWrapper[] ConflictPatientsForAssign
        {
            get
            {
                var conflictPatient = data["conflictPatient"] as JArray;

                if (conflictPatient != null)
                {
                    ConflictPatientWrapper[] result = new ConflictPatientWrapper[conflictPatient.Count];

                    for (int i = 0; i < conflictPatient.Count; i++)
                    {
                        result[i] = new ConflictPatientWrapper((JObject)conflictPatient[i]);
                    }

                    return result;
                }
                else
                {
                    return new ConflictPatientWrapper[0];
                }
            }
        }

        /// <summary>
        /// Null when absent or not an object.
        /// </summary>
        public GetPacsIVItemWrapper OriginalPatient
        {
            get
            {
                var originalPatient = data["originalPatient"] as JObject;

                if (originalPatient != null)
                {
                    return new GetPacsIVItemWrapper(originalPatient);
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Same shape as the entries in ConflictPatientsForAssign. Null when "patient" is missing
        /// or not an object.
        /// </summary>
        public ConflictPatientWrapper Patient
        {
            get
            {
                var patient = data["patient"] as JObject;

                if (patient != null)
                {
                    return new ConflictPatientWrapper(patient);
                }
                else
                {
                    return null;
                }
            }
        }
    }
}
