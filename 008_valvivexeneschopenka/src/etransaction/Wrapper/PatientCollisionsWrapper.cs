/*
 * Gives patient-collision JSON the shared BaseWrapper members, adding none.
 */
using Newtonsoft.Json.Linq;

namespace valvivex.eneschopenka.etransaction.Wrapper
{
    public class PatientCollisionsWrapper : BaseWrapper
    {
        public PatientCollisionsWrapper(JObject data) : base(data)
        {
        }
    }
}
