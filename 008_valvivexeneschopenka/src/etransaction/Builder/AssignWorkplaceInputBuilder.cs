/*
 * Stores the workplace id in the inherited data as a string JValue under the key "workplaceid".
 */
using Newtonsoft.Json.Linq;

namespace valvivex.eneschopenka.etransaction.Builder
{
    internal class AssignWorkplaceInputBuilder : GenericBuilder
    {
        internal string WorkplaceId
        {
            set
            {
                data["workplaceid"] = new JValue(value);
            }
        }
    }
}
