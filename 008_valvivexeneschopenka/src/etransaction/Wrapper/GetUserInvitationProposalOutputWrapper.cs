/*
 * Reads a proposed invitee's e-mail, names and salutations from a JSON object. The keys are all
 * lowercase ("firstname", "lastname", "salutationbefore"), unlike the camel-case keys read by
 * UserDetailWrapper. JObject lookups are case-sensitive, so the two wrappers cannot read each
 * other's JSON. Each property is null when its key is absent.
 */
using Newtonsoft.Json.Linq;

namespace valvivex.eneschopenka.etransaction.Wrapper
{
    public class GetUserInvitationProposalOutputWrapper : BaseWrapper
    {
        public GetUserInvitationProposalOutputWrapper(JObject data) : base(data)
        {
        }

        public string Email
        {
            get
            {
                return data["email"]?.ToString();
            }
        }

        public string FirstName
        {
            get
            {
                return data["firstname"]?.ToString();
            }
        }

        public string LastName
        {
            get
            {
                return data["lastname"]?.ToString();
            }
        }

        public string SalutationAfter
        {
            get
            {
                return data["salutationafter"]?.ToString();
            }
        }

        public string SalutationBefore
        {
            get
            {
                return data["salutationbefore"]?.ToString();
            }
        }
    }
}
