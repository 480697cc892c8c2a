/*
 * Writes the [Faktura] section of an INI-style text into a caller's StringBuilder. Save opens the
 * header on its own line and then writes one key=value line per property, in a fixed order,
 * through Format. Text values are wrapped in double quotes, and a null string gives an empty pair
 * of quotes. Dates are written as dd.MM.yyyy, and the year, amount and file count are written
 * without quotes.
 */
using System;
using System.Globalization;
using System.Text;

namespace ECommunication.PVZP.IniSections
{
  /// <summary>
  /// Oddil [Faktura] popisneho souboru .fak: fakturu, dodavatele (poskytovatele) a odberatele.
  /// Data se pisou jako dd.MM.yyyy, castka s teckou a dvema desetinnymi misty.
  /// </summary>
  internal class Faktura
  {
    public string Cislo_faktury { get; set; }
    public int Rok_faktury { get; set; }
    public string Var_symbol { get; set; }
    public DateTime Datum_vystaveni { get; set; }
    public DateTime Datum_odeslani { get; set; }
    public DateTime Datum_prijeti { get; set; }
    public DateTime Datum_splatnosti { get; set; }
    public decimal Castka { get; set; }
    public string Cislo_uctu { get; set; }
    public string Kod_banky { get; set; }
    public string ICZ { get; set; }
    public string ICO { get; set; }
    public string Dod_Nazev { get; set; }
    public string Dod_Ulice { get; set; }
    public string Dod_Obec { get; set; }
    public string Dod_Psc { get; set; }
    public string Odb_ICO { get; set; }
    public string Odb_Nazev { get; set; }
    public string Odb_Ulice { get; set; }
    public string Odb_Obec { get; set; }
    public string Odb_Psc { get; set; }
    public int Pocet_souboru { get; set; }

    public void Save(StringBuilder sb)
    {
      if (sb == null)
      {
        throw new ArgumentNullException("sb");
      }
      // When the builder already holds text that does not end in a line break, one is added first,
      // so the header never continues a previous line. An empty builder gets no leading blank
      // line.
      if (sb.Length > 0 && sb[sb.Length - 1] != '\n')
      {
        sb.AppendLine();
      }
      sb.AppendLine("[Faktura]");
      Format(sb, "Cislo_faktury=\"{0}\"", Cislo_faktury);
      Format(sb, "Rok_faktury={0}", Rok_faktury);
      Format(sb, "Var_symbol=\"{0}\"", Var_symbol);
      Format(sb, "Datum_vystaveni=\"{0:dd.MM.yyyy}\"", Datum_vystaveni);
      Format(sb, "Datum_odeslani=\"{0:dd.MM.yyyy}\"", Datum_odeslani);
      Format(sb, "Datum_prijeti=\"{0:dd.MM.yyyy}\"", Datum_prijeti);
      Format(sb, "Datum_splatnosti=\"{0:dd.MM.yyyy}\"", Datum_splatnosti);
      // The custom format "#0.00" always writes two decimals and at least one integer digit, with
      // no thousands separator. For example, 1234.5 becomes 1234.50 and 0.5 becomes 0.50.
      Format(sb, "Castka={0:#0.00}", Castka);
      Format(sb, "Cislo_uctu=\"{0}\"", Cislo_uctu);
      Format(sb, "Kod_banky=\"{0}\"", Kod_banky);
      Format(sb, "ICZ=\"{0}\"", ICZ);
      Format(sb, "ICO=\"{0}\"", ICO);
      Format(sb, "Dod_Nazev=\"{0}\"", Dod_Nazev);
      Format(sb, "Dod_Ulice=\"{0}\"", Dod_Ulice);
      Format(sb, "Dod_Obec=\"{0}\"", Dod_Obec);
      Format(sb, "Dod_Psc=\"{0}\"", Dod_Psc);
      Format(sb, "Odb_ICO=\"{0}\"", Odb_ICO);
      Format(sb, "Odb_Nazev=\"{0}\"", Odb_Nazev);
      Format(sb, "Odb_Ulice=\"{0}\"", Odb_Ulice);
      Format(sb, "Odb_Obec=\"{0}\"", Odb_Obec);
      Format(sb, "Odb_Psc=\"{0}\"", Odb_Psc);
      Format(sb, "Pocet_souboru={0}", Pocet_souboru);
    }

    /// <summary>
    /// The invariant culture gives a dot as the decimal separator and fixed date digits whatever
    /// the thread culture is, and every call ends the line it writes.
    /// </summary>
    private static StringBuilder Format(StringBuilder sb, string format, params object[] args)
    {
      return sb.AppendFormat(CultureInfo.InvariantCulture, format, args).AppendLine();
    }
  }
}
