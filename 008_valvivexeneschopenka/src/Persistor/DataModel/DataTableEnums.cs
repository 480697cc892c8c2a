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

    /// <summary>Platnost záznamu (sloupec neschopenky.aktivni).</summary>
    internal enum DataTableNeschopenkyAktivni
    {
        Aktivni,
        Platny,
        Dokonceno,
        Oznaceno_k_vymazu,
        VymazalUser,
        VymazalModul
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
