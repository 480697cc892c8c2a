/*
 * Writes the flag as a number, so true gives "autoupdate": 1 and false gives 0.
 */
using valvivex.eneschopenka.Tools;
using Newtonsoft.Json.Linq;

namespace valvivex.eneschopenka.etransaction
{
    internal class SetAutoUpdateInputBuilder: GenericBuilder
    {
        internal bool Value
        {

            set
            {
                data["autoupdate"] = new JValue((value?1:0));
            }
        }
    }
}
