/*
 * Typed sorted collection of history rows, bound to the detail history grid.
 */
using valvivex.eNeschopenka.UI.Components;


namespace valvivex.eNeschopenka.UI.Forms.NeschopenkaDetail
{
    internal class DsHistorie : SortedCollection<IHistorieGridRecord>
    {
    }
}
