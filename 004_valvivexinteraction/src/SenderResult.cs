/*
 * Carries the reply JSON and its HTTP status, which stays null when none was set.
 */
using Newtonsoft.Json.Linq;
using System.Runtime.InteropServices;

namespace valvivex.interaction
{
    /// <summary>
    /// Výsledek odeslání požadavku.
    /// </summary>
    [ComVisible(false)]
    public class SenderResult
    {
        public JObject json { get; set; }

        public int? HttpStatus { get; set; }
    }
}
