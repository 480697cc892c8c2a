/*
 * Collects an e-recept id and a pac value into the inherited JSON object, under the keys
 * "ereceptid" and "pac". A later set overwrites the earlier value.
 */
using valvivex.eneschopenka.Tools;
using Newtonsoft.Json.Linq;

namespace valvivex.eneschopenka.etransaction
{
    internal class DeleteEreceptInputBuilder : GenericBuilder
    {

        internal string EreceptId
        {

            set
            {
                data["ereceptid"] = new JValue(value);
            }
        }

        internal string Pac
        {

            set
            {
                data["pac"] = new JValue(value);
            }
        }
    }
}
