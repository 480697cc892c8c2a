namespace valvivex.eneschopenka.UI
{
    /// <summary>Záložka hlavního okna, pro kterou se skládá výběr neschopenek (DataRetriever).</summary>
    internal enum AktivniZalozka
    {
        Fronta,
        Sklad
    }

    /// <summary>Volba filtru skladu: vše, jen ICPE uživatele, jen uživatel, jen pacient.</summary>
    internal enum RdbFilter
    {
        Vse,
        Icpe,
        Uzivatel,
        Pacient
    }
}

namespace valvivex.eneschopenka.UI.DataModel
{
    /// <summary>Čím hlavní okno začíná: PnDoklMode frontou k odeslání, jinak skladem.</summary>
    internal enum PnMode
    {
        PnDoklMode,
        PnSkladMode
    }
}

namespace valvivex.eneschopenka.UI.Sklad
{
    /// <summary>Druh čísla neschopenky ve filtru skladu: elektronické číslo, nebo číslo vystavujícího pracovníka (papírová).</summary>
    internal enum FiltrTypCislaPN
    {
        Elektronicka,
        Vystavujicipracovnika
    }

    /// <summary>Filtr skladu žádá seznam uživatelů (naplní args.UsersList).</summary>
    internal delegate void CtrFilterUsersNeededHandler(object sender, CtrFilterUsersNeededEventArgs args);
}

namespace valvivex.eneschopenka.UI.ConfigurationUser
{
    /// <summary>Řádek číselníku poboček ČSSZ v gridu.</summary>
    internal interface IGridCiselnikOkresu
    {
        string Kod { get; set; }
        string Naz { get; set; }
    }
}
