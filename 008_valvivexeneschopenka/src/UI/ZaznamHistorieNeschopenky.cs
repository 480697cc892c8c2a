using System;

namespace valvivex.eneschopenka.UI
{
    /// <summary>
    /// Jeden záznam tabulky historie neschopenky (Neschopenka.GetHistorie).
    /// </summary>
    internal class ZaznamHistorieNeschopenky
    {
        internal DateTime Kdy { get; set; }
        internal string Popis { get; set; }
    }
}
