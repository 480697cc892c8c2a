/*
 * Gives invitation-status JSON the shared BaseWrapper members, adding none.
 */
using Newtonsoft.Json.Linq;

namespace valvivex.eneschopenka.etransaction.Wrapper
{
    public class InvitationStatusWrapper : BaseWrapper
    {
        public InvitationStatusWrapper(JObject data) : base(data)
        {
        }
    }
}
