namespace ECommunication.PVZP.IniSections
{
  /// <summary>
  /// All values are set by callers; this class does no validation.
  /// </summary>
  internal class Davka
  {
    /// <summary>
    /// Číslo dávky Číslo dávky. Pořadové číslo dávky v rámci daného roku a měsíce počínaje 1
    /// </summary>
    public int Cislo { get; set; }

    /// <summary>
    /// Rok dávky Rok dávky
    /// </summary>
    public int Rok { get; set; }

    /// <summary>
    /// Měsíc dávky Měsíc dávky
    /// </summary>
    public int Mesic { get; set; }

    /// <summary>
    /// Počet bodů Počet bodů v dávce
    /// </summary>
    public int Body { get; set; }

    /// <summary>
    /// Suma Suma hodnot v bodech v dávce
    /// </summary>
    public decimal Suma { get; set; }
  }
}
