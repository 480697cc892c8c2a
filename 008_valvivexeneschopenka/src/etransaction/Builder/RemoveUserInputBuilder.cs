/*
 * Each write-only setter stores its string as a JValue in the inherited data under a fixed
 * lowercase key, "selectedzam" or "tokenhash".
 */
using Newtonsoft.Json.Linq;

namespace valvivex.eneschopenka.etransaction.Builder
{
    internal class RemoveUserInputBuilder : GenericBuilder
    {
        internal string SelectedZam
        {
            set
            {
                data["selectedzam"] = new JValue(value);
            }
        }

        internal string TokenHash
        {
            set
            {
                data["tokenhash"] = new JValue(value);
            }
        }
    }
}
