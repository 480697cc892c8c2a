/*
 * Writes the given values as a JSON array under the key "pacs", keeping their order.
 */
using valvivex.eneschopenka.Tools;
using Newtonsoft.Json.Linq;

namespace valvivex.eneschopenka.etransaction
{
    internal class GetPatientMapInputBuilder: GenericBuilder
    {

        internal string[] Pacs
        {
            set
            {
                JArray pacs = new JArray();
                // An empty array gives an empty JSON array, and a null array throws at
                // value.Length.
                for (int i = 0; i < value.Length; i++)
                {
                    pacs.Add(new JValue(value[i]));
                }
                data["pacs"] = pacs;
            }
        }
    }
}
