/*
 * Collects the fields of a user invitation into the inherited data: email, first and last name,
 * the salutations before and after the name, and the invited zam. Each write-only setter stores
 * its string as a JValue under its own lowercase key. A property that is never set writes no key
 * from this class.
 */
using Newtonsoft.Json.Linq;

namespace valvivex.eneschopenka.etransaction.Builder
{
    internal class SendUserInvitationInputBuilder : GenericBuilder
    {
        internal string Email
        {
            set
            {
                data["email"] = new JValue(value);
            }
        }

        internal string FirstName
        {
            set
            {
                data["firstname"] = new JValue(value);
            }
        }

        internal string InvitedZam
        {
            set
            {
                data["invitedzam"] = new JValue(value);
            }
        }

        internal string LastName
        {
            set
            {
                data["lastname"] = new JValue(value);
            }
        }

        internal string SalutationAfter
        {
            set
            {
                data["salutationafter"] = new JValue(value);
            }
        }

        internal string SalutationBefore
        {
            set
            {
                data["salutationbefore"] = new JValue(value);
            }
        }
    }
}
