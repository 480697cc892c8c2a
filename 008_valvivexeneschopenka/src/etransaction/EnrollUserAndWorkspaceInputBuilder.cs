using valvivex.eneschopenka.Tools;
using Newtonsoft.Json.Linq;

namespace valvivex.eneschopenka.etransaction
{
    /// <summary>
    /// Poskytuje služby pro zostavení dat pro transakci EnrollUserAndWorkspace
    /// </summary>
    internal class EnrollUserAndWorkspaceInputBuilder: GenericBuilder
    {
        /// <summary>
        /// Příznak vyčištění cache.
        /// </summary>
        internal bool ClearCache
        {
            set
            {
                data["clearCache"] = new JValue(value);
            }
        }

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
