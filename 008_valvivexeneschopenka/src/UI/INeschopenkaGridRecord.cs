/*
 * A read-only view of one sick-leave record as shown in a grid. CtrFronta reloads records by Id
 * and chooses them by StavCssz, Aktivni and OdesilaIcpe; Selected is the only settable member.
 */
using System;
using valvivex.eneschopenka.Persistor;

namespace valvivex.eneschopenka.UI
{
    /// <summary>
    /// Záznam neschopenky v gridech fronty, skladu a průběhu (Neschopenka, NeschopenkaGridRecord).
    /// </summary>
    internal interface INeschopenkaGridRecord
    {
        Guid Id { get; }
        string PacientPrijmeniJmeno { get; }
        string PacientRC { get; }
        DataTableNeschopenkyTyp Typ { get; }
        DataTableNeschopenkyStavCssz StavCssz { get; }
        DataTableNeschopenkyAktivni Aktivni { get; }
        IkonyDoGridu GridStavPn { get; }
        DataTableNeschopenkyPrijetiCssz PrijetiCssz { get; }
        DateTime Vznik { get; }
        bool Opravna { get; }
        int VystavilIcpe { get; }
        long VystavilPorCislo { get; }
        string VystavilCpn { get; }
        string GridCisloPn { get; }
        /// <summary>
        /// Odeslat compares this with the user's ICPE to decide whether the user may send the
        /// record.
        /// </summary>
        int OdesilaIcpe { get; }
        string UserJmeno { get; }
        bool Selected { get; set; }
        DateTime Odeslani { get; }
        DateTime PollKdy { get; }
        int PollInterval { get; }
    }
}
