/*
 * Writes the case id under the key "caseid" in the inherited JSON object; a later set overwrites
 * it.
 */
using valvivex.eneschopenka.Tools;
using Newtonsoft.Json.Linq;

namespace valvivex.eneschopenka.etransaction
{
    internal class FinishCaseInputBuilder : GenericBuilder
    {
        internal string CaseId
        {
            set
            {
                data["caseid"] = new JValue(value);
            }
        }
    }
}
