/*
 * Writes the employee identification under the key "izam" in the inherited JSON object. Setting it
 * twice keeps only the last value.
 */
using valvivex.eneschopenka.Tools;
using Newtonsoft.Json.Linq;

namespace valvivex.eneschopenka.etransaction
{
    internal class GetUserInvitationProposalInputBuilder: GenericBuilder
    {

        /// <summary>
        /// Identifikace zaměstnance
        /// </summary>
        internal string Izam
        {

            set
            {
                data["izam"] = new JValue(value);
            }
        }
    }
}
