/*
 * Writes one attachment entry as an INI-style section into a shared StringBuilder. The section has
 * a header with a zero-padded number, then the source, size, timestamp and batch count, then one
 * line per batch. All values are formatted with the invariant culture, so numbers and dates do not
 * depend on the machine's locale. Content and Type are stored on the object, but Save does not
 * write them.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text;

namespace ECommunication.PVZP.IniSections
{
    /// <summary>
    /// Reprezentuje soubor s přílohou uveřejňovanou v portálu zaměstnavatele.
    /// </summary>
    internal class Soubor
    {
        public string Zdroj
        {
            get;
            set;
        }

        public int Velikost
        {
            get;
            set;
        }

        public DateTime Datum_zdroje
        {
            get;
            set;
        }

        public Collection<Davka> Davky
        {
            get
            {
                return this._davky;
            }
        }

        private Collection<Davka> _davky = new Collection<Davka>();

        /// <summary>
        /// Vlastní obsah souboru.
        /// </summary>
        public string Content
        {
            get;
            set;
        }

        public FileType Type
        {
            get;
            set;
        }

        public void Save(StringBuilder sb, int cislo)
        {
            if (sb == null)
            {
                throw new ArgumentNullException("sb");
            }

            // If the builder already holds text that does not end in a newline, a line break is
            // added so the header starts on its own line. An empty builder gets no leading blank
            // line.
            if ((sb.Length > 0) && (sb[sb.Length - 1] != '\n'))
            {
                sb.AppendLine();
            }

            // For example, cislo 7 gives "[Soubor007]". PadLeft never shortens, so 1234 stays
            // "[Soubor1234]".
            Format(sb, "[Soubor{0}]", cislo.ToString(CultureInfo.InvariantCulture).PadLeft(3, '0'));
            Format(sb, "Zdroj=\"{0}\"", this.Zdroj);
            Format(sb, "Velikost={0}", this.Velikost);
            // Seconds are dropped by this format, and the invariant culture keeps the dot
            // separators fixed.
            Format(sb, "Datum_zdroje=\"{0:dd.MM.yyyy HH:mm}\"", this.Datum_zdroje);
            Format(sb, "Pocet_davek={0}", this.Davky.Count);

            for (int i = 0; i < this.Davky.Count; i++)
            {
                var davka = this.Davky[i];
                // Batch keys are numbered from 1 and padded like the section header, so index 0
                // becomes Davka001. The #0.00 format keeps two decimals, e.g. 0.5 gives "0.50" and
                // 1234.567 gives "1234.57".
                Format(sb,
                       "Davka{0}=\"{1},{2},{3},{4},{5:#0.00}\"",
                       (i + 1).ToString(CultureInfo.InvariantCulture).PadLeft(3, '0'),
                       davka.Cislo,
                       davka.Rok,
                       davka.Mesic,
                       davka.Body,
                       davka.Suma);
            }
        }

        private static StringBuilder Format(StringBuilder sb, string format, params object[] args)
        {
            // Every call ends its line with AppendLine, so each key=value pair lands on its own
            // line. It returns the same builder.
            return sb.AppendFormat(CultureInfo.InvariantCulture, format, args).AppendLine();
        }
    }
}
