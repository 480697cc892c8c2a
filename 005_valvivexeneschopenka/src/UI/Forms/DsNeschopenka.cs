/*
 * Typed sorted collection of rows for the submission list, adding no members of its own.
 */
using valvivex.eNeschopenka.UI.Components;


namespace valvivex.eNeschopenka.UI.Forms
{
    internal class DsNeschopenka : SortedCollection<ISeznamGridRecord>
    {
    }
}
