/*
 * Maps a DateTime to a CsszPodani built from a type string and an XML document.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml;

namespace valvivex.eNeschopenka
{
    /// <summary>
    /// Seznam podaní
    /// </summary>
    [ComVisible(false)]
    public class SeznamPodani : System.Collections.Generic.Dictionary<DateTime, CsszPodani>, IDisposable
    {
        /// <summary>
        /// Dictionary.Add throws ArgumentException when two entries share the same DateTime key.
        /// </summary>
        public void Add(DateTime datumPrijetiPodaniNaCssz, string typPodani, XmlDocument xmlPodani)
        {
            CsszPodani nove = new CsszPodani();
            nove.TypPodani = typPodani;
            nove.XmlPodani = xmlPodani;

            this.Add(datumPrijetiPodaniNaCssz, nove);
        }

        public void Dispose()
        {
            this.Clear();
            GC.Collect();
        }
    }
}
