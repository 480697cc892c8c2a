/*
 * Reads enrollment results through every GetDoctorOutputWrapper member unchanged, adding none of
 * its own.
 */
using Newtonsoft.Json.Linq;

namespace valvivex.eneschopenka.etransaction.Wrapper
{
    public class EnrollUserAndWorkspaceOutputWrapper : GetDoctorOutputWrapper
    {
        public EnrollUserAndWorkspaceOutputWrapper(JObject data) : base(data)
        {
        }
    }
}
