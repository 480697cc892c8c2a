/*
 * Names a sorted collection of INeschopenkaGridRecord items and adds no members of its own.
 */
namespace valvivex.eneschopenka.UI.Fronta
{
    using valvivex.eNeschopenka.UI.Components;

    internal class DsNeschopenka : SortedCollection<INeschopenkaGridRecord>
    {
        public DsNeschopenka() : base() { }
    }
}
