/*
 * Holds the Kod and Naz strings passed to its constructor, both settable afterwards, as an
 * IGridCiselnikOkresu record.
 */
namespace valvivex.eneschopenka.UI.ConfigurationUser
{
    internal class CiselnikOkresuGridRecord : IGridCiselnikOkresu
    {
        public CiselnikOkresuGridRecord(string kod, string naz)
        {
            Kod = kod;
            Naz = naz;
        }

        public string Kod { get; set; }
        public string Naz { get; set; }
    }
}
