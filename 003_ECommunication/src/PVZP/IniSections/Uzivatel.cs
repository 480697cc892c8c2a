/*
 * Writes the [Uzivatel] section (name, workplace and a date with time) into a StringBuilder, on
 * its own line, in the same quoted key=value form as the other sections.
 */
using System;
using System.Globalization;
using System.Text;

namespace ECommunication.PVZP.IniSections
{
  /// <summary>
  /// Oddil [Uzivatel] popisneho souboru .fak: kdo a kdy podani vytvoril.
  /// </summary>
  internal class Uzivatel
  {
    public string Jmeno { get; set; }
    public string Pracoviste { get; set; }
    public DateTime Datum { get; set; }

    public void Save(StringBuilder sb)
    {
      if (sb == null)
      {
        throw new ArgumentNullException("sb");
      }
      if (sb.Length > 0 && sb[sb.Length - 1] != '\n')
      {
        sb.AppendLine();
      }
      sb.AppendLine("[Uzivatel]");
      sb.AppendFormat(CultureInfo.InvariantCulture, "Jmeno=\"{0}\"", Jmeno).AppendLine();
      sb.AppendFormat(CultureInfo.InvariantCulture, "Pracoviste=\"{0}\"", Pracoviste).AppendLine();
      // The time uses HH, so it is a 24-hour clock (2 p.m. is 14:00), and there are no seconds.
      sb.AppendFormat(CultureInfo.InvariantCulture, "Datum=\"{0:dd.MM.yyyy HH:mm}\"", Datum).AppendLine();
    }
  }
}
