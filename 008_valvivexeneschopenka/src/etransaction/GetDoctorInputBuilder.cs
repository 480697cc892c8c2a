/*
 * Adds the requested range to the inherited JSON object under the lowercase key "requestedrange";
 * a later set overwrites it.
 */
using valvivex.eneschopenka.Tools;
using Newtonsoft.Json.Linq;

namespace valvivex.eneschopenka.etransaction
{
    internal class GetDoctorInputBuilder : GenericBuilder
    {

        /// <summary>
        /// Rozsah dotazovaných údajů.
        /// </summary>
        internal string RequestedRange
        {

            set
            {
                data["requestedrange"] = new JValue(value);
            }
        }
    }
}
