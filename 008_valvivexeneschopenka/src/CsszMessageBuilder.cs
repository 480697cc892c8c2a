namespace valvivex.eneschopenka
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using System.Xml;

    /// <summary>
    /// Kontrola formuláře HPN pro ČSSZ: spustí kontroly CsszMessageValidation (ValidateN) pro typ formuláře nad jeho kořenem.
    /// </summary>
    public class CsszMessageBuilder
    {
        /// <summary>
        /// Kontroly podle typu formuláře (atribut typFormulare): I. díl (začátek neschopnosti), II. díl (ukončení)
        /// a hlášení ošetřujícího lékaře o změnách (HOL).
        /// </summary>
        private static readonly Dictionary<string, int[]> kontrolyTypu = new Dictionary<string, int[]>
        {
            { "HPNDil1", new[] { 3, 5, 10, 11, 12, 13, 15, 17, 18, 1001, 1002, 1003, 1011, 1012 } },
            { "HPNDil2", new[] { 3, 4, 7, 8, 9, 15, 17, 1001, 1004, 1011 } },
            { "HPNHOL", new[] { 13, 15, 17, 18, 21, 22, 23, 1000, 1001, 1005, 1006, 1007, 1008, 1009, 1010, 1011 } },
        };

        /// <summary>
        /// Načte formulář (FormularHPN) z proudu a vrátí chyby všech kontrol; prázdný seznam je platný formulář.
        /// </summary>
        public List<ValidationResult> ValidateFormNative(Stream csszMessage)
        {
            TraceHelper.WriteLine(this, "+", "ValidateFormNative");
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(csszMessage);
            List<ValidationResult> ret = new List<ValidationResult>();
            int[] cisla;
            if (!kontrolyTypu.TryGetValue(doc.DocumentElement.GetAttribute("typFormulare"), out cisla))
            {
                ret.Add(new ValidationResult("Neznámý typ formuláře.", "typFormulare"));
                return ret;
            }
            foreach (int cislo in cisla)
            {
                MethodInfo kontrola = typeof(CsszMessageValidation).GetMethod("Validate" + cislo, BindingFlags.Public | BindingFlags.Static);
                ValidationResult vr = (ValidationResult)kontrola.Invoke(null, new object[] { doc.DocumentElement });
                if (vr != null)
                {
                    TraceHelper.WriteLine(this, "", "ValidateFormNative", kontrola.Name + ": " + vr.Message);
                    ret.Add(vr);
                }
            }
            TraceHelper.WriteLine(this, "-", "ValidateFormNative", ret.Count.ToString());
            return ret;
        }

        /// <summary>
        /// Zapíše chyby do proudu jako &lt;ValidationResults&gt; s prvky &lt;Error element="..."&gt;text&lt;/Error&gt;; vrátí jejich počet (0 = platné).
        /// </summary>
        public static int valres2istream(Stream resultXml, List<ValidationResult> validationResults)
        {
            if (resultXml != null)
            {
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.CloseOutput = false;
                using (XmlWriter w = XmlWriter.Create(resultXml, settings))
                {
                    w.WriteStartElement("ValidationResults");
                    w.WriteAttributeString("count", validationResults.Count.ToString());
                    foreach (ValidationResult vr in validationResults)
                    {
                        w.WriteStartElement("Error");
                        w.WriteAttributeString("element", vr.ElementName);
                        w.WriteString(vr.Message);
                        w.WriteEndElement();
                    }
                    w.WriteEndElement();
                }
            }
            return validationResults.Count;
        }
    }
}
