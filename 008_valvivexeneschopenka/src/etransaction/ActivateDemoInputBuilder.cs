/*
 * Adds no members; the inherited JSON builder is used for this transaction under its own type
 * name.
 */
using valvivex.eneschopenka.Tools;
using Newtonsoft.Json.Linq;

namespace valvivex.eneschopenka.etransaction
{
    internal class ActivateDemoInputBuilder: GenericBuilder
    {
    }
}
