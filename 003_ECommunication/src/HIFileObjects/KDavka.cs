using System;
using System.Collections.Generic;
using ECommunication.HIFileObjects.Exceptions;
using ECommunication.Properties;

namespace ECommunication.HIFileObjects
{
    /// <summary>
    /// Soubor KDAVKA: jedna nebo vice davek, kazda zacina vetou D. Radky oddeluje CRLF.
    /// </summary>
    public class KDavka
    {
        public KDavka()
        {
            Rows = new List<Davka>();
        }

        public List<Davka> Rows { get; private set; }

        /// <summary>
        /// Kod pojistovny, ktere soubor patri (jako u FDavka); veta D ho nenese.
        /// </summary>
        public string HealthInsuranceCode { get; set; }

        public int ErrorCode { get; private set; }

        public int WarningCode { get; private set; }

        private static string[] SplitLines(string content)
        {
            // Znak konce souboru (Ctrl+Z) za posledni radkou se nepocita.
            return content.TrimEnd('\x1A').Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Rozebere obsah na davky; KDavkaParseException, kdyz nezacina vetou D nebo radka nepatri k davce.
        /// </summary>
        public void Parse(string content)
        {
            if (string.IsNullOrEmpty(content))
                throw new ArgumentNullException("content");
            Rows = new List<Davka>();
            string[] lines = SplitLines(content);
            if (lines.Length == 0 || !lines[0].StartsWith("D", StringComparison.Ordinal))
                throw new KDavkaParseException(Resources.KDAVKA_MUST_START_WITH_D);

            int start = 0;
            for (int i = 1; i <= lines.Length; i++)
            {
                if (i < lines.Length && !lines[i].StartsWith("D", StringComparison.Ordinal))
                    continue;
                HIRecord d = HIRecord.Create_KDavka_D();
                d.Parse(lines[start]);
                DVDR dvdr = DVDR.Create(d["DVDR1"].Value);
                Davka davka = Davka.Create(d["DTYP"].Value, dvdr == null ? new Version() : dvdr.DrVersion);
                davka.Parse(string.Join("\r\n", lines, start, i - start));
                Rows.Add(davka);
                start = i;
            }
        }

        /// <summary>
        /// Chyba davky dava ErrorCode 1; varovani davky WarningCode 1.
        /// </summary>
        public void Validate()
        {
            ErrorCode = 0;
            WarningCode = 0;
            foreach (Davka davka in Rows)
            {
                davka.Validate(null);
                if (davka.ErrorCode > 0)
                    ErrorCode = 1;
                if (davka.WarningCode > 0)
                    WarningCode = 1;
            }
        }

        /// <summary>
        /// Jen vety D (zahlavi davek) bez rozboru dokladu; bez vet D prazdny seznam.
        /// </summary>
        public static List<HIRecord> ParseDRowOnly(string content)
        {
            var result = new List<HIRecord>();
            if (string.IsNullOrEmpty(content))
                return result;
            foreach (string line in SplitLines(content))
            {
                if (!line.StartsWith("D", StringComparison.Ordinal))
                    continue;
                HIRecord d = HIRecord.Create_KDavka_D();
                d.Order = result.Count;
                d.Parse(line);
                result.Add(d);
            }
            return result;
        }

        /// <summary>
        /// Druh pojistneho vztahu (DDPP) z prvni vety D; null bez vety D nebo bez hodnoty.
        /// </summary>
        public static int? GetFirstDDPP(string content)
        {
            List<HIRecord> dRecords = ParseDRowOnly(content);
            if (dRecords.Count == 0 || string.IsNullOrEmpty(dRecords[0]["DDPP"].Value.Trim()))
                return null;
            return HIItem.GetInteger(dRecords[0]["DDPP"].Value);
        }

        /// <summary>
        /// Kod pojistovny z prvniho dokladu, ktery ho uvadi; null, kdyz zadny.
        /// </summary>
        public string GetFirstHeltInsuranceCode()
        {
            foreach (Davka davka in Rows)
                foreach (Doklad doklad in davka.Rows)
                {
                    string code = doklad.GetHeltInsuranceCode();
                    if (!string.IsNullOrWhiteSpace(code))
                        return code.Trim();
                }
            return null;
        }

        public override string ToString()
        {
            string result = string.Empty;
            foreach (Davka davka in Rows)
                result += davka.ToString();
            return result;
        }
    
        /// <summary>
        /// Vsechny vety davky v poradi souboru; null, neni-li nic nacteno.
        /// </summary>
        public List<HIRecord> GetHIRows()
        {
            if (Rows == null || Rows.Count == 0)
                return null;
            List<HIRecord> records = new List<HIRecord>();
            foreach (Davka davka in Rows)
            {
                records.Add(davka.Header);
                foreach (Doklad doklad in davka.Rows)
                {
                    records.Add(doklad.Header);
                    records.AddRange(doklad.Rows);
                }
            }
            return records;
        }
    }
}
