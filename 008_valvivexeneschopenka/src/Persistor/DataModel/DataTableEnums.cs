namespace valvivex.eneschopenka.Persistor
{
    /// <summary>Díl neschopenky (sloupec neschopenky.typ).</summary>
    internal enum DataTableNeschopenkyTyp
    {
        I_dil,
        II_dil,
        HOL
    }

    /// <summary>Stav odeslání na ČSSZ (sloupec neschopenky.stavcssz).</summary>
    internal enum DataTableNeschopenkyStavCssz
    {
        Pripraveno,
        SendBegin,
        SendFinish,
        Poll,
        Delete
    }

    /// <summary>Platnost záznamu (sloupec neschopenky.aktivni): 0 ve frontě; 2 a 3 smazané (filtr skladu je vynechá).</summary>
    internal enum DataTableNeschopenkyAktivni
    {
        Aktivni = 0,
        Dokonceno = 1,
        VymazalModul = 2,
        VymazalUser = 3,
        Platny = 4,
        Oznaceno_k_vymazu = 5
    }

    /// <summary>Odpověď ČSSZ (sloupec neschopenky.prijeticssz).</summary>
    internal enum DataTableNeschopenkyPrijetiCssz
    {
        Undef,
        Prijato,
        Odmitnuto
    }

    /// <summary>První nebo opakované odeslání (sloupec neschopenky.druhyodeslani).</summary>
    internal enum DataTableNeschopenkyDruhyOdeslani
    {
        Prvni,
        Druhy
    }

    /// <summary>Podání ČSSZ, na které se odesílá (sloupec icpe.serverid); adresy brány jsou v appSettings.</summary>
    internal enum DataTableIcpeServerId
    {
        Ostry1,
        Ostry2,
        Test1,
        Test2
    }
}
