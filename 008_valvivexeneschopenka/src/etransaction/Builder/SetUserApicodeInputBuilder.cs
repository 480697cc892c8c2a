/*
 * Stores the user's API code in the inherited data as a string JValue under the key "apicode".
 */
using Newtonsoft.Json.Linq;

namespace valvivex.eneschopenka.etransaction.Builder
{
    internal class SetUserApicodeInputBuilder : GenericBuilder
    {
        internal string ApiCode
        {
            set
            {
                data["apicode"] = new JValue(value);
            }
        }
    }
}
