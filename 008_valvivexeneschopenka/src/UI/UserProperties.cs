using System.Windows.Forms;

namespace valvivex.eneschopenka.UI
{
    /// <summary>
    /// Vlastnosti, ktere obsahuji vlastnosti, co je jen pro usera a to jen pro aktivni instanci
    /// </summary>
    internal class UserProperties
    {
        internal int Icpe = 0;
        internal int UserId = 0;
        internal int PacientId = 0;
        internal string UserJmeno = "";

        internal RdbFilter RdbFilterFronta = RdbFilter.Vse;
        internal RdbFilter RdbFilterSklad = RdbFilter.Vse;

        /// <summary>
        /// asc nebo desc
        /// </summary>
        internal SortOrder SortColumnOrderFronta; 

        /// <summary>
        /// asc nebo desc
        /// </summary>
        internal SortOrder SortColumnOrderSklad;

        /// <summary>
        /// Na jaky column se ma razit - je to Name - pro lepsi hledani pri razeni
        /// </summary>
        internal string SortColumnNameFronta = "";

        /// <summary>
        /// Na jaky column se ma razit - je to Name - pro lepsi hledani pri razeni
        /// </summary>
        internal string SortColumnNameSklad = "";


        /// <summary>
        /// Null means no user filter on the archive.
        /// </summary>
        internal valvivex.eneschopenka.UI.Sklad.CtrUserFilter UserFilterSklad;
    }
}
